/*
 * Keeps the paint state of one object parented to a toe bone as a NokatItem and moves that state
 * between the material, disk and the sticker scene. Awake picks the index that saved file names
 * use. SetNokat takes another NokatItem's two textures and lists, then respawns its stickers and
 * cirkoni through the Farbanje object's StikerManager. GetNokatItem goes the other way and reads
 * the live children back into the lists. SaveTexture and LoadTexture store the two material
 * textures as PNG files.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class NokatBase : MonoBehaviour
{
	NokatItem nokatItem;
	Texture2D textureTempCrtanje;
	Texture2D textureTempMaskaSljokice;

	/// <summary>
	/// The parent bone sets the index: Leg_Toe_Thumb02_R gives 1 and so on up to Leg_Toe_Pinky02_R,
	/// which gives 5. Any other parent name gives 6.
	/// </summary>
	void Awake ()
	{

		switch (transform.parent.name) {
		case "Leg_Toe_Thumb02_R":
			nokatItem = new NokatItem (1);
            break;
		case "Leg_Toe_Index02_R":
			nokatItem = new NokatItem (2);
            break;
		case "Leg_Toe_Middle02_R":
			nokatItem = new NokatItem (3);
            break;
		case "Leg_Toe_Ring02_R":
			nokatItem = new NokatItem (4);
            break;
		case "Leg_Toe_Pinky02_R":
			nokatItem = new NokatItem (5);
            break;
		default:
			nokatItem = new NokatItem (6);
            break;
		}
	}

	public void SetNokat (NokatItem nokat, bool isCopy)
	{
		// Textures are cloned only when isCopy is true and both are non-null. Otherwise this
		// object shares the source's texture objects, so later edits to them show on both.
		if (isCopy && nokat.texFarbanje != null && nokat.texMaskaSljokice != null) {
			nokatItem.texFarbanje = (Texture2D)Object.Instantiate (nokat.texFarbanje);
			nokatItem.texMaskaSljokice = (Texture2D)Object.Instantiate (nokat.texMaskaSljokice);
        }
        else
        {
			nokatItem.texFarbanje = nokat.texFarbanje;
			nokatItem.texMaskaSljokice = nokat.texMaskaSljokice;
        }
		GameObject.Find ("Farbanje").GetComponent<StikerManager> ().Clear (gameObject);

		nokatItem.listCirkoni.Clear();
		// These are new List copies, but the items in them are the same objects as in nokat.
		nokatItem.listCirkoni = new List<CirkonItem> (nokat.listCirkoni);

		nokatItem.listStikeri.Clear();
		nokatItem.listStikeri = new List<StikerItem> (nokat.listStikeri);
        
        nokatItem.jewel = nokat.jewel;

		// The setters skip a null texture, so the material keeps the texture it already has.
		SetTexCrtanje (nokatItem.texFarbanje);
		SetTexMaskaSljokice (nokatItem.texMaskaSljokice);
		SetStikerList ();
		SetCirkonList ();

    }

	public Texture2D GetTexCrtanje ()
    {

		return (Texture2D)gameObject.renderer.material.GetTexture ("_zacrtanje");
    }

	public void SetTexCrtanje (Texture2D tex)
    {
        if (tex != null)
		    {
			nokatItem.texFarbanje = tex;
			gameObject.renderer.material.SetTexture ("_zacrtanje", tex);
		}
    }

	public Texture2D GetTexMaskaSljokice ()
    {
		return (Texture2D)gameObject.renderer.material.GetTexture ("_Maskazasljokice");
    }

	public void SetTexMaskaSljokice (Texture2D tex)
    {
        if (tex != null)
		    {
			nokatItem.texMaskaSljokice = tex;
			gameObject.renderer.material.SetTexture ("_Maskazasljokice", tex);
		}
    }

	/// <summary>
	/// Writes both textures to persistentDataPath. With index 3 and name "a" the files are
	/// Save/Textures/TexCrtanje3_a.png and TexMaskaSljokice3_a.png, and File.Create needs that
	/// folder to exist already.
	/// </summary>
	public void SaveTexture (string name)
	{
		byte[] bytes = ((Texture2D)gameObject.renderer.material.GetTexture ("_zacrtanje")).EncodeToPNG ();
		string path = Path.Combine (Application.persistentDataPath, "Save/Textures/TexCrtanje" + nokatItem.indexNokat.ToString() + "_" + name + ".png");
		using (FileStream fs = File.Create(path))
			fs.Write (bytes, 0, bytes.Length);

		bytes = ((Texture2D)gameObject.renderer.material.GetTexture ("_Maskazasljokice")).EncodeToPNG ();
		path = Path.Combine (Application.persistentDataPath, "Save/Textures/TexMaskaSljokice" + nokatItem.indexNokat.ToString() + "_" + name + ".png");
		using (FileStream fs = File.Create(path))
			fs.Write (bytes, 0, bytes.Length);

	}

	public void LoadTexture (string name)
    {
		string path;
		// Names "0" and "1" load from streamingAssetsPath. Any other name loads from
		// persistentDataPath, where SaveTexture writes.
		if(name=="0" || name =="1")
        {
		 path = Path.Combine (Application.streamingAssetsPath, "Save/Textures/TexCrtanje" + nokatItem.indexNokat.ToString ()+ "_" + name + ".png");
        }else{
		path = Path.Combine (Application.persistentDataPath, "Save/Textures/TexCrtanje" + nokatItem.indexNokat.ToString ()+ "_" + name + ".png");
        }
		// The texture from the previous load is destroyed first, so repeated loads do not pile up
		// textures.
		if (textureTempCrtanje != null)
			Object.DestroyImmediate (textureTempCrtanje);
		textureTempCrtanje = GetTextureFormPath(path);
			SetTexCrtanje (textureTempCrtanje);

		if(name=="0" || name =="1") {
			path = Path.Combine (Application.streamingAssetsPath, "Save/Textures/TexMaskaSljokice" + nokatItem.indexNokat.ToString ()+ "_" + name + ".png");
		} else {
			path = Path.Combine (Application.persistentDataPath, "Save/Textures/TexMaskaSljokice" + nokatItem.indexNokat.ToString ()+ "_" + name + ".png");
		}
		if (textureTempMaskaSljokice != null)
			Object.DestroyImmediate (textureTempMaskaSljokice);
		textureTempMaskaSljokice = GetTextureFormPath(path);
			SetTexMaskaSljokice (textureTempMaskaSljokice);
	 }

	/// <summary>
	/// Returns null when the file is missing.
	/// </summary>
	Texture2D GetTextureFormPath(string filePath)
	{
		
		if (File.Exists(filePath))
		{
			Texture2D texture;
			using (FileStream fs = new FileStream (filePath, FileMode.Open, FileAccess.Read))
			{
				byte[] buffer = new byte[fs.Length];
				int length = (int)fs.Length;
				int readCount = 0;

				// Making sure we read all the bytes
				while (length > 0)
				{
					// Read can return fewer bytes than asked for, so the loop keeps reading from
					// readCount until length reaches zero or the stream ends.
					int bytesRead = fs.Read (buffer, readCount, length);

					// Found the end of the stream, before we read what we thought
					if (bytesRead == 0)
					{
						break;
					}

					// Advance our counters.
					readCount += bytesRead;
					length -= bytesRead;
				}
			
				// LoadImage resizes the texture to the PNG's own size, so 512x512 is only a
				// starting value.
				texture = new Texture2D (512, 512, TextureFormat.ARGB32, false);
				texture.LoadImage (buffer);
			}
			return texture;
		}
		else
		{
			return null;
		}
	}


	public void SetStikerList ()
	{
		foreach (var item in nokatItem.listStikeri) {

			GameObject.Find ("Farbanje").GetComponent<StikerManager> ().AddSticker (item,transform);

		}
	}

	/// <summary>
	/// Rebuilds listStikeri from the StikerHolder child. That child must exist, and each of its
	/// children needs a Stiker component.
	/// </summary>
	public void GetStikerList ()
	{
		nokatItem.listStikeri.Clear ();
		foreach (Transform item in transform.FindChild ("StikerHolder")) {
			nokatItem.listStikeri.Add (item.GetComponent<Stiker> ().GetDataItem ());
		}
	}

	public void SetCirkonList ()
	{
		foreach (var item in nokatItem.listCirkoni) {
			GameObject.Find ("Farbanje").GetComponent<StikerManager> ().AddCirkon (item, transform);
		}
	}

	public void GetCirkonList ()
	{
		nokatItem.listCirkoni.Clear ();
		foreach (Transform item in transform.FindChild ("CirkonHolder")) {
			nokatItem.listCirkoni.Add (item.GetComponent<Cirkon> ().GetDataItem ());
		}
	}

 
	/// <summary>
	/// Refreshes both lists from the scene, then returns the held NokatItem itself rather than a
	/// copy.
	/// </summary>
	public NokatItem GetNokatItem (bool copy)
	{
		GetStikerList ();
		GetCirkonList ();
		return nokatItem;
	}
}

/*
 * Shows one row of the saved-game list: the save's date, a thumbnail loaded from persistent
 * storage on demand, and a delete action that removes every file of that save. Thumbnail loads run
 * in DownloadImage, which shares the static Parser.semafor counter with other rows to cap how many
 * load at once. The owning ScrollLoad decides when RefreshItem and ClearItemTexture run, and
 * clearItem tears the row down while keeping that counter balanced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System;

public class ScrollItemLoad : ScrollItem <SaveItem>
{
	

	GameObject loading;
	/// <summary>
	/// Set by clearItem so that a load still in flight drops its result.
	/// </summary>
	bool isDirty = false;
	/// <summary>
	/// True while this row holds a slot of Parser.semafor, so that clearItem can give the slot
	/// back.
	/// </summary>
	bool isSemaforTaken = false;
	private Texture2D tex;

	public ScrollItemLoad() : base(){}

	public void Start()
	{
		loading = transform.FindChild("LoadingGear").gameObject;

		button = transform.FindChild("Load").GetComponent<Button>();
		ButtonSetup(button);

		// This reassigns the inherited button field, so after Start it refers to the Delete
		// button.
		button = transform.FindChild("Delete").GetComponent<Button>();
		button.onClick.AddListener(OnDelete);
	}

	public override void OnClick()
	{
		Debug.Log("Klikno na Load " + data.indexName);

		Parser.saveItemPressed = data;

		GameObject.Find("Foot02").GetComponent<SakaBase>().ShowStartFoot(false);
	}

	public override void SetData(object objData)
	{
		Debug.Log("SetDataLoadSave");
		data = (SaveItem) objData;
		Debug.Log(data);
		if(button == null)
		{
			Start();
		}
		transform.FindChild("Image").GetChild(0).GetComponent<Text>().text = data.date.ToString();
		string theImage = Application.persistentDataPath + "/thumbScreenShoot" + data.indexName.ToString() + ".png";
	}


	public override void OnLanguageChange()
	{
		Text load = transform.FindChild("Load").FindChild("Text").GetComponent<Text>();
		Text delete = transform.FindChild("Delete").FindChild("Text").GetComponent<Text>();
		Font initFont = load.font;
			load.text = LanguageManager.loadItem;
			delete.text = LanguageManager.delete;
		
		load.font = LanguageManager.Instance.GetFont(initFont);
		delete.font = LanguageManager.Instance.GetFont(initFont);
	}


	private void OnDelete()
	{
		Debug.Log("Button OnDelete!");
		// Only marks this row; its files are removed later, by DeleteItemData.
		GlobalVariables.scrollLoadForDelete = this;
	}

	public void DeleteItemData()
	{
		//delete thumb
		string pathPicture = Application.persistentDataPath + "/thumbScreenShoot" + data.indexName.ToString() + ".png";
		// For indexName 7 this removes thumbScreenShoot7.png, Save/XML/SakaSave7.xml,
		// TexCrtanje1_7.png to TexCrtanje5_7.png and the matching TexMaskaSljokice files; a
		// missing file is only logged.
		if(File.Exists(pathPicture))
		{
			File.Delete(pathPicture);
			Debug.Log("Delete file at : " + pathPicture);
		}
		else
		{
			Debug.Log("Nepostoji file at : " + pathPicture);
		}

		//delete XML save
		pathPicture = Application.persistentDataPath + "/Save/XML/SakaSave" + data.indexName.ToString() + ".xml";
		if(File.Exists(pathPicture))
		{
			File.Delete(pathPicture);
			Debug.Log("Delete file at : " + pathPicture);
		}
		else
		{
			Debug.Log("Nepostoji file at : " + pathPicture);
		}

		//detele all textures from project
		for(int i = 1; i <= 5; i++)
		{
			//delete TexCrtanje
			pathPicture = Application.persistentDataPath + "/Save/Textures/TexCrtanje" + i.ToString() + "_" + data.indexName.ToString() + ".png";
			if(File.Exists(pathPicture))
			{
				File.Delete(pathPicture);
				Debug.Log("Delete file at : " + pathPicture);
			}
			else
			{
				Debug.Log("Nepostoji file at : " + pathPicture);
			}
			//delete TexMaskaSljokice
			pathPicture = Application.persistentDataPath + "/Save/Textures/TexMaskaSljokice" + i.ToString() + "_" + data.indexName.ToString() + ".png";
			if(File.Exists(pathPicture))
			{
				File.Delete(pathPicture);
				Debug.Log("Delete file at : " + pathPicture);
			}
			else
			{
				Debug.Log("Nepostoji file at : " + pathPicture);
			}
		}
		Parser.DeleteSaveItemXML(data);

		//refresh scroll
		ScrollLoad sc = transform.parent.GetComponent<ScrollLoad>();
		// The parent is fetched before clearItem detaches this row, so the delayed OnScrolling
		// recounts the children without it.
		sc.Invoke("OnScrolling", 0.5f);
		clearItem();
		
	}
	


	
	public void RefreshItem()
	{
		// Loads only when no texture is held; once ClearItemTexture has destroyed it, Unity's null
		// check lets the next refresh load again.
		if(tex == null)
		{
		string pathPicture = Application.persistentDataPath + "/thumbScreenShoot" + data.indexName.ToString() + ".png";
		StartCoroutine("DownloadImage", pathPicture);
		}
	}

	public void ClearItemTexture()
	{
		gameObject.transform.FindChild("ThumbMask").FindChild("ThumbLoad").GetComponent<Image>().sprite = null;
		Destroy(tex);
	}

	public void clearItem()
	{
		isDirty = true;
		data = null;
		// Detaching at once drops this row from the parent's child count, because Destroy only
		// takes effect later in the frame.
		transform.parent = null;
		if(isSemaforTaken)
			Parser.semafor--;
		StopAllCoroutines();
		Destroy(tex);
		Destroy(gameObject);
	}
	
	public void StartLoadingAnimation()
	{
		loading.SetActive(true);
		loading.animation.Play("Loading0-360");
	}
	
	/// <summary>
	/// Each decrement of Parser.semafor in DownloadImage is followed by this call, which clears the
	/// flag that clearItem checks.
	/// </summary>
	public void StopLoadingAnimation()
	{
		loading.animation.Stop("Loading0-360");
		loading.SetActive(false);
		isSemaforTaken = false;
	}
	
	
	IEnumerator DownloadImage(string urlThumb)
	{
		StartLoadingAnimation();
		yield return new WaitForEndOfFrame();
		// Waits while too many loads run; if the row has meanwhile been given another save, the
		// path no longer matches and the load quits without taking a slot.
		while(Parser.semafor > Parser.semaforLimit)
		{
			string filePath = Application.persistentDataPath + "/thumbScreenShoot" + data.indexName.ToString() + ".png";
			if(urlThumb != filePath)
			{
				StopLoadingAnimation();
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		Parser.semafor++;
		isSemaforTaken = true;
		

		isDirty = false;
		string url = urlThumb;

		if (url.Contains("://"))
		{
			WWW www = new WWW (url);
			yield return www;
			
			if(www.error != null)
			{
				Debug.Log("--------------------------- " + www.error);
				www.Dispose();
				Parser.semafor--;
				StopLoadingAnimation();
				yield break;
			}
			if (isDirty)
			{
				Debug.Log("1. Thumb is dirty!!!");
				Parser.semafor--;
				StopLoadingAnimation();
				yield break;
			}
			
			
			tex = www.textureNonReadable;
			www.Dispose();
		}
		else
		{
			WWW www = new WWW("file://" + url);
			yield return www;
			if(www.error != null)
			{
				Debug.Log("--------------------------- " + www.error);
				www.Dispose();
				Parser.semafor--;
				StopLoadingAnimation();
				yield break;
			}
			
			tex = www.textureNonReadable;
			www.Dispose();
		}
		yield return new WaitForEndOfFrame();
		
		
		// This check covers both branches: a row cleared while the request ran gives back its slot
		// and discards the texture.
		if (isDirty)
		{
			Debug.Log("Thumb is dirty!!!");
			Parser.semafor--;
			StopLoadingAnimation();
			yield break;
		}
		
		if(tex != null)
		{
			// Crops a centred square as tall as the image; a 200x100 thumbnail gives the rect (50,
			// 0, 100, 100).
			Sprite sp = Sprite.Create(tex, new Rect((tex.width - tex.height)/2, 0, tex.height, tex.height),new Vector2(0,0));
			gameObject.transform.FindChild("ThumbMask").FindChild("ThumbLoad").GetComponent<Image>().sprite = sp;
		}
		yield return new WaitForEndOfFrame();
		
		Parser.semafor--;
		StopLoadingAnimation();
	}
	
	
	
  
}

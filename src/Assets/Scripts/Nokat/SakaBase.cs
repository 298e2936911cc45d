/*
 * Keeps the current SakaItem in a static field and drives the five nail objects that
 * Parser.getSakaObject returns for 1 to 5. It sets nail shape and skin color, applies a SakaItem
 * to each NokatBase, copies one nail to another, and loads a design from bundled resources or
 * saved XML. Saving and sharing run as coroutines that switch cameras, wait for end of frame and
 * read screen pixels into a texture. Sharing takes two calls: ShareTo(string) stores the target
 * and preset text, and ShareTo() later sends the saved screenshot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class SakaBase : MonoBehaviour {
	//izabrani objekat saka
	static public SakaItem sakaItem;

	//nokat objekat
	GameObject holderNoktiMesh;

	string dataPathScreenshoot;

	//thumb kamera za snimenje design saka
	Camera thumbCamera;

	//glavna kamera
	Camera mainCamera;

	//kamera za interfejs
	Camera interfejsCamera;

	bool isSetFirstTime = false;

	//dizajn za deljenje
	Texture2D textureShare;
	public UnityEngine.UI.Image uiImgShare;
	public UnityEngine.UI.InputField inputShareText;
	string functionShare = string.Empty;

	public GameObject appLogo;
	

	void Awake(){
		dataPathScreenshoot = Application.persistentDataPath;
	
		sakaItem = new SakaItem ();

		// The thumb camera stays off except while SaveDesign captures the thumbnail.
		thumbCamera = GameObject.Find("ThumbCamera").camera;
		thumbCamera.enabled = false;
		mainCamera = GameObject.Find("SceneCamera").camera;
		interfejsCamera = GameObject.Find("UiCamera").camera;

		inputShareText.text = string.Empty;
		appLogo.SetActive (false);
	}

	public void ShowStartFoot(bool isNewDesign){

		// A new design only resets skin color to index 0; otherwise the save stored in
		// Parser.saveItemPressed is loaded.
		if (isNewDesign) {
			Debug.Log ("Ovo ovde treba na new game");
			SetBojaKoze(0);
		} else {
			LoadDesign ( Parser.saveItemPressed);
		}
	}



	public bool SetShape(string shape){
		// The first call always applies, even if noktiShape already equals the argument; it
		// returns true when applied and false for a repeated shape.
		if (sakaItem.noktiShape != shape || !isSetFirstTime) {
			isSetFirstTime = true;

			sakaItem.noktiShape = shape;
			for (int i = 1; i <= 5; i++) {
				GameObject nokat = Parser.getSakaObject (i);
				// Each nail's first child holds one child per shape; all are hidden, then the one
				// named by the shape is shown.
				foreach (Transform child in nokat.transform.GetChild (0)) {
					child.gameObject.SetActive (false);
				}

				nokat.transform.GetChild (0).FindChild (sakaItem.noktiShape).gameObject.SetActive (true);
			}

			return true;
		}
		Debug.Log ("Isti oblik nokta");
		return false;
	}

	public void SetBojaKoze(int kozaIndex){
		sakaItem.bojaKozeIndex = kozaIndex;
		transform.FindChild("Mesh").renderer.material.SetColor ("_Color", Parser.getSakaColor (kozaIndex));
	}

	/// <summary>
	/// Sets the saka.
	/// </summary>
	/// <param name="saka">Saka.</param>
	public void SetSaka(SakaItem saka){
	sakaItem = saka;
	SetBojaKoze (sakaItem.bojaKozeIndex);

		// Nail i reads listNokti[i-1], so the list must hold at least five entries.
		for (int i = 1; i <=5; i++) {
			GameObject nokat = Parser.getSakaObject (i);
			nokat.GetComponent <NokatBase> ().SetNokat (sakaItem.listNokti[i-1], false); 
		}

	}

	/// <summary>
	/// Resets all nokti
	/// </summary>
	public void ResetAll(){
		// Clears drawings, base texture and stickers on the Farbanje object; sakaItem itself is
		// left unchanged.
		Farbanje design = GameObject.Find ("Farbanje").GetComponent <Farbanje>();
		design.Clear ();//menikurCrtez
		design.ResetTexture(); //bazna tekstura
		GameObject.Find ("Farbanje").GetComponent <StikerManager> ().ClearAll();
	}


	/// <summary>
	/// Kopira design sa nokta from na nokat to
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public void CopyFromTo(int from, int to){
		// Capturing the nails first makes the source entry match their current state; indices are
		// 1-based, so CopyFromTo(1,2) applies listNokti[0] to nail 2.
		RefreshListNokti (true);
		GameObject nokat = Parser.getSakaObject (to);
		nokat.GetComponent <NokatBase> ().SetNokat (sakaItem.listNokti[from-1], true); 
		GameObject.Find ("Farbanje").GetComponent <Farbanje> ().LoadTextureFromHand ();
	}

	public void TestCopy(){
		CopyFromTo (1,2);
	}

	/// <summary>
	/// loadovanje sacuvanog design-a
	/// </summary>
	/// <param name="save">Save.</param>
	public void LoadDesign(SaveItem save){
		Debug.Log ("// Podesavamo saku na osnovu SaveItem-a");
		string result;
		string path = String.Empty;
		Debug.Log ("LoadDesign : " + save.indexName);
		// Indices 0 and 1 come from bundled Resources XML/SakaSave0 and SakaSave1; any other index
		// reads Save/XML/SakaSave{n}.xml under the data path, e.g. index 5 reads SakaSave5.xml.
		if(save.indexName == 0 || save.indexName == 1){
			TextAsset txtAsset = ( TextAsset )Resources.Load("XML/SakaSave"+save.indexName);  
			result = txtAsset.ToString();
		}else{
			path = Path.Combine (Parser.GetDataPath (), "Save/XML/SakaSave" + save.indexName + ".xml");
			using (StreamReader sr = new StreamReader (path))
			{
				result = sr.ReadToEnd ();
			}
		}

		Debug.Log ("result: " + result);
		Debug.Log ("path: " + path);
		
		SakaItem newSaka = Parser.ReadXMLsakaDesign (result);
		// Nails, textures and hand texture are applied only when parsing yields a SakaItem;
		// otherwise the current design stays.
		if (newSaka != null) {
			SetSaka (newSaka);
			LoadTextureNokti (save.indexName);
			GameObject.Find ("Farbanje").GetComponent <Farbanje> ().LoadTextureFromHand ();
		}
	}

	//Save
	public void SaveDesignFunc(){
		StartCoroutine ("SaveDesign");
	}

	IEnumerator SaveDesign(){

		// The save index is set first so the XML, nail textures and thumbnail all use the same
		// Parser.saveIndex.
		Parser.SetSaveIndex ();

		RefreshListNokti (false);
		Parser.SaveXMLsakaDesign (sakaItem);
		SaveTextureNokti ();
		Parser.AddSaveItemXML ();

		// With only the thumb camera rendering, the pixels read after end of frame hold just the
		// design.
		thumbCamera.enabled = true;
		mainCamera.enabled = false;
		interfejsCamera.enabled = false;
		yield return new WaitForEndOfFrame ();
		Texture2D texture1 = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture1.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		texture1.Apply (false, false);
		yield return new WaitForEndOfFrame ();
		// Shrinks to a quarter per side, e.g. 1920x1080 becomes 480x270, before saving as
		// thumbScreenShoot{saveIndex}.png.
		TextureScale.Bilinear (texture1, Screen.width / 4, Screen.height / 4);
		yield return new WaitForEndOfFrame ();
		byte[] bytes = texture1.EncodeToPNG ();
		File.WriteAllBytes (Parser.GetDataPath () + "/thumbScreenShoot" + Parser.saveIndex.ToString () + ".png", bytes);
		Debug.Log ("CaptureScreenshot : " + Parser.GetDataPath () + "/thumbScreenShoot" + Parser.saveIndex.ToString () + ".png");
		yield return null;
		DestroyObject (texture1);

		thumbCamera.enabled = false;
		mainCamera.enabled = true;
		interfejsCamera.enabled = true;
	}


	/// <summary>
	/// Refreshs the list nokti and remeber current values for textures
	/// </summary>
	/// <param name="copy">If set to <c>true</c> copy.</param>
	private void RefreshListNokti(bool copy){
		// Rebuilt in nail order 1 to 5 so position i-1 matches nail i, as SetSaka and CopyFromTo
		// expect.
		sakaItem.listNokti.Clear ();
		for (int i = 1; i <= 5; i++) {
			GameObject nokat = Parser.getSakaObject (i);
			sakaItem.listNokti.Add (nokat.GetComponent <NokatBase> ().GetNokatItem (copy));
		}
	}


	/// <summary>
	/// Saves the texture for current nails.
	/// </summary>
	private void SaveTextureNokti(){
		for (int i = 1; i <= 5; i++) {
			GameObject nokat = Parser.getSakaObject (i);
			
			nokat.GetComponent <NokatBase> ().SaveTexture (Parser.saveIndex.ToString ());
		}
	}

	/// <summary>
	/// Loads the texture for current nails.
	/// </summary>
	/// <param name="loadIndex">Load index.</param>
	private void LoadTextureNokti(int loadIndex){
		for (int i = 1; i <= 5; i++) {
			GameObject nokat = Parser.getSakaObject (i);
			nokat.GetComponent <NokatBase> ().LoadTexture (loadIndex.ToString ());
		}
	}


	public void SetShareDesign(UnityEngine.UI.Image img){
		if (img != null) {
			uiImgShare = img;
			StartCoroutine ("ShareDesign");
		} else {
			Debug.LogError ("SetShareDesign get null for Image UI");
		}
	}

	IEnumerator ShareDesign(){
		// Hides the UI and shows the logo for the capture; the previous share texture is destroyed
		// before being replaced.
		interfejsCamera.enabled = false;
		appLogo.SetActive (true);
		Destroy (textureShare);
		yield return new WaitForEndOfFrame ();
		textureShare = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		textureShare.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		textureShare.Apply (false, false);
		yield return new WaitForEndOfFrame ();
		byte[] bytes = textureShare.EncodeToPNG ();
		File.WriteAllBytes (Parser.GetDataPath () + "/ShareScreenShoot.png", bytes); 
		if (textureShare != null) {
			// Crops a centered square as tall as the screen, e.g. 1920x1080 gives x offset 420 and
			// side 1080.
			Sprite spriteShare = Sprite.Create(textureShare,new Rect((textureShare.width-textureShare.height)/2,0,textureShare.height,textureShare.height),new Vector2(0,0));
			uiImgShare.sprite = spriteShare;
		} else {
			Debug.LogError ("Textura screen shoot shared je prazna - null");
		}

		interfejsCamera.enabled = true;
		appLogo.SetActive (false);
	}


	public void ShareTo(string fun){
		// Only stores the target and fills the preset text; an unknown name leaves the text
		// unchanged.
		functionShare = fun;
		switch (functionShare)
		{
			case "ShareToFacebook":
			inputShareText.text = " ";
			break;
			
			case "ShareToInstagram":
			inputShareText.text = "Check out my new toe nail designs! How do you like them? @exampleapp";
			break;
			
			case "ShareToTwitter":
			inputShareText.text = "Check out my new toe nail designs! How do you like them?";
			break;
		}
		
	}

	public void ShareTo(){
		// Uses the target stored by ShareTo(string); Instagram and Twitter call the Android
		// activity method of that name with ShareScreenShoot.png, so ShareDesign must have written
		// it first.
		switch (functionShare)
		{
			case "ShareToFacebook":
			GameObject.Find("FacebookManager").GetComponent<FacebookManager>().SharePost (inputShareText.text);
			break;
			
			case "ShareToInstagram":
			case "ShareToTwitter":
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject ob = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					ob.Call (functionShare, Parser.GetDataPath () + "/ShareScreenShoot.png", inputShareText.text);
				}
			}
			break;
		}
		Debug.Log ("ShareTo: " + functionShare); 
		Debug.Log ("ShareText: " + inputShareText.text); 
	}
}

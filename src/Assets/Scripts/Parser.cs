/*
 * Serves as the static hub for the scene's shop data and saved designs. It lazily builds fixed
 * lookup tables of colors, camera positions and scene objects, parses the bundled shop XML into
 * per-category item lists, and converts SakaItem designs and the list of saves to and from XML
 * under the persistent data path. readXMLShopItems must run before GetCategoryShop, SetFreeItems
 * or anything calling them, because the category dictionary is only created there. Ownership is
 * shared through PlayerPrefs: buyItem writes a key per item id, and the shop parser and
 * SetFreeItems check only whether that key exists and then set the price to 0. saveIndex names the
 * design file and the entry that AddSaveItemXML adds, and ReadXMLsavedDesign must fill
 * listSaveItem before anything is added, removed or written.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;

public class Parser {
	/// <summary>
	/// Built on first use by getCameraVector and holds 12 positions; for indices 1 to 5
	/// getCameraVector also reads the same index from listSakaObject.
	/// </summary>
	private static List<Vector3> listCameraMove;
	/// <summary>
	/// Filled by getSakaObject on its first call with scene lookups: indices 0 and 6 to 9 hold the
	/// object named "LookAt", and indices 1 to 5 hold the "Mesh" child of each toe bone.
	/// </summary>
	private static List<GameObject> listSakaObject;
	private static List<Vector3> listInterfaceChangePlace;
	private static List<Mesh> listMeshPoklopci;
	private static List<Color> listSakaColor;
	private static Dictionary<string,List<object>> dicCategoryShop;
	private static Dictionary<string,Mesh> dicMeshStaklo;
	private static Dictionary<string,Mesh> dicMeshLak;
	private static Dictionary<string,float> dicFieldOfView;
	/// <summary>
	/// ReadXMLsavedDesign sets this to a new list, and AddSaveItemXML, DeleteSaveItemXML and
	/// SaveXMLsavedDesign all expect it to be non-null; newest entries sit at index 0 because
	/// AddSaveItemXML inserts there.
	/// </summary>
	public static List<object> listSaveItem;
	public static SaveItem saveItemPressed;

	public static int lastCirkonPresed = -1;
	/// <summary>
	/// getCameraVector updates this only for indices 1 to 5, so it keeps the last such index after
	/// a zoom-out index is used.
	/// </summary>
	public static int lastPrstPresed = 1;
	public static bool isZoomOut = true;
	public static bool isFirstStart = true;
	/// <summary>
	/// Starts at 2 but SetSaveIndex overwrites it; SaveXMLsakaDesign and AddSaveItemXML both read
	/// it, so the design file name and the save entry match only if it does not change between
	/// those calls.
	/// </summary>
	public static int saveIndex = 2;
	public static int semafor;
	public static int semaforLimit = 1;
	public static string serverDateTime = "----";
	public static int durationMultiPlicator = 86400;

	/// <summary>
	/// Builds the four colors once, on the first call. Components are given on a 0 to 255 scale and
	/// divided by 255, so index 1 gives about (0.773, 0.761, 0.749). Any index below 0 or above 3
	/// returns white instead of throwing.
	/// </summary>
	public static Color getSakaColor(int index){
		if(listSakaColor==null){
			listSakaColor = new List<Color>();
			listSakaColor.Add(new Color(1F,	1F, 1F));
			listSakaColor.Add(new Color(197F/255F,  194F/255F,  191F/255F));
			listSakaColor.Add(new Color(106F/255F,  104F/255F,  102F/255F));
			listSakaColor.Add(new Color(188F/255F,  182F/255F, 135F/255F));
		}
		if(index>=0 && index<listSakaColor.Count){
			return listSakaColor[index];
		}
		return Color.white;
	}
		
	/// <summary>
	/// Returns one of 12 fixed positions and builds the list on the first call. An out-of-range
	/// index logs and returns Vector3.zero and leaves StikerManager.currentNail and lastPrstPresed
	/// untouched.
	/// </summary>
	public static Vector3 getCameraVector(int index){
		if(listCameraMove==null){
			listCameraMove = new List<Vector3>();
			listCameraMove.Add(new Vector3(-0.414f,3.495f,-7.23f));
			listCameraMove.Add(new Vector3(0.582f,2.331f,-6.743f));
			listCameraMove.Add(new Vector3(0.204f,2.089f,-6.654f));
			listCameraMove.Add(new Vector3(-0.0197f,2.0835f,-6.4967f));
			listCameraMove.Add(new Vector3(-0.27f,2.04f,-6.3909f));
			listCameraMove.Add(new Vector3(-0.478f,2.0634f,-6.1842f));
			listCameraMove.Add(new Vector3(-2.74f,2.34f,-7.74f));
			listCameraMove.Add(new Vector3(-1.255f,3.596f,-5.844f));
			listCameraMove.Add(new Vector3(-0.76f,3.71f,-6.93f));
			listCameraMove.Add(new Vector3(0.567f,3.268f,-7.187f));
			listCameraMove.Add(new Vector3(-3.743857f,2.5488129f,-14.65161f));
			listCameraMove.Add(new Vector3(-3.98f,0.77f,-15.81f));
		}
		if(index>=0 && index<listCameraMove.Count){
			// Index 0 and indices 6 and above only log. Indices 1 to 5 select a toe: for example,
			// index 3 stores the transform of the Mesh child of Leg_Toe_Middle02_R, taken from
			// getSakaObject, as the current nail, and records 3 in lastPrstPresed.
			if(index==0 || index>=6){
				Debug.Log("ZOOM OUT !!!");
			}else{
				StikerManager.currentNail = getSakaObject(index).transform;
				lastPrstPresed = index;
			}
			return listCameraMove[index];
		}
		Debug.Log("return ZERO");
		return Vector3.zero;
	}
	
	/// <summary>
	/// The scene lookup runs only on the first call, so the named objects must exist in the loaded
	/// scene by then. GameObject.Find returns null for a missing name, and the chained .transform
	/// on a missing toe bone then throws a NullReferenceException.
	/// </summary>
	public static GameObject getSakaObject(int index){
		if(listSakaObject==null){
			listSakaObject = new List<GameObject>();
			listSakaObject.Add(GameObject.Find("LookAt"));                                             
			listSakaObject.Add(GameObject.Find("Leg_Toe_Thumb02_R").transform.FindChild("Mesh").gameObject);
			listSakaObject.Add(GameObject.Find("Leg_Toe_Index02_R").transform.FindChild("Mesh").gameObject);
			listSakaObject.Add(GameObject.Find("Leg_Toe_Middle02_R").transform.FindChild("Mesh").gameObject);
			listSakaObject.Add(GameObject.Find("Leg_Toe_Ring02_R").transform.FindChild("Mesh").gameObject);
			listSakaObject.Add(GameObject.Find("Leg_Toe_Pinky02_R").transform.FindChild("Mesh").gameObject);
			listSakaObject.Add(GameObject.Find("LookAt"));
			listSakaObject.Add(GameObject.Find("LookAt"));
			listSakaObject.Add(GameObject.Find("LookAt"));
			listSakaObject.Add(GameObject.Find("LookAt"));
		}
		// Valid indices are 0 to 9; any other index logs and returns null, so getCameraVector
		// passes only 1 to 5.
		if(index>=0 && index<listSakaObject.Count)
			return listSakaObject[index];
		Debug.Log("return ZERO");
		return null;
	}

	public static string GetDataPath(){
		return Application.persistentDataPath;
	}
	/// <summary>
	/// Takes the stored counter as this session's index and stores the next value.
	/// PlayerPrefs.GetInt returns 0 when the key is missing, so the first call sets saveIndex to 0
	/// and stores 1; a stored 3 gives saveIndex 3 and stores 4.
	/// </summary>
	public static void SetSaveIndex(){
		
		saveIndex = PlayerPrefs.GetInt("SaveIndex");
		PlayerPrefs.SetInt("SaveIndex",saveIndex+1);
		
	}
	/// <summary>
	/// Zeroes the price of every already-owned item in the four purchasable categories, in the
	/// shared lists. It needs readXMLShopItems to have run, because GetCategoryShop returns null
	/// for a missing category and the foreach then throws. Each foreach casts its elements to the
	/// stated type, so each list must hold only that type.
	/// </summary>
	public static void SetFreeItems(){
		Debug.Log("SetFreeItems");
		foreach(LakItem l in GetCategoryShop("LAKOVI")){
			if(PlayerPrefs.HasKey(l.idLak))
				l.price = 0;
		}
		
		foreach(CirkonItem l in GetCategoryShop("CIRKONI")){
			if(PlayerPrefs.HasKey(l.idCirkon))
				l.price = 0;
		}
		
		foreach(StikerItem l in GetCategoryShop("STICKERS")){
			if(PlayerPrefs.HasKey(l.idStiker))
				l.price = 0;
		}
		
		foreach(PaternItem l in GetCategoryShop("PATERNS")){
			if(PlayerPrefs.HasKey(l.idPatern))
				l.price = 0;
		}
	}
	/// <summary>
	/// Spends money and records ownership only when MyPlayer reports enough funds; a null id
	/// returns false before any money is touched. The PlayerPrefs key is the bare item id with
	/// value 1, and the readers in this class only check HasKey. This method does not change the
	/// in-memory price of the shop item.
	/// </summary>
	public static bool buyItem(string idItem,int priceItem){
		Debug.Log("buyItem = "+idItem+" price: "+priceItem);
		if(idItem==null)
			return false;
			
		int price = priceItem;
		
		if(MyPlayer.isEnoughMoney(price)){
			MyPlayer.SpentMoney(price);
			Debug.Log("Save: "+idItem+"_"+MyPlayer.myUser);
			PlayerPrefs.SetInt(idItem,1);
			// Writes PlayerPrefs to disk at once, so the purchase is kept without waiting for the
			// application to quit.
			PlayerPrefs.Save();
			
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Rebuilds dicCategoryShop from the Shop text asset under Resources on each call. Only the
	/// four category names in the switch are read, and any other category element is ignored. A
	/// repeated category name makes Dictionary.Add throw, and a missing required attribute makes
	/// .Value throw, which stops the load. After parsing, the fixed brush list is added, and when
	/// MyPlayer.isUnlockAll is set, SetFreeItems runs over the new lists.
	/// </summary>
	public static void readXMLShopItems(){
		
		Color blackColor = new Color(0,0,0,1);
		
		// Resources.Load returns null when the asset is missing, and the ToString call then
		// throws, so the asset must be present.
		TextAsset resourceTextFile = (TextAsset)Resources.Load("XML/Shop");
		XElement xml = XElement.Parse(resourceTextFile.ToString());
		
		IEnumerable<XElement> categories = from item in xml.Elements("category") select item;
		
		dicCategoryShop = new Dictionary<string, List<object>>();
		
		foreach(XElement xmlNode in categories){
			String categoryName = xmlNode.Attribute("name").Value;
			switch(categoryName){
				case "LAKOVI":
					List<object> lakovi = new List<object>();
					
					// categories.Elements(categoryName) collects the child elements named after
					// the category from every category node, not only from xmlNode, so items are
					// matched by their element name.
					IEnumerable<XElement> itemsLakovi = from item in categories.Elements(categoryName) select item;
					foreach(XElement itemXml in itemsLakovi){
						
						LakItem tempItem = new LakItem();
						tempItem.idLak = itemXml.Attribute("id").Value;
						tempItem.type = itemXml.Attribute("type").Value;
						// An owned item, one with a PlayerPrefs key equal to its id, gets price 0
						// without its price attribute being parsed; otherwise the price attribute
						// must be a valid integer.
						if(PlayerPrefs.HasKey(tempItem.idLak))
							tempItem.price = 0;
						else
							tempItem.price = int.Parse(itemXml.Attribute("price").Value);
						// The invariant culture keeps "0.5" parsing as one half on devices whose
						// locale uses a comma as the decimal separator.
						float nR = float.Parse(itemXml.Attribute("red").Value,CultureInfo.InvariantCulture);
						float nG = float.Parse(itemXml.Attribute("green").Value,CultureInfo.InvariantCulture);
						float nB = float.Parse(itemXml.Attribute("blue").Value,CultureInfo.InvariantCulture);
						float nA = float.Parse(itemXml.Attribute("alpha").Value,CultureInfo.InvariantCulture);
						// Here all four channels, alpha included, are on a 0 to 255 scale: red
						// 255, green 128, blue 0, alpha 255 becomes about (1, 0.502, 0, 1).
						tempItem.mainColor = new Color(nR/255,nG/255,nB/255,nA/255);
						lakovi.Add(tempItem);
					}
					dicCategoryShop.Add(categoryName,lakovi);
					break;
				case "CIRKONI":
					List<object> cirkoni = new List<object>();
					
					IEnumerable<XElement> itemsCirkoni = from item in categories.Elements(categoryName) select item;
					foreach(XElement itemXml in itemsCirkoni){
						
						CirkonItem tempItem = new CirkonItem();
						tempItem.idCirkon = itemXml.Attribute("id").Value;
						tempItem.mesh = itemXml.Attribute("mesh").Value;
						if(PlayerPrefs.HasKey(tempItem.idCirkon))
							tempItem.price = 0;
						else
							tempItem.price = int.Parse(itemXml.Attribute("price").Value);
						float nR = float.Parse(itemXml.Attribute("red").Value,CultureInfo.InvariantCulture);
						float nG = float.Parse(itemXml.Attribute("green").Value,CultureInfo.InvariantCulture);
						float nB = float.Parse(itemXml.Attribute("blue").Value,CultureInfo.InvariantCulture);
						float nA = float.Parse(itemXml.Attribute("alpha").Value,CultureInfo.InvariantCulture);
						
						// Only red decides the scale. Below 2, the RGB values are taken as already
						// 0 to 1; otherwise all three are divided by 255. Alpha is used as given
						// in both cases. Red 0.8 keeps 0.8, while red 200 gives 200/255, about
						// 0.784.
						if(nR<2)
							tempItem.baseColor = new Color(nR,nG,nB,nA);
						else
							tempItem.baseColor = new Color(nR/255,nG/255,nB/255,nA);
						
						nR = float.Parse(itemXml.Attribute("red2").Value,CultureInfo.InvariantCulture);
						nG = float.Parse(itemXml.Attribute("green2").Value,CultureInfo.InvariantCulture);
						nB = float.Parse(itemXml.Attribute("blue2").Value,CultureInfo.InvariantCulture);
						nA = float.Parse(itemXml.Attribute("alpha2").Value,CultureInfo.InvariantCulture);
						// The refraction RGB values are always divided by 255 here and alpha is
						// used as given, while the design reader further down takes refraction
						// values unscaled.
						tempItem.refractionColor = new Color(nR/255,nG/255,nB/255,nA);
						cirkoni.Add(tempItem);
					}
					dicCategoryShop.Add(categoryName,cirkoni);
					break;
				case "STICKERS":
					List<object> stikeri = new List<object>();
					
					IEnumerable<XElement> itemsStikeri = from item in categories.Elements(categoryName) select item;
					foreach(XElement itemXml in itemsStikeri){
						
						StikerItem tempItem = new StikerItem();
						tempItem.idStiker = itemXml.Attribute("id").Value;
						tempItem.materialTextura = itemXml.Attribute("materialTextura").Value;
						// Texture offsets must be whole numbers, because int.Parse throws on a
						// decimal value.
						tempItem.texOffsetX = int.Parse(itemXml.Attribute("texOffsetX").Value);
						tempItem.texOffsetY = int.Parse(itemXml.Attribute("texOffsetY").Value);
						if(PlayerPrefs.HasKey(tempItem.idStiker))
							tempItem.price = 0;
						else
							tempItem.price = int.Parse(itemXml.Attribute("price").Value);
						stikeri.Add(tempItem);
					}
					dicCategoryShop.Add(categoryName,stikeri);
					break;
				case "PATERNS":
					List<object> paterni = new List<object>();
					
					IEnumerable<XElement> itemsPaterni = from item in categories.Elements(categoryName) select item;
					foreach(XElement itemXml in itemsPaterni){
						
						PaternItem tempItem = new PaternItem();
						tempItem.idPatern = itemXml.Attribute("id").Value;
						tempItem.materialTextura = itemXml.Attribute("materialTextura").Value;
						tempItem.texOffsetX = int.Parse(itemXml.Attribute("texOffsetX").Value);
						tempItem.texOffsetY = int.Parse(itemXml.Attribute("texOffsetY").Value);
						if(PlayerPrefs.HasKey(tempItem.idPatern))
							tempItem.price = 0;
						else
							tempItem.price = int.Parse(itemXml.Attribute("price").Value);
						// Patterns carry no color in the XML and all start black.
						tempItem.mainColor = blackColor;
						paterni.Add(tempItem);
					}
					dicCategoryShop.Add(categoryName,paterni);
					break;
			}
		}
		
		//******** DODAJ SVE CETKICE
		
		List<object> cetkice = new List<object>();
		// Brushes are not in the XML. These seven entries, with indices 0 to 6, are created in
		// code, always added under "BRUSH" and not checked against PlayerPrefs.
		cetkice.Add(new CetkicaItem("debela",0));
		cetkice.Add(new CetkicaItem("srednja",1));
		cetkice.Add(new CetkicaItem("tanka",2));
		cetkice.Add(new CetkicaItem("sprej",3));
		cetkice.Add(new CetkicaItem("tackasta_debela",4));
		cetkice.Add(new CetkicaItem("tackasta_srednja",5));
		cetkice.Add(new CetkicaItem("tackasta_tanka",6));
		dicCategoryShop.Add("BRUSH",cetkice);
		
		Debug.Log("ZAvrsimo parsovanje golemoga");
		
		if(MyPlayer.isUnlockAll)
			SetFreeItems();
	}
	
	/// <summary>
	/// Returns the stored list itself, so changes a caller makes, such as SetFreeItems setting
	/// prices, are seen by every later caller. An unknown category gives null, and a call before
	/// readXMLShopItems throws because the dictionary is still null.
	/// </summary>
	public static List<object> GetCategoryShop(string category){
		if(dicCategoryShop.ContainsKey(category))
			return dicCategoryShop[category];
		return null;
	}
	
	/// <summary>
	/// Builds a SakaItem from a design XML string in the format SaveXMLsakaDesign writes.
	/// noktiShape uses the explicit string conversion of XAttribute, which yields null when the
	/// attribute is absent, while bojaKozeIndex and every per-item attribute are required and throw
	/// when missing. Each nokatItem element becomes one NokatItem holding its stickers, cirkons and
	/// jewel.
	/// </summary>
	public static SakaItem ReadXMLsakaDesign(string result){
		XElement xml = XElement.Parse(result);
		SakaItem sakaitem = new SakaItem();
		sakaitem.bojaKozeIndex = int.Parse(xml.Attribute("bojaKozeIndex").Value);
		sakaitem.noktiShape = (string)xml.Attribute("noktiShape");
		
		// Numbering follows document order and starts at 1, so the third nokatItem element becomes
		// NokatItem(3).
		int nokatIndex = 1;
		IEnumerable<XElement> noktiXml = from item in xml.Elements("nokatItem") select item;
		foreach(XElement nokatXml in noktiXml){
			NokatItem tempNokat = new NokatItem(nokatIndex);
			nokatIndex++;
			IEnumerable<XElement> stickerXml = from item in nokatXml.Elements("stikerItem") select item;
			foreach(XElement stickXml in stickerXml){
				StikerItem tempSticker = new StikerItem();
				tempSticker.materialTextura = stickXml.Attribute("materialTextura").Value;
				tempSticker.texOffsetX = int.Parse(stickXml.Attribute("texOffsetX").Value);
				tempSticker.texOffsetY = int.Parse(stickXml.Attribute("texOffsetY").Value);
				// Prices come from the file as saved, not from the shop lists or PlayerPrefs.
				tempSticker.price = int.Parse(stickXml.Attribute("price").Value);
				float tempX = float.Parse(stickXml.Attribute("localPositionX").Value,CultureInfo.InvariantCulture);
				float tempY = float.Parse(stickXml.Attribute("localPositionY").Value,CultureInfo.InvariantCulture);
				float tempZ = float.Parse(stickXml.Attribute("localPositionZ").Value,CultureInfo.InvariantCulture);
				tempSticker.localPosition = new Vector3(tempX,tempY,tempZ);
				
				tempX = float.Parse(stickXml.Attribute("localScaleX").Value,CultureInfo.InvariantCulture);
				tempY = float.Parse(stickXml.Attribute("localScaleY").Value,CultureInfo.InvariantCulture);
				tempZ = float.Parse(stickXml.Attribute("localScaleZ").Value,CultureInfo.InvariantCulture);
				tempSticker.localScale = new Vector3(tempX,tempY,tempZ);
				
				tempX = float.Parse(stickXml.Attribute("localRotationX").Value,CultureInfo.InvariantCulture);
				tempY = float.Parse(stickXml.Attribute("localRotationY").Value,CultureInfo.InvariantCulture);
				tempZ = float.Parse(stickXml.Attribute("localRotationZ").Value,CultureInfo.InvariantCulture);
				tempSticker.localRotation = new Vector3(tempX,tempY,tempZ);
				
				tempNokat.listStikeri.Add(tempSticker);
			}
			IEnumerable<XElement> cirkoniXml = from item in nokatXml.Elements("cirkonItem") select item;
			foreach(XElement cirkonXml in cirkoniXml){
				CirkonItem tempCirkon = new CirkonItem();
				tempCirkon.mesh = cirkonXml.Attribute("mesh").Value;
				tempCirkon.price = int.Parse(cirkonXml.Attribute("price").Value);
				// SaveXMLsakaDesign stores these colors as Color components, already 0 to 1, so
				// they are used without scaling.
				float tempR = float.Parse(cirkonXml.Attribute("baseColorR").Value,CultureInfo.InvariantCulture);
				float tempG = float.Parse(cirkonXml.Attribute("baseColorG").Value,CultureInfo.InvariantCulture);
				float tempB = float.Parse(cirkonXml.Attribute("baseColorB").Value,CultureInfo.InvariantCulture);
				float tempA = float.Parse(cirkonXml.Attribute("baseColorA").Value,CultureInfo.InvariantCulture);
				tempCirkon.baseColor = new Color(tempR,tempG,tempB,tempA);
				
				tempR = float.Parse(cirkonXml.Attribute("refractionColorR").Value,CultureInfo.InvariantCulture);
				tempG = float.Parse(cirkonXml.Attribute("refractionColorG").Value,CultureInfo.InvariantCulture);
				tempB = float.Parse(cirkonXml.Attribute("refractionColorB").Value,CultureInfo.InvariantCulture);
				tempA = float.Parse(cirkonXml.Attribute("refractionColorA").Value,CultureInfo.InvariantCulture);
				tempCirkon.refractionColor = new Color(tempR,tempG,tempB,tempA);
				
				float tempX = float.Parse(cirkonXml.Attribute("localPositionX").Value,CultureInfo.InvariantCulture);
				float tempY = float.Parse(cirkonXml.Attribute("localPositionY").Value,CultureInfo.InvariantCulture);
				float tempZ = float.Parse(cirkonXml.Attribute("localPositionZ").Value,CultureInfo.InvariantCulture);
				tempCirkon.localPosition = new Vector3(tempX,tempY,tempZ);
				
				tempX = float.Parse(cirkonXml.Attribute("localScaleX").Value,CultureInfo.InvariantCulture);
				tempY = float.Parse(cirkonXml.Attribute("localScaleY").Value,CultureInfo.InvariantCulture);
				tempZ = float.Parse(cirkonXml.Attribute("localScaleZ").Value,CultureInfo.InvariantCulture);
				tempCirkon.localScale = new Vector3(tempX,tempY,tempZ);
				
				tempX = float.Parse(cirkonXml.Attribute("localRotationX").Value,CultureInfo.InvariantCulture);
				tempY = float.Parse(cirkonXml.Attribute("localRotationY").Value,CultureInfo.InvariantCulture);
				tempZ = float.Parse(cirkonXml.Attribute("localRotationZ").Value,CultureInfo.InvariantCulture);
				tempCirkon.localRotation = new Vector3(tempX,tempY,tempZ);
				
				tempNokat.listCirkoni.Add(tempCirkon);
			}
			IEnumerable<XElement> jewelXml = from item in nokatXml.Elements("jewelItem") select item;
			foreach(XElement jewelItemXml in jewelXml){
				
				JewelItem tempJewel = new JewelItem();
				
				tempJewel.mesh = jewelItemXml.Attribute("mesh").Value;
				tempJewel.price = int.Parse(jewelItemXml.Attribute("price").Value);
				tempJewel.materialDragulj0 = jewelItemXml.Attribute("materialDragulj0").Value;
				tempJewel.materialDragulj1 = jewelItemXml.Attribute("materialDragulj1").Value;
				tempJewel.materialDragulj2 = jewelItemXml.Attribute("materialDragulj2").Value;
				IEnumerable<XElement> cirkonXml = from item in jewelItemXml.Elements("CIRKONI") select item;
				
				foreach(XElement cirkonXml2 in cirkonXml){
					CirkonItem tempCirkon = new CirkonItem();
					tempCirkon.mesh = cirkonXml2.Attribute("mesh").Value;
					
					float nR = float.Parse(cirkonXml2.Attribute("red").Value,CultureInfo.InvariantCulture);
					float nG = float.Parse(cirkonXml2.Attribute("green").Value,CultureInfo.InvariantCulture);
					float nB = float.Parse(cirkonXml2.Attribute("blue").Value,CultureInfo.InvariantCulture);
					float nA = float.Parse(cirkonXml2.Attribute("alpha").Value,CultureInfo.InvariantCulture);
					
					// This follows the same red-below-2 rule as the shop parser; values written by
					// SaveXMLsakaDesign are 0 to 1, so they stay as they are. Refraction is never
					// scaled in this branch.
					if(nR<2)
						tempCirkon.baseColor = new Color(nR,nG,nB,nA);
					else
						tempCirkon.baseColor = new Color(nR/255,nG/255,nB/255,nA);
					
					nR = float.Parse(cirkonXml2.Attribute("red2").Value,CultureInfo.InvariantCulture);
					nG = float.Parse(cirkonXml2.Attribute("green2").Value,CultureInfo.InvariantCulture);
					nB = float.Parse(cirkonXml2.Attribute("blue2").Value,CultureInfo.InvariantCulture);
					nA = float.Parse(cirkonXml2.Attribute("alpha2").Value,CultureInfo.InvariantCulture);
					tempCirkon.refractionColor = new Color(nR,nG,nB,nA);
					
					tempJewel.listCirkon.Add(tempCirkon);
				}
				// Each jewelItem replaces the one before, so when one nokatItem holds several,
				// only the last is kept.
				tempNokat.jewel = tempJewel;
			}
			
			sakaitem.listNokti.Add(tempNokat);
		}
		return sakaitem;
	}
	
	/// <summary>
	/// Writes the design to Save/XML/SakaSave{saveIndex}.xml under persistentDataPath, so saveIndex
	/// 4 gives SakaSave4.xml and replaces any file of that name. XElement.Save does not create
	/// folders, so the Save/XML directory must already exist. Attribute names match those
	/// ReadXMLsakaDesign reads, and numbers use the invariant culture so the file parses the same
	/// on any locale.
	/// </summary>
	public static void SaveXMLsakaDesign(SakaItem sakaItem){
		
		string dataFolder = GetDataPath();
		string filePath = System.IO.Path.Combine(dataFolder, "Save/XML/SakaSave"+saveIndex+".xml");
		
		Debug.Log("filePath : "+filePath);
		
		XElement mainXML = new XElement("saka");
		
		mainXML.SetAttributeValue("bojaKozeIndex",sakaItem.bojaKozeIndex.ToString());
		// XElement.SetAttributeValue removes the attribute when given null, so a null noktiShape
		// is written as no attribute and read back as null.
		mainXML.SetAttributeValue("noktiShape",sakaItem.noktiShape);
		
		foreach (NokatItem noktiTemp in sakaItem.listNokti){
			XElement xmlNokatItem = new XElement("nokatItem");
			foreach (StikerItem sticTemp in noktiTemp.listStikeri){
				XElement xmlStikerItem = new XElement("stikerItem");
				
				xmlStikerItem.SetAttributeValue("materialTextura",sticTemp.materialTextura);
				xmlStikerItem.SetAttributeValue("texOffsetX",sticTemp.texOffsetX.ToString());
				xmlStikerItem.SetAttributeValue("texOffsetY",sticTemp.texOffsetY.ToString());
				xmlStikerItem.SetAttributeValue("price",sticTemp.price.ToString());
				
				xmlStikerItem.SetAttributeValue("localPositionX",sticTemp.localPosition.x.ToString(CultureInfo.InvariantCulture));
				xmlStikerItem.SetAttributeValue("localPositionY",sticTemp.localPosition.y.ToString(CultureInfo.InvariantCulture));
				xmlStikerItem.SetAttributeValue("localPositionZ",sticTemp.localPosition.z.ToString(CultureInfo.InvariantCulture));
				
				xmlStikerItem.SetAttributeValue("localScaleX",sticTemp.localScale.x.ToString(CultureInfo.InvariantCulture));
				xmlStikerItem.SetAttributeValue("localScaleY",sticTemp.localScale.y.ToString(CultureInfo.InvariantCulture));
				xmlStikerItem.SetAttributeValue("localScaleZ",sticTemp.localScale.z.ToString(CultureInfo.InvariantCulture));
				
				xmlStikerItem.SetAttributeValue("localRotationX",sticTemp.localRotation.x.ToString(CultureInfo.InvariantCulture));
				xmlStikerItem.SetAttributeValue("localRotationY",sticTemp.localRotation.y.ToString(CultureInfo.InvariantCulture));
				xmlStikerItem.SetAttributeValue("localRotationZ",sticTemp.localRotation.z.ToString(CultureInfo.InvariantCulture));
				
				xmlNokatItem.Add(xmlStikerItem);
			}
			foreach (CirkonItem cirkonTemp in noktiTemp.listCirkoni){
				XElement xmlCirkonItem = new XElement("cirkonItem");
				
				xmlCirkonItem.SetAttributeValue("mesh",cirkonTemp.mesh);
				xmlCirkonItem.SetAttributeValue("price",cirkonTemp.price.ToString());
				
				xmlCirkonItem.SetAttributeValue("baseColorR",cirkonTemp.baseColor.r.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("baseColorG",cirkonTemp.baseColor.g.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("baseColorB",cirkonTemp.baseColor.b.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("baseColorA",cirkonTemp.baseColor.a.ToString(CultureInfo.InvariantCulture));
				
				xmlCirkonItem.SetAttributeValue("refractionColorR",cirkonTemp.refractionColor.r.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("refractionColorG",cirkonTemp.refractionColor.g.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("refractionColorB",cirkonTemp.refractionColor.b.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("refractionColorA",cirkonTemp.refractionColor.a.ToString(CultureInfo.InvariantCulture));
				
				xmlCirkonItem.SetAttributeValue("localPositionX",cirkonTemp.localPosition.x.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("localPositionY",cirkonTemp.localPosition.y.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("localPositionZ",cirkonTemp.localPosition.z.ToString(CultureInfo.InvariantCulture));
				
				xmlCirkonItem.SetAttributeValue("localScaleX",cirkonTemp.localScale.x.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("localScaleY",cirkonTemp.localScale.y.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("localScaleZ",cirkonTemp.localScale.z.ToString(CultureInfo.InvariantCulture));
				
				xmlCirkonItem.SetAttributeValue("localRotationX",cirkonTemp.localRotation.x.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("localRotationY",cirkonTemp.localRotation.y.ToString(CultureInfo.InvariantCulture));
				xmlCirkonItem.SetAttributeValue("localRotationZ",cirkonTemp.localRotation.z.ToString(CultureInfo.InvariantCulture));
				
				
				xmlNokatItem.Add(xmlCirkonItem);
			}
			// A nokat without a jewel writes no jewelItem element, so ReadXMLsakaDesign has
			// nothing to assign to its jewel.
			if(noktiTemp.jewel!=null){
				Debug.Log("Save : tempNokat.jewel =="+noktiTemp.jewel.mesh.ToString());
				
				XElement xmlJewelItem = new XElement("jewelItem");
				
				xmlJewelItem.SetAttributeValue("mesh",noktiTemp.jewel.mesh);
				xmlJewelItem.SetAttributeValue("price",noktiTemp.jewel.price.ToString());
				xmlJewelItem.SetAttributeValue("materialDragulj0",noktiTemp.jewel.materialDragulj0);
				xmlJewelItem.SetAttributeValue("materialDragulj1",noktiTemp.jewel.materialDragulj1);
				xmlJewelItem.SetAttributeValue("materialDragulj2",noktiTemp.jewel.materialDragulj2);
				
				foreach (CirkonItem cirkonTemp in noktiTemp.jewel.listCirkon){
					XElement xmlCirkonItem = new XElement("CIRKONI");
					
					xmlCirkonItem.SetAttributeValue("mesh",cirkonTemp.mesh);
					
					// Jewel cirkons use the red, green, blue and alpha attribute names, not the
					// baseColor names used for nail cirkons, matching the jewel branch of
					// ReadXMLsakaDesign.
					xmlCirkonItem.SetAttributeValue("red",cirkonTemp.baseColor.r.ToString(CultureInfo.InvariantCulture));
					xmlCirkonItem.SetAttributeValue("green",cirkonTemp.baseColor.g.ToString(CultureInfo.InvariantCulture));
					xmlCirkonItem.SetAttributeValue("blue",cirkonTemp.baseColor.b.ToString(CultureInfo.InvariantCulture));
					xmlCirkonItem.SetAttributeValue("alpha",cirkonTemp.baseColor.a.ToString(CultureInfo.InvariantCulture));
					
					xmlCirkonItem.SetAttributeValue("red2",cirkonTemp.refractionColor.r.ToString(CultureInfo.InvariantCulture));
					xmlCirkonItem.SetAttributeValue("green2",cirkonTemp.refractionColor.g.ToString(CultureInfo.InvariantCulture));
					xmlCirkonItem.SetAttributeValue("blue2",cirkonTemp.refractionColor.b.ToString(CultureInfo.InvariantCulture));
					xmlCirkonItem.SetAttributeValue("alpha2",cirkonTemp.refractionColor.a.ToString(CultureInfo.InvariantCulture));
					
					xmlJewelItem.Add(xmlCirkonItem);
				}
				
				xmlNokatItem.Add(xmlJewelItem);
			}else{
				Debug.Log("Save : tempNokat.jewel == null");
			}
			mainXML.Add(xmlNokatItem);
		}
		
		Debug.Log("Save : "+filePath);
		
		mainXML.Save(filePath); 
	}
	
	/// <summary>
	/// Replaces listSaveItem with the entries of a saves document, in file order. A date of "-"
	/// leaves the item's date at whatever SaveItem starts with; any other value goes through
	/// DateTime.Parse with the current culture, the same culture DateTime.ToString uses in
	/// SaveXMLsavedDesign.
	/// </summary>
	public static void ReadXMLsavedDesign(string result){
		listSaveItem = new List<object>();
		
		XElement xml = XElement.Parse(result);
		
		IEnumerable<XElement> saveXml = from item in xml.Elements("saveItem") select item;
		
		foreach(XElement itemXml in saveXml){
			
			SaveItem tempItem = new SaveItem();
			tempItem.indexName = int.Parse(itemXml.Attribute("indexName").Value);
			tempItem.userName = itemXml.Attribute("userName").Value;
			String d = itemXml.Attribute("date").Value;
			if(d!="-")
				tempItem.date = DateTime.Parse(d);
			
			listSaveItem.Add(tempItem);
		}
	}
	
	/// <summary>
	/// Rewrites SavedItems.xml from the whole in-memory list, in list order, so after
	/// AddSaveItemXML or DeleteSaveItemXML the file matches listSaveItem.
	/// </summary>
	public static void SaveXMLsavedDesign(){
		string dataFolder = GetDataPath();
		string filePath = System.IO.Path.Combine(dataFolder, "Save/XML/SavedItems.xml");
		
		XElement mainXML = new XElement("saves");
		
		foreach (SaveItem s in listSaveItem){
			XElement saveX = new XElement("saveItem");
			saveX.SetAttributeValue("indexName",s.indexName.ToString());
			saveX.SetAttributeValue("userName",s.userName.ToString());
			// A year of 2000 marks an entry with no date: such entries are written as "-", and
			// ReadXMLsavedDesign skips parsing for "-".
			if(s.date.Year!=2000)
				saveX.SetAttributeValue("date",s.date.ToString());
			else
				saveX.SetAttributeValue("date","-");
			mainXML.Add(saveX);
		}
		
		Debug.Log("Save : "+filePath);
		
		mainXML.Save(filePath); 
	}
	
	/// <summary>
	/// Records the current saveIndex as a new entry named "save_" plus the index, dated now, puts
	/// it at the front of the list and writes the file at once. With saveIndex 4, the entry is
	/// "save_4" and shares its index with SakaSave4.xml from SaveXMLsakaDesign.
	/// </summary>
	public static void AddSaveItemXML(){
		SaveItem save = new SaveItem();
		save.indexName = saveIndex;
		save.userName = "save_"+saveIndex;
		save.date = DateTime.Now;
		listSaveItem.Insert(0,save);
		
		SaveXMLsavedDesign();
	}
	
	/// <summary>
	/// List.Remove finds the entry through SaveItem's Equals, and the file is rewritten only when
	/// an entry was removed. The matching SakaSave file on disk is not deleted here.
	/// </summary>
	public static void DeleteSaveItemXML(SaveItem tempSave){
		if(listSaveItem.Remove(tempSave)){
			Debug.Log ("Brisem iz listSave. Ostalo je jos: "+listSaveItem.Count);
			SaveXMLsavedDesign();
		}else{
			Debug.Log("Ovaj save item ne postoji u listSave");
		}
	}
}

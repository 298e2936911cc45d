/*
 * Holds every localized UI string as a static field, English by default, and reloads them from an
 * XML resource when the language changes. Start restores the saved language suffix from
 * PlayerPrefs and calls setChangeLanguageSceneMenu. That method saves the suffix, runs
 * RefreshTexts to overwrite the statics, then calls OnLanguageChange on each registered menu so
 * the menus read the new strings. GetFont swaps in a fallback or Korean font for listed suffixes,
 * and Arabic strings are passed through ArabicFixer after loading. One instance survives scene
 * loads and reruns Start when scene 0 loads again.
 */
using ArabicSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Linq;

public class LanguageManager : MonoBehaviour
{
	/// <summary>
	/// Suffix appended to the resource path and matched in GetFont; for example "_eng" selects the
	/// Language_eng resource.
	/// </summary>
	public static string chosenLanguage = "_eng";
	
	// SRB, RUS, CHI, JP, Grk,ARAB,POL, TURK
	public static string badLanguages = "_srb_ru_zh_jp_el_ar_pl_tr";
	//KO
	public static string badLanguages2 = "_ko";
	
	//Language atributes
	public Font regularFont;
	public Font fallBackFont;
	public Font koreanFont;

	public static Dictionary<string, string > dicDugmeJezik;
	public static Dictionary<string, string > dicJezikDugme;

	//BuildMode1
	public static string newDesign = "NEW DESIGN";
	public static string load = "Load";
	public static string options = "Options";
	public static string soundOn = "SOUND ON";
	public static string soundOff = "SOUND OFF";
	public static string languages = "LANGUAGES";
	public static string rate = "RATE";
	public static string logIn = "LOG IN";
	public static string logOut = "LOG OUT";
	public static string back = "BACK";
	
	//BuildMode1L
	public static string loadItem = "LOAD";
	public static string delete = "DELETE";
	public static string exit = "EXIT";
	
	//BuildMode2
	public static string chooseColor = "CHOOSE COLOR";
	
	//Buidmode3
	public static string change = "CHANGE";
	public static string place = "PLACE";
	public static string footer2 = "EDIT PARTS OF THE SHOE";
	public static string copy = "COPY";
	public static string undo = "Undo";
	public static string reset = "Reset";
	public static string resetAll = "Reset All";
	public static string zoom = "Zoom out";

	//BuildMode4
	public static string share = "SHARE";
	public static string save = "SAVE";
	public static string mainMenu = "MAIN MENU";
	public static string footer4 = "SHARE YOUR DESIGN WITH FRIENDS";
	
	//PopUp
	public static DataPopUpText[] listPopUpText;
	
	//Share
	public static string shareText = "Share text";
	public static string btnShare = "Share";
	public static string btnClose = "Close";


	//VideoShare
	public static string watchVideo = "WATCH VIDEO";
	public static string downloadInstall = "DOWNLOAD/INSTALL";
	public static string shareInApp = "SHARE";
	public static string visitPage = "VISIT PAGE";
	
	//In-App
	public static string unlockAll = "UNLOCK ALL";
	public static string removeAds = "REMOVE ADS";
	public static string restore = "RESTORE";


	//Daily Reward
	public static string dailyAwards = "DAILY AWARDS";
	public static string info = "INFO";
	public static string day = "DAY";
	
	//Facebook
	public static string logInStatus = logIn;
	public static string loginSuccesufull = "Login successfull";
	public static string loginError = "Login Error";
	public static string postImage = "Image Posted!";
	public static string postError = "Post Error!";
	public static string noVideoAvailable = "No Video Available!";
	public static string noMoreMoney = "No more money!";
	
	public static bool hasWhiteSpaces = true;
	
	//Lang loaded
	public static bool languageActive = false;
	
	private Vector3 scaleSave;
	
	private static LanguageManager instance;
	
	/// <summary>
	/// Lazily finds the scene's LanguageManager on first access and caches it; the result is null
	/// if none exists.
	/// </summary>
	public static LanguageManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// Menus refreshed on every language change; each must carry a LanguageBase subclass, or
	/// GetComponent returns null and the OnLanguageChange call throws.
	/// </summary>
	public GameObject[] arrAllMeniWithLanguage;
	
	void Awake ()
	{
		name = "LanguageManager";
		
		//We want this object to survive the switch to another scene so DontDestryOnLoad
		DontDestroyOnLoad(gameObject);
		
		//If we are coming back to the menu scene destroy the object
		if (FindObjectsOfType(GetType()).Length > 1)
		{	
			Destroy(gameObject);
		}

		// listPopUpText is static, so every Awake resets it to these defaults, including the Awake
		// of a duplicate that is being destroyed, because Destroy only takes effect at the end of
		// the frame. The constructor order is title, question, no label, yes label, and
		// RefreshTexts writes into these three entries, so it needs Awake to have run first.
		listPopUpText = new DataPopUpText[]
		{new DataPopUpText("Reset design", "Da li zelite da uklonite dizajn sa nokta?", "No", "Yes"),
		new DataPopUpText("ResetAll design", "Da li zelite da uklonite dizajn sa cele sake?", "No", "Yes"),
		new DataPopUpText("Delete save", "Da li zelite da obrisete save?", "No", "Yes")};

	}
		
	void Start()
	{
		// Reads the same "choosenLanguage" key that setChangeLanguageSceneMenu writes; when the
		// key is absent, the language falls back to English.
		if (PlayerPrefs.HasKey("choosenLanguage"))
		{
			chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
		}
		else
		{
			chosenLanguage = "_eng";
		}
		setChangeLanguageSceneMenu (chosenLanguage);

	}
	
	
	void OnLevelWasLoaded(int level)
	{
		// Only scene index 0 reruns the setup, because Start does not run a second time on this
		// surviving instance after a load.
		if (level == 0)
		{
			Start();
		}
	}
	
	/// <summary>
	/// Order matters here: the choice is saved, the statics are reloaded, and only then do the
	/// menus read them in OnLanguageChange.
	/// </summary>
	public void setChangeLanguageSceneMenu(string name) {
		
		PlayerPrefs.SetString("choosenLanguage", name);
		PlayerPrefs.Save();
		chosenLanguage = name;
		RefreshTexts ();
		foreach( GameObject go in arrAllMeniWithLanguage)
		{
			LanguageBase lb = go.GetComponent<LanguageBase>();
			lb.OnLanguageChange();
		}
	}
	
	public static void RefreshTexts()
	{
		// For example "_eng" gives the path XML/Language/Language_eng. If the resource is missing,
		// the method returns early and every string keeps its current value.
		TextAsset txt = Resources.Load("XML/Language/Language" + chosenLanguage) as TextAsset;
		
		if (txt == null)
		{
			return;
		}
		
		XElement xml = XElement.Parse(txt.ToString());
		
		// Children of the root are read by position, not by tag, so the file must list its entries
		// in exactly this order; indices 0 to 52 are read, so 53 children are needed.
		var query = xml.Elements();
		
		// Captured before logIn is overwritten, while logInStatus still holds either the old logIn
		// text or the old logOut text; at startup it equals the default logIn.
		bool wasLogIn = logInStatus == logIn;
		
		try
		{		
			//<!-- buildmode1 -->
			newDesign = query.ElementAt(0).Value; 
			load = query.ElementAt(1).Value;
			options = query.ElementAt(2).Value;
			soundOn = query.ElementAt(3).Value;
			soundOff = query.ElementAt(4).Value;
			languages = query.ElementAt(5).Value;
			rate = query.ElementAt(6).Value;
			logIn = query.ElementAt(7).Value;
			logOut = query.ElementAt(8).Value;
			back = query.ElementAt(9).Value;
			
			//<!-- buildmode1L -->
			loadItem = query.ElementAt(10).Value;
			delete = query.ElementAt(11).Value;
			exit = query.ElementAt(12).Value;
			
			//<!-- buildmode2 --> 
			chooseColor  = query.ElementAt(13).Value;
			
			//<!-- buildmode3 -->
			change = query.ElementAt(14).Value;
			place = query.ElementAt(15).Value;
			footer2 = query.ElementAt(16).Value;
			copy = query.ElementAt(17).Value;
			undo = query.ElementAt(18).Value;
			reset = query.ElementAt(19).Value;
			resetAll = query.ElementAt(20).Value;
			zoom = query.ElementAt(21).Value;
			
			//<!-- buildmode4 -->
			share = query.ElementAt(22).Value;
			save  = query.ElementAt(23).Value;
			mainMenu = query.ElementAt(24).Value;
			footer4 = query.ElementAt(25).Value;
			
			//BuildMode2 PopUp
			listPopUpText[0].naslov = query.ElementAt(26).Value;
			listPopUpText[0].pitanje = query.ElementAt(27).Value;
			listPopUpText[0].buttonYes = query.ElementAt(28).Value;
			listPopUpText[0].buttonNo = query.ElementAt(29).Value;
			
			//BuildMode2 PopUp2
			listPopUpText[1].naslov = query.ElementAt(30).Value;
			listPopUpText[1].pitanje = query.ElementAt(31).Value;
			// All three popups reuse entries 28 and 29 for their yes and no labels; the file has
			// no separate button entries per popup.
			listPopUpText[1].buttonYes = query.ElementAt(28).Value;
			listPopUpText[1].buttonNo = query.ElementAt(29).Value;
			
			//BuildMode2 PopUp3
			listPopUpText[2].naslov = query.ElementAt(32).Value;
			listPopUpText[2].pitanje = query.ElementAt(33).Value;
			listPopUpText[2].buttonYes = query.ElementAt(28).Value;
			listPopUpText[2].buttonNo = query.ElementAt(29).Value;
			
			//Share PopUp 
			shareText = query.ElementAt(34).Value;
			btnShare = query.ElementAt(35).Value;
			btnClose = query.ElementAt(36).Value;

			//VideoShare
			watchVideo = query.ElementAt(37).Value;     
			downloadInstall = query.ElementAt(38).Value;   
			shareInApp = query.ElementAt(39).Value;   
			visitPage = query.ElementAt(40).Value;   
			
			//In-App		
			unlockAll = query.ElementAt(41).Value; 
			removeAds = query.ElementAt(42).Value;
			restore = query.ElementAt(43).Value;   
			
			//Daily reward
			dailyAwards = query.ElementAt(44).Value;  
			info = query.ElementAt (45).Value;   
			day = query.ElementAt (46).Value;   
			
			//Facebook
			loginSuccesufull = query.ElementAt(47).Value;
			loginError = query.ElementAt(48).Value;
			postImage = query.ElementAt(49).Value;
			postError = query.ElementAt(50).Value;
			noVideoAvailable = query.ElementAt(51).Value;
			noMoreMoney = query.ElementAt(52).Value;
			
			// Keeps the status on the same label in the new language. For example, a status of
			// "LOG IN" with logIn also "LOG IN" gives wasLogIn true, so the status becomes the
			// newly loaded logIn.
			logInStatus = wasLogIn?logIn:logOut;
		}
		catch
		{
			// A short file makes ElementAt throw partway through. Fields assigned before the
			// failing index keep their new values, later fields stay unchanged, and logInStatus is
			// not updated.
			Debug.Log("Error XML parssing....");
		}
		
		// Only the "_ar" suffix reaches this block. It runs after the try block even if loading
		// stopped early, and it passes each string, the popup fields and logInStatus through
		// ArabicFixer.Fix.
		if (chosenLanguage == "_ar") 
		{
			Debug.Log ("newDesign "+newDesign);
			Debug.Log ("RadimoFiksaciju Arapskog");
			newDesign = ArabicFixer.Fix(newDesign, false, false);
			Debug.Log ("newDesign "+newDesign);
			load = ArabicFixer.Fix(load, false, false);
			options = ArabicFixer.Fix(options, false, false);
			soundOn = ArabicFixer.Fix(soundOn, false, false);
			soundOff = ArabicFixer.Fix(soundOff, false, false);
			languages = ArabicFixer.Fix(languages, false, false);
			rate = ArabicFixer.Fix(rate, false, false);
			logIn = ArabicFixer.Fix(logIn, false, false);
			logOut = ArabicFixer.Fix(logOut, false, false);
			back = ArabicFixer.Fix(back, false, false);
			loadItem = ArabicFixer.Fix(loadItem, false, false);
			delete = ArabicFixer.Fix(delete, false, false);
			exit = ArabicFixer.Fix(exit, false, false);
			chooseColor = ArabicFixer.Fix(chooseColor, false, false);
			change = ArabicFixer.Fix(change, false, false);
			place = ArabicFixer.Fix(place, false, false);
			footer2 = ArabicFixer.Fix(footer2, false, false);
			copy = ArabicFixer.Fix(copy, false, false);
			undo = ArabicFixer.Fix(undo, false, false);
			reset = ArabicFixer.Fix(reset, false, false);
			resetAll = ArabicFixer.Fix(resetAll, false, false);
			zoom = ArabicFixer.Fix(zoom, false, false);
			share = ArabicFixer.Fix(share, false, false);
			save  = ArabicFixer.Fix(save, false, false);
			mainMenu = ArabicFixer.Fix(mainMenu, false, false);
			footer4 = ArabicFixer.Fix(footer4, false, false);


			listPopUpText[0].naslov = ArabicFixer.Fix(listPopUpText[0].naslov, false, false);
			listPopUpText[0].pitanje = ArabicFixer.Fix(listPopUpText[0].pitanje, false, false);
			listPopUpText[0].buttonNo = ArabicFixer.Fix(listPopUpText[0].buttonNo, false, false);
			listPopUpText[0].buttonYes = ArabicFixer.Fix(listPopUpText[0].buttonYes, false, false);

			listPopUpText[1].naslov = ArabicFixer.Fix(listPopUpText[1].naslov, false, false);
			listPopUpText[1].pitanje = ArabicFixer.Fix(listPopUpText[1].pitanje, false, false);
			listPopUpText[1].buttonNo = ArabicFixer.Fix(listPopUpText[1].buttonNo, false, false);
			listPopUpText[1].buttonYes = ArabicFixer.Fix(listPopUpText[1].buttonYes, false, false);

			listPopUpText[2].naslov = ArabicFixer.Fix(listPopUpText[2].naslov, false, false);
			listPopUpText[2].pitanje = ArabicFixer.Fix(listPopUpText[2].pitanje, false, false);
			listPopUpText[2].buttonNo = ArabicFixer.Fix(listPopUpText[2].buttonNo, false, false);
			listPopUpText[2].buttonYes = ArabicFixer.Fix(listPopUpText[2].buttonYes, false, false);

			shareText = ArabicFixer.Fix(shareText, false, false);
			btnShare = ArabicFixer.Fix(btnShare, false, false);
			btnClose = ArabicFixer.Fix(btnClose, false, false);
			watchVideo = ArabicFixer.Fix(watchVideo, false, false);     
			downloadInstall = ArabicFixer.Fix(downloadInstall, false, false);   
			shareInApp = ArabicFixer.Fix(shareInApp, false, false);   
			visitPage = ArabicFixer.Fix(visitPage, false, false); 
			unlockAll = ArabicFixer.Fix(unlockAll, false, false);
			removeAds = ArabicFixer.Fix(removeAds, false, false);
			restore = ArabicFixer.Fix(restore, false, false);
			dailyAwards = ArabicFixer.Fix(dailyAwards, false, false);  
			info = ArabicFixer.Fix (info, false, false);   
			day = ArabicFixer.Fix (day, false, false);   
			loginSuccesufull = ArabicFixer.Fix(loginSuccesufull, false, false);
			loginError = ArabicFixer.Fix(loginError, false, false);
			postImage = ArabicFixer.Fix(postImage, false, false);
			postError = ArabicFixer.Fix(postError, false, false);
			noVideoAvailable = ArabicFixer.Fix(noVideoAvailable, false, false);
			noMoreMoney = ArabicFixer.Fix(noMoreMoney, false, false);
			logInStatus = ArabicFixer.Fix(logInStatus, false, false);
		}
	
	}

	/// <summary>
	/// Returns the given font unless the current suffix is a substring of badLanguages, which gives
	/// fallBackFont, or of badLanguages2, which gives koreanFont; badLanguages is checked first.
	/// For example "_ru" gives fallBackFont, "_ko" gives koreanFont, and "_eng" gives back the font
	/// passed in.
	/// </summary>
	public Font GetFont(Font myFont)
	{
		Font choosenFont = myFont;
		
		if(LanguageManager.badLanguages.Contains(chosenLanguage))
			choosenFont = fallBackFont;
		else if(LanguageManager.badLanguages2.Contains(chosenLanguage))
			choosenFont = koreanFont;
		
		return choosenFont;
	}
	

}

/// <summary>
/// Holds one popup's title, question and no/yes labels; the constructor takes the no label before
/// the yes label.
/// </summary>
public class DataPopUpText
{
	public string naslov;
	public string pitanje;
	public string buttonNo;
	public string buttonYes;
	
	public DataPopUpText (string naslov_C, string pitanje_C, string buttonNo_C, string buttonYes_C)
	{
		this.naslov = naslov_C;
		this.pitanje = pitanje_C;
		this.buttonNo = buttonNo_C;
		this.buttonYes = buttonYes_C;
	}
}

/*
 * Localizes the options screen and shows or hides some of its buttons. SetList registers nine Text
 * fields with listTextStructura. OnLanguageChange sets their strings from LanguageManager: log and
 * logiOS both take logInStatus, and rate and rateiOS both take rate. It also writes the login coin
 * reward into logInFlag and calls SetStartSound on the UiCanvasMainMenu AplicationOption. On the
 * first LateUpdate the button for LanguageManager.chosenLanguage is handed to SetLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_Options : LanguageBase {
    public Text languages;
    public Text rate;
    public Text log;
    public Text logInFlag;
    public Text back;
    public Text logiOS;
    public Text rateiOS;
    public Text unlockAll;
    public Text restore;
    public Text removeAds;
    public Button btnLog;

    #region implemented abstract members of LanguageBase

    protected override void SetList() {
        Inicijalizacija();
        listTextStructura.Add(new TextSturuktua(languages));
        listTextStructura.Add(new TextSturuktua(rate));
        listTextStructura.Add(new TextSturuktua(log));
        listTextStructura.Add(new TextSturuktua(back));
        listTextStructura.Add(new TextSturuktua(logiOS));
        listTextStructura.Add(new TextSturuktua(rateiOS));    
        listTextStructura.Add(new TextSturuktua(unlockAll));
        listTextStructura.Add(new TextSturuktua(restore));
        listTextStructura.Add(new TextSturuktua(removeAds));                    
    }

    public override void OnLanguageChange() {
        SetFont();
        languages.text = LanguageManager.languages;
        rate.text = LanguageManager.rate;
        log.text = LanguageManager.logInStatus;
        Debug.Log("back.text" + back.text);
        Debug.Log("LanguageManager.back" + LanguageManager.back);
        back.text = LanguageManager.back;
        Debug.Log("back.text" + back.text);
        Debug.Log("LanguageManager.back" + LanguageManager.back);
        logiOS.text = LanguageManager.logInStatus;
        rateiOS.text = LanguageManager.rate;
		var Aplikacija = GameObject.Find("Aplikacija").GetComponent<Aplikacija>();
		logInFlag.text = "+" + Aplikacija.logInCoin.ToString ();
        GameObject.Find("UiCanvasMainMenu").GetComponent<AplicationOption>().SetStartSound();

    }

    public void SetStartLanguageButton()
    {
        // The chosen language string is used as a GameObject name, so each language button must be
        // named exactly after its language value.
        GameObject.Find("UiCanvasMainMenu").GetComponent<AplicationOption>().SetLanguage(GameObject.Find(LanguageManager.chosenLanguage));

    }

    bool isStartSet;
    /// <summary>
    /// Because of isStartSet this runs only once, in the first LateUpdate, which comes after that
    /// frame's Update calls.
    /// </summary>
    void LateUpdate()
    {
        if (!isStartSet)
        {
            isStartSet = true;
            SetStartLanguageButton();
        }
    }

	/// <summary>
	/// When the RemoveAds key exists, the grandparent of removeAds is hidden. The grandparent of
	/// restore is hidden only when unlockAll is stored as well.
	/// </summary>
	public void SetRemoveAds(){
		if (PlayerPrefs.HasKey ("RemoveAds")) {
			removeAds.transform.parent.parent.gameObject.SetActive (false);
			if (PlayerPrefs.HasKey ("unlockAll")) {
				restore.transform.parent.parent.gameObject.SetActive (false);
			}
		
		}
	}

    #endregion
}

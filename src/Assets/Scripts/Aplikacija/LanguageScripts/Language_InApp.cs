/*
 * Localizes the in-app reward panel. SetList registers the ten Text fields with listTextStructura
 * after Inicijalizacija. OnLanguageChange calls SetFont, fills the five labels from
 * LanguageManager strings and fills the five flag texts with coin amounts read from the scene's
 * Aplikacija component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_InApp : LanguageBase  {
	public Text watchVideo;
	public Text downloadInstall;
	public Text logIn;
	public Text shareInApp ;
	public Text visitPage;
	public Text watchVideoFlag;
	public Text downlaodFlag;
	public Text logInFlag;
	public Text shareFlag;
	public Text visitPageFlag;

	#region implemented abstract members of LanguageBase
	protected override void SetList ()
	{
		Inicijalizacija ();
		listTextStructura.Add ( new TextSturuktua(watchVideo));
		listTextStructura.Add ( new TextSturuktua(downloadInstall));
		listTextStructura.Add ( new TextSturuktua(logIn));
		listTextStructura.Add ( new TextSturuktua(shareInApp ));
		listTextStructura.Add ( new TextSturuktua(visitPage));
		listTextStructura.Add ( new TextSturuktua(watchVideoFlag));
		listTextStructura.Add ( new TextSturuktua(downlaodFlag));
		listTextStructura.Add ( new TextSturuktua(logInFlag));
		listTextStructura.Add ( new TextSturuktua(shareFlag));
		listTextStructura.Add ( new TextSturuktua(visitPageFlag));
	}

	public override void OnLanguageChange ()
	{
		SetFont ();
		watchVideo.text = LanguageManager.watchVideo;
		downloadInstall.text=LanguageManager.downloadInstall;
		logIn.text = LanguageManager.logIn;
		shareInApp.text = LanguageManager.shareInApp;
		visitPage.text = LanguageManager.visitPage;
		// The lookup runs by name on every language change, so the scene needs a GameObject named
		// Aplikacija that carries an Aplikacija component, or the lines below throw on null.
		var Aplikacija = GameObject.Find("Aplikacija").GetComponent<Aplikacija>();
		// Each flag shows its reward with a leading plus sign, so a videoRewardCoin of 50 is shown
		// as "+50".
		watchVideoFlag.text = "+" + Aplikacija.videoRewardCoin.ToString ();
		downlaodFlag.text = "+" + Aplikacija.downlaodCoin.ToString ();
		logInFlag.text = "+" + Aplikacija.logInCoin.ToString ();
		shareFlag.text = "+" + Aplikacija.shareCoin.ToString ();
		visitPageFlag.text = "+" + Aplikacija.visitPageCoin.ToString ();
	}

	#endregion
}

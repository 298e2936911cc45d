/*
 * Localizes the main menu's three buttons. SetList registers newDesign, load and options with
 * listTextStructura after Inicijalizacija, and OnLanguageChange calls SetFont before copying in
 * the matching LanguageManager strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_MainMenu : LanguageBase
{

	public Text newDesign;
    public Text load;
    public Text options;
	#region implemented abstract members of LanguageBase

	protected override void SetList ()
	{
		Inicijalizacija ();
		Debug.Log ("Awake");
        listTextStructura.Add(new TextSturuktua(newDesign));
        listTextStructura.Add(new TextSturuktua(load));
        listTextStructura.Add(new TextSturuktua(options));
        
	}

	public override void OnLanguageChange ()
	{
        SetFont();
        newDesign.text = LanguageManager.newDesign;
        load.text = LanguageManager.load;
        options.text = LanguageManager.options;

	}

	#endregion
}

/*
 * Localizes the load screen's exit label, and on each language change also sets refreshLaguage on
 * the Scroll component of the scroll object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_Load : LanguageBase
{

	public Text exit;
	public GameObject scroll;

	#region implemented abstract members of LanguageBase

	protected override void SetList ()
	{
		Inicijalizacija ();
		listTextStructura.Add(new TextSturuktua(exit));
	}

	public override void OnLanguageChange ()
	{
		SetFont ();
		exit.text = LanguageManager.exit;
		scroll.GetComponent<Scroll>().refreshLaguage=true;
    }

	#endregion
}

/*
 * Registers the title, question and close-button texts of the PopUpInfo on this GameObject with
 * listTextStructura. OnLanguageChange only calls SetFont and sets no strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_PopUpAlert : LanguageBase
{
	

	#region implemented abstract members of LanguageBase

	protected override void SetList ()
	{
        Inicijalizacija();
        PopUpInfo alert = GetComponent<PopUpInfo>();

		listTextStructura.Add(new TextSturuktua(alert.textNaslov));

		listTextStructura.Add(new TextSturuktua(alert.textPitanje));

		listTextStructura.Add(new TextSturuktua(alert.textBtnClose));

	}

	public override void OnLanguageChange ()
	{
        SetFont();
    }

	#endregion
}

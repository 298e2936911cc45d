/*
 * Registers the title, question, No and Yes texts of the PopUpYesNo on this same GameObject with
 * listTextStructura. OnLanguageChange only calls SetFont and sets no strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_PopUpTemplate : LanguageBase
{

	#region implemented abstract members of LanguageBase

	protected override void SetList ()
	{
        Inicijalizacija();
        PopUpYesNo alert = GetComponent<PopUpYesNo>();

		listTextStructura.Add(new TextSturuktua(alert.textNaslov));

		listTextStructura.Add(new TextSturuktua(alert.textPitanje));

        listTextStructura.Add(new TextSturuktua(alert.textBtnNo));

		listTextStructura.Add(new TextSturuktua(alert.textBtnYes));

    }

	public override void OnLanguageChange ()
	{
        SetFont();
    }

	#endregion
}

/*
 * Localizes one Text: SetList registers it for font swaps, and OnLanguageChange sets the
 * choose-color string and then applies the font.
 */
using Mono.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Language_BuildMode1 : LanguageBase {

	public Text chooseColor;
	
	protected override void SetList()
	{		
		Inicijalizacija();
		listTextStructura.Add(new TextSturuktua(chooseColor));
		
	}
	
	public override void OnLanguageChange(){
		chooseColor.text = LanguageManager.chooseColor;
		SetFont();
	}

}

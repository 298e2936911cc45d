/*
 * Base for components that localize one menu: a subclass lists its Text elements in SetList and
 * writes the strings in OnLanguageChange. SetFont builds that list on its first call and asks
 * LanguageManager for each Text's font, starting from the font TextSturuktua recorded at
 * construction, so repeated switches don't compound.
 */
using Mono.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class LanguageBase : MonoBehaviour {
	
	public List<TextSturuktua> listTextStructura;

	public void Inicijalizacija() {
		if (listTextStructura == null) {
			listTextStructura = new List<TextSturuktua>();
		}
		
	}

	public abstract void OnLanguageChange();

	protected abstract void SetList();

	public void SetFont(){
		if(listTextStructura == null)
			SetList ();

		foreach(TextSturuktua text in listTextStructura)
			text.SetFont();		
	}
}


public class TextSturuktua
{
	public Text textGUI;
	public Font fontStart;
	
	public TextSturuktua(Text txt)
	{
		this.textGUI = txt;
		this.fontStart = txt.font;
	}

	public void SetFont()
	{
		textGUI.font = LanguageManager.Instance.GetFont (fontStart);
	}
}

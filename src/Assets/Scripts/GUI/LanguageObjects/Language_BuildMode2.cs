/*
 * Localizes the editing menu's labels: all five change buttons show the one change string, and the
 * three place buttons share the place string. OnLanguageChange applies fonts before setting texts.
 * It then asks the ApplicationScript on the object named UiCanvasMainMenu to run SetResetButton,
 * and raises refreshLaguage on the Scroll component, leaving that component to act on the flag.
 */
using Mono.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Language_BuildMode2 : LanguageBase {
	
	public Text changeBrush;
	public Text changeColor;
	public Text changePatern;
	public Text changeRhinestone;
	public Text changeStiker;
	public Text placePatern;
	public Text placeRhinestone;
	public Text placeStiker;
	public Text footer2;
	public Text copy;
	public Text undo;
	public Text zoom;
	
	/// <summary>
	/// Must hold a Scroll component; this field is read only in OnLanguageChange.
	/// </summary>
	public GameObject scroll;
	
	protected override void SetList()
	{
		Inicijalizacija ();
		
		listTextStructura.Add(new TextSturuktua(changeBrush));
		listTextStructura.Add(new TextSturuktua(changeColor));
		listTextStructura.Add(new TextSturuktua(changePatern));
		listTextStructura.Add(new TextSturuktua(changeRhinestone));
		listTextStructura.Add(new TextSturuktua(changeStiker));
		
		listTextStructura.Add(new TextSturuktua(placePatern));
		listTextStructura.Add(new TextSturuktua(placeRhinestone));
		listTextStructura.Add(new TextSturuktua(placeStiker));
		
		listTextStructura.Add(new TextSturuktua(footer2));
		listTextStructura.Add(new TextSturuktua(copy));
		
		listTextStructura.Add(new TextSturuktua(undo));
		
		listTextStructura.Add(new TextSturuktua(zoom));
	}
	
	public override void OnLanguageChange(){
		
		
		SetFont ();
		
		changeBrush.text = LanguageManager.change;
		changeColor.text = LanguageManager.change;
		changePatern.text = LanguageManager.change;
		changeRhinestone.text = LanguageManager.change;
		changeStiker.text = LanguageManager.change;
		
		placePatern.text = LanguageManager.place;
		placeRhinestone.text = LanguageManager.place;
		placeStiker.text = LanguageManager.place;
		
		footer2.text = LanguageManager.footer2;
		copy.text = LanguageManager.copy;
		undo.text = LanguageManager.undo;
		zoom.text = LanguageManager.zoom;
		// GameObject.Find returns null when no active object has this name, which makes this line
		// throw.
		GameObject.Find ("UiCanvasMainMenu").GetComponent<ApplicationScript> ().SetResetButton ();
		scroll.GetComponent<Scroll>().refreshLaguage = true;
	}
}

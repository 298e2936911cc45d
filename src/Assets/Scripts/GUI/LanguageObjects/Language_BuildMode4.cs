/*
 * Localizes the share menu. The three network share buttons all reuse the generic share string, so
 * only share, save, mainMenu and footer4 come from distinct entries. Fonts are swapped before the
 * texts are set. All seven Text fields must be assigned, because SetList wraps each one and reads
 * its font.
 */
using Mono.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Language_BuildMode4 : LanguageBase {
	
	public Text share;
	public Text save;
	public Text mainMenu;
	public Text footer4;
	public Text shareTwitter;
	public Text shareFacebook;
	public Text shareInstagram;
	
	protected override void SetList()
	{
		Inicijalizacija ();
		
		listTextStructura.Add(new TextSturuktua(share));
		listTextStructura.Add(new TextSturuktua(save));
		
		listTextStructura.Add(new TextSturuktua(mainMenu));
		listTextStructura.Add(new TextSturuktua(footer4));
		
		listTextStructura.Add(new TextSturuktua(shareTwitter));
		listTextStructura.Add(new TextSturuktua(shareFacebook));
		listTextStructura.Add(new TextSturuktua(shareInstagram));
	}
	
	public override void OnLanguageChange(){
		
		
		SetFont ();
		
		share.text = LanguageManager.share;
		save.text = LanguageManager.save;
		
		mainMenu.text = LanguageManager.mainMenu;
		footer4.text = LanguageManager.footer4;

		shareTwitter.text = LanguageManager.share;
		shareFacebook.text = LanguageManager.share;
		shareInstagram.text = LanguageManager.share;
		
	}
}

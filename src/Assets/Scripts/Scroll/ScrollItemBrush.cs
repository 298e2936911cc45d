/*
 * Brush entry in a scroll list: SetData casts to CetkicaItem, runs Start if the button is unset,
 * takes its sprite from the parent ScrollManager by data.index, hides Glitter and Cena, and
 * enables persistent listener 0; a click passes the item to ApplicationScript.SetBrush.
 */
using UnityEngine;

public class ScrollItemBrush : ScrollItem<CetkicaItem> {

	public void Start () {
		base.Start ();

	}
	
	public override void OnClick ()
	{
		Debug.Log ("Klikno na Brush " + data.description);
		GameObject.Find ("UiCanvasMainMenu").GetComponent <ApplicationScript>().SetBrush (data);
	}

	public override void SetData (object objData)
	{
		Debug.Log ("SetDataBrush");
		data = (CetkicaItem)objData;
		Debug.Log (data.description);
				
		if (button == null) {
			Start ();
		}
		button.GetComponent <UnityEngine.UI.Image> ().sprite = transform.parent.GetComponent <ScrollManager> ().lisSpriteBrushThumb[data.index];
		
		transform.FindChild ("Glitter").gameObject.SetActive (false);
		transform.FindChild ("Cena").gameObject.SetActive (false);
		setOnOnClickAction(0);
	}

	public override void OnLanguageChange(){
		Debug.Log ("OnLanguageChange ()");
	}

}

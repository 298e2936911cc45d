using UnityEngine;

public class ScrolItemLak  : ScrollItem<LakItem>
{
	public void Start () {
		base.Start ();
	}
	
	/// <summary>
	/// A paid lacquer takes two taps: the first raises its price flag and, if affordable, enables
	/// persistent listener 0; the second buys and applies it.
	/// </summary>
	public override void OnClick ()
	{
		Debug.Log ("Klikno na Item1 " + data.idLak);

		//proveravamo da li je u pitanju lak iz osnovne kolekcije (zelen je i ispod nema cene)
		if (data.price == 0) {

			//apliciramo lak direktno i nemamo nikakve dodatne aktivnosti
			GameObject.Find ("UiCanvasMainMenu").GetComponent <ApplicationScript>().SetLakColor (data);
		} else if (!transform.FindChild ("Cena").GetComponent <Animator> ().GetBool ("flag")) {

			//ako cena ikona nije aktivna stavljamo je u aktivstno stanje
			if(lastCenaPressed != null){
				lastCenaPressed.SendMessage("ResetCenaAnimator");

				string c = this.GetType().ToString();
				// This lowers the previously raised price and turns its listener 0 back off. The
				// component is found by this type's name, so the previous item must be the same
				// type.
				lastCenaPressed.GetComponent(c).SendMessage ("setOffOnClickAction", 0);
			}
			transform.FindChild ("Cena").GetComponent <Animator> ().SetBool ("flag", true);
			lastCenaPressed = this.gameObject;

			//Provera da li ima dovoljno novca
			if (MyPlayer.isEnoughMoney (data.price)) {
				setOnOnClickAction(0);
			}

		} else {
			//u drugom pritisku aplikacija lak na saku
			if (MyPlayer.isEnoughMoney (data.price)) {
				GameObject.Find ("UiCanvasMainMenu").GetComponent <ApplicationScript>().SetLakColor (data);
				transform.FindChild ("Cena").gameObject.SetActive(false);
				//Dodajemo item u listu za kupljene lakove i stikere
				Parser.buyItem(data.idLak,data.price);
				// Price 0 makes later taps on this item apply the lacquer directly.
				data.price = 0;
				lastCenaPressed = null;
			}else{
				ZenvirixCMS.Instance.popUpInfo.ShowAlert(LanguageManager.noMoreMoney);
			}
		}
	}

	public override void SetData (object objData)
	{
		data = (LakItem)objData;
		// SetData can arrive by SendMessage right after AddComponent, before Start has run, so
		// Start is called here to get button.
		if (button == null) {
			Start ();
		}
		button.GetComponent <UnityEngine.UI.Image> ().color = data.mainColor;
				
		if (data.type == "regular") {
			transform.FindChild ("Glitter").gameObject.SetActive (false);
		}

		if (data.price == 0) {
			transform.FindChild ("Cena").gameObject.SetActive (false);
			setOnOnClickAction(0);
 		
		} else {
			transform.FindChild ("Cena").FindChild ("Text").GetComponent <UnityEngine.UI.Text> ().text = data.price.ToString();
		}
	}

	public override void OnLanguageChange(){
	}

}

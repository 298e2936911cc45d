using UnityEngine;

public class ScrollItemCirkon : ScrollItem<CirkonItem>{
	public void Start () {
		base.Start ();
	}
	
	/// <summary>
	/// This is the same two-tap purchase flow as for lacquer, but it uses persistent listener 2.
	/// </summary>
	public override void OnClick ()
	{
		Debug.Log ("Klikno na Patern " + data.idCirkon);
		
		//proveravamo da li je u pitanju patern iz osnovne kolekcije (zelen je i ispod nema cene)
		if (data.price == 0) {
			//apliciramo patern direktno i nemamo nikakve dodatne aktivnosti
			GameObject.Find ("UiCanvasMainMenu").GetComponent <ApplicationScript>().SetCirkon(data);
		} else if (!transform.FindChild ("Cena").GetComponent <Animator> ().GetBool ("flag")) {
			if(lastCenaPressed != null){
				lastCenaPressed.SendMessage("ResetCenaAnimator");
				string c = this.GetType().ToString();
				// lastCenaPressed here is the ScrollItem<CirkonItem> copy, separate from the
				// lacquer list's.
				lastCenaPressed.GetComponent(c).SendMessage ("setOffOnClickAction", 2);
			}
			
			//aktivira se cena
			transform.FindChild ("Cena").GetComponent <Animator> ().SetBool ("flag", true);
			
			lastCenaPressed = this.gameObject;
			
			//Provera da li ima dovoljno novca
			if (MyPlayer.isEnoughMoney (data.price)) {
				setOnOnClickAction(2);
			}
			
		} else {
			//u drugom pritisku aplikacija patern na saku
			if (MyPlayer.isEnoughMoney (data.price)) {
				GameObject.Find ("UiCanvasMainMenu").GetComponent <ApplicationScript>().SetCirkon(data);
				transform.FindChild ("Cena").gameObject.SetActive(false);
				// <Kupi Item>
				Parser.buyItem(data.idCirkon,data.price);
				data.price = 0;
				lastCenaPressed = null;
				// </Kupi Item>
			}else{
				ZenvirixCMS.Instance.popUpInfo.ShowAlert(LanguageManager.noMoreMoney);
			}
		}
	}
	
	public override void SetData (object objData)
	{
		Debug.Log ("SetData");
		data = (CirkonItem)objData;
		Debug.Log (data.idCirkon);
		
		if (button == null) {
			Start ();
		}
		// The thumbnail is looked up by data.mesh in a static dictionary; a mesh with no entry
		// throws KeyNotFoundException.
		button.GetComponent <UnityEngine.UI.Image> ().sprite = ScrollManager.dicSpriteRhineStoneThumb [data.mesh];
		button.GetComponent <UnityEngine.UI.Image> ().color = data.baseColor;
		
		transform.FindChild ("Glitter").gameObject.SetActive (false);
		if (data.price == 0) {
			transform.FindChild ("Cena").gameObject.SetActive (false);
			// A free rhinestone enables listener 2 immediately; a paid one gets it only after the
			// first tap, if the player has enough money.
			setOnOnClickAction(2);
			
		} else {
			transform.FindChild ("Cena").FindChild ("Text").GetComponent <UnityEngine.UI.Text> ().text = data.price.ToString();
		}
	}
	
	public override void OnLanguageChange(){
		Debug.Log ("OnLanguageChange ()");
	}
	
	
}

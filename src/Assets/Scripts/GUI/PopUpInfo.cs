/*
 * Shows a timed info alert: ShowAlert fills the texts, activates the object, plays the open
 * animation only when the Animator's IsOpen is false, and restarts a three-second coroutine that
 * calls HideAlert. HideAlert stops coroutines, plays the stop animation and deactivates; if the
 * shown message is the no-money text, it then opens InAppMenu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopUpInfo :  MonoBehaviour {
	public Text textNaslov;
	public Text textPitanje;
	public Text textBtnClose;
	public Menu InAppMenu;

	public void ShowAlert(string info){
		textNaslov.text = LanguageManager.info;
		textPitanje.text = info;
		textBtnClose.text = LanguageManager.btnClose;
		gameObject.SetActive (true);
		if (!gameObject.GetComponent <Animator> ().GetBool ("IsOpen"))
			GameObject.Find ("UiCanvasMainMenu").GetComponent <MenuManager> ().PlayOpenAnimation(gameObject.GetComponent <Animator> ());
		// Stopping first makes a repeated ShowAlert restart the three-second timer rather than let
		// an earlier timer hide the newer message.
		StopCoroutine ("HideAlertAfterWait");
		StartCoroutine ("HideAlertAfterWait", 3f);
	}

	IEnumerator HideAlertAfterWait(float time){
		yield return new WaitForSeconds (time);
		HideAlert ();
	}

	public void HideAlert(){
		StopAllCoroutines ();
		GameObject.Find ("UiCanvasMainMenu").GetComponent <MenuManager> ().PlayStopAnimation(gameObject.GetComponent <Animator> ());
		gameObject.SetActive (false);

		if(textPitanje.text == LanguageManager.noMoreMoney){
			GameObject.Find ("UiCanvasMainMenu").GetComponent <MenuManager> ().ShowMenu(InAppMenu);

		}
	}
}

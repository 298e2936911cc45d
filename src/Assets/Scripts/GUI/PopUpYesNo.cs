/*
 * Sets up a yes/no dialog by key. Awake maps three keys to a DataPopUpAction holding an index into
 * LanguageManager.listPopUpText and the indices of the Yes button's persistent listeners.
 * SetPopUp(string) looks up the key, logging an error if it is absent, fills the four labels,
 * turns every persistent listener off, then enables listener 0 plus the listed ones.
 * DeleteSaveItem is a listener target that deletes the item stored in
 * GlobalVariables.scrollLoadForDelete, logging an error when none is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class PopUpYesNo : MonoBehaviour {
	public Text textNaslov;
	public Text textPitanje;
	public Text textBtnNo;
	public Text textBtnYes;
	public Button btnYes;


	private Dictionary<string,DataPopUpAction> dicPopUpSet;

	void Awake ()
	{
		dicPopUpSet = new Dictionary<string,DataPopUpAction> ();

		// For example, "resetDesignNail" takes its texts from entry 0 and leaves Yes listeners 0,
		// 1 and 2 active.
		DataPopUpAction resetDesignNailAction  = new DataPopUpAction(0,new int[]{1,2});
		dicPopUpSet.Add ("resetDesignNail", resetDesignNailAction);
		DataPopUpAction resetDesignNailAllAction  = new DataPopUpAction(1,new int[]{4});
		dicPopUpSet.Add ("resetDesignNailAll", resetDesignNailAllAction);
		
		DataPopUpAction deleteSaveAction  = new DataPopUpAction(2,new int[]{3});
		dicPopUpSet.Add ("deleteSave", deleteSaveAction);
	}

	public void SetPopUp(string namePopUp){
		if (dicPopUpSet.ContainsKey(namePopUp)) {
			DataPopUpAction popUpAction = dicPopUpSet [namePopUp];
			SetPopUp(popUpAction);
		}else{
			Debug.LogError("Ne postoji kljuc -" + namePopUp + "- u hesh tabeli");
		}

	}
	
	private void SetPopUp(DataPopUpAction popUp){
		textNaslov.text = LanguageManager.listPopUpText [popUp.index].naslov;
		textPitanje.text = LanguageManager.listPopUpText [popUp.index].pitanje;
		textBtnNo.text = LanguageManager.listPopUpText [popUp.index].buttonNo;
		textBtnYes.text = LanguageManager.listPopUpText [popUp.index].buttonYes;

		ResetAllListener ();
		// Listener 0 stays active for every pop-up; each listed index must exist among the
		// button's persistent listeners.
		btnYes.onClick.SetPersistentListenerState (0, UnityEventCallState.EditorAndRuntime);
		foreach(int indexAction in popUp.arrIndexAction ){
			btnYes.onClick.SetPersistentListenerState (indexAction, UnityEventCallState.EditorAndRuntime);
		}
	}

	private void ResetAllListener(){
		for (int i = 0; i < btnYes.onClick.GetPersistentEventCount(); i++) {
			btnYes.onClick.SetPersistentListenerState (i, UnityEventCallState.Off);
		}
	}

	public void DeleteSaveItem(){
		if (GlobalVariables.scrollLoadForDelete != null) {
			GlobalVariables.scrollLoadForDelete.DeleteItemData();
		} else {
			Debug.LogError("Item za brisanje nije upisan u globalnu promenjivu - GlobalVariables.scrollLoadForDelete");
		}
	}
}

/// <summary>
/// Pairs a text index with the extra Yes-button listener indices; the array is kept by reference,
/// not copied.
/// </summary>
class DataPopUpAction{
	public int index;
	public int[] arrIndexAction;
	
	public DataPopUpAction(int index_C , int[] arrIndexAction_C){
		index = index_C;
		arrIndexAction = arrIndexAction_C;
	}
}

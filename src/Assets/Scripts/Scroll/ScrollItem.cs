using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class ScrollItem<T> : MonoBehaviour {

	//used to save a level name or a password or a character or whatever
	public T data;

	//the button we're basing this instance of the prototype on
	protected Button button;

	//last Cena pressed
	public static GameObject lastCenaPressed;


	//This message is sent when the button is clicked
	public abstract void OnClick ();

	//this message is passed the data instance it was given during instantiation
	public abstract void SetData (object objData);

	
	//this message is sent when the language changes
	public abstract void OnLanguageChange ();

	public void Start () {
		button = gameObject.GetComponent<Button> ();

		//do the basic UI setup
		ButtonSetup (button);
	}

	/// <summary>
	/// RemoveAllListeners drops only runtime listeners. The persistent listeners copied from the
	/// prototype stay, and setOnOnClickAction and setOffOnClickAction toggle them by index.
	/// </summary>
	protected void ButtonSetup (Button but){
		//remove any lingering onClick handlers on it
		but.onClick.RemoveAllListeners ();
		//make it look for a handleButton function when it is clicked
		but.onClick.AddListener (handleButton);
	}
	//this will be called when the button is clicked
	void handleButton () {
		Debug.Log( "Button pressed!");

		//run our click function - passing the click to the scroll view instance
		OnClick ();
	}
	
	/// <summary>
	/// index must refer to an existing persistent listener of the button.
	/// </summary>
	public void setOnOnClickAction(int index){
		button.onClick.SetPersistentListenerState (index, UnityEventCallState.EditorAndRuntime);
	}

	public void setOffOnClickAction(int index){
		button.onClick.SetPersistentListenerState (index, UnityEventCallState.Off);
	}

	public void ResetCenaAnimator(){
		Debug.Log ("ResetCenaAnimator()");
		if(transform.FindChild ("Cena").GetComponent <Animator> ().GetBool ("flag")){
			transform.FindChild ("Cena").GetComponent <Animator> ().SetBool ("flag", false);
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Scroll : MonoBehaviour {
	//dummy prototype button instance to instantiate new objects from
	protected GameObject buttonEmpty;
	public bool refreshLaguage;
	//flag that we don't want to delete what we were modifying
	protected bool onClear;
	
	private bool inScrollFunction;
	private bool isCalled;

	public void Awake () {
		//get the dummy
		buttonEmpty = transform.FindChild ("ButtonEmpty").gameObject;
		buttonEmpty.SetActive (false);

		//clean up: we should not have any of this attached to the prototype itself
		Transform PstrikaTrans = buttonEmpty.transform.FindChild ("Cena");
		if (PstrikaTrans) {
			GameObject Pobject = PstrikaTrans.FindChild("Image").gameObject;
			// The object is detached before Destroy because Destroy is deferred; otherwise clones
			// made in the same frame would still copy it.
			Pobject.transform.parent = null;
			Destroy (Pobject);
		}
		
		transform.parent.GetComponent <UnityEngine.UI.ScrollRect> ().onValueChanged.AddListener (delegate {
			OnScrolling ();
		});
	}

	void LateUpdate(){
		if (refreshLaguage) {
			refreshLaguage = false;
			foreach (Transform child in transform) {
				if (child.name != "ButtonEmpty") {
					child.SendMessage ("OnLanguageChange");
				}
			}
		}



		if (isCalled) {
			isCalled = false;
			ScrollingFromUpdate();
		}
	}

	/// <summary>
	/// Clears the scroll.
	/// </summary>
	public void ClearScroll(){

		for (int i=0; inScrollFunction && i<1000; i++) {
		}
		foreach (Transform child in transform) {
			if (child.name != "ButtonEmpty") {
				Debug.Log ("DestroyItem");
				// Destroy takes effect at the end of the frame, so destroyed items still count in
				// childCount until then.
				Destroy (child.gameObject);
			}
		}
	}

	private void ClearFlag(){
		Debug.Log ("ClearFlag");
		onClear = false;
		OnScrolling ();
	}

	//create a new instance of the prototype and attach it to this object
	public GameObject AddButton(){
		GameObject newButton = Instantiate (buttonEmpty) as GameObject;
		//activate again
		newButton.SetActive (true);
		newButton.transform.parent = transform;
		return newButton;
	}

	//conveyance method if you already know you're going to add a behavior script to it
	public void AddButton(string componentName, object data){
		GameObject newButton = AddButton ();
		newButton.AddComponent (componentName);
		newButton.GetComponent (componentName).SendMessage ("SetData", data);
	}
	/// <summary>
	/// Test the specified num.
	/// </summary>
	/// <param name="num">Number.</param>
	public void Test(int num){
		ClearScroll ();
		for (int i = 0; i < num; i++) {
			AddButton ();
		}
	}

	public void AddList(string name, List<object> listItems){
		// onClear stops visibility culling while the list is rebuilt; ClearFlag lifts it after 2
		// seconds and runs one culling pass.
		onClear = true;
		ClearScroll ();
		foreach (object item in listItems) {
			AddButton (name, item);
		}
		Invoke ("ClearFlag",2);
		refreshLaguage = true;
	}

	public void OnScrolling(){
		// Scroll events only set a flag, so culling runs at most once per frame, in LateUpdate.
		isCalled = true;
	}


	private void ScrollingFromUpdate(){
		if (onClear) {
			return;
		}
		
		// colCount excludes the prototype. Items whose 1-based position lies within size*count of
		// the scroll position stay drawn. For example, with 20 items, size 0.25 and value 0.5, the
		// position is 10, the margin is 5, and items 5 to 16 are shown.
		float colCount = transform.childCount-1;
		float range = 1 / colCount;
		float vScroll = transform.parent.GetComponent <UnityEngine.UI.ScrollRect> ().verticalScrollbar.size;
		float valueScroll = transform.parent.GetComponent <UnityEngine.UI.ScrollRect> ().verticalScrollbar.value;
		float ft = ((1 - valueScroll)* colCount) - (vScroll * colCount);
		float lt = ((1 - valueScroll)* colCount) + (vScroll * colCount) + 1 ;
		
		int ccnt = 0;
		int SkipnoActivCount = 0;
		inScrollFunction = true;
		foreach (Transform child in transform)
		{
			if (onClear)
			{
				return;
			}
			if (child.name != "ButtonEmpty"){
				
				ccnt = ccnt +1;
				if (ccnt >= ft && ccnt <= lt)
				{
					// Culling only toggles Image components; the items stay active, so their text
					// and scripts keep running.
					child.GetComponent <UnityEngine.UI.Image> ().enabled = true;
					Transform Pstrik = child.FindChild ("Cena");
					if ( Pstrik ){
						Pstrik.GetComponent <UnityEngine.UI.Image> ().enabled = true;
					}
					
					Transform Pglit = child.FindChild ("Glitter");
					if ( Pglit ){
						Pglit.GetComponent <UnityEngine.UI.Image> ().enabled = true;
					}
					
					
				}else {
					child.GetComponent <UnityEngine.UI.Image> ().enabled = false;
					Transform Pstrik = child.FindChild ("Cena");
					if ( Pstrik ){
						Pstrik.GetComponent <UnityEngine.UI.Image> ().enabled = false;
					}
					
					Transform Pglit = child.FindChild ("Glitter");
					if ( Pglit ){
						Pglit.GetComponent <UnityEngine.UI.Image> ().enabled = false;
					}
					SkipnoActivCount = SkipnoActivCount +1;
				}
			}
		}
		
		inScrollFunction = false;
	}
}

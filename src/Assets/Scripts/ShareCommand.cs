/*
 * Behaviour with empty Start and Update and a shareType field set to "0".
 */
using UnityEngine;

public class ShareCommand : MonoBehaviour {

	string shareType = "0";

	void Start () {
	}
	
	void Update () {
	}
}

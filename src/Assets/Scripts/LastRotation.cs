/*
 * Holds a single float, lastRotationPosZ, for other components to set and read.
 */
using UnityEngine;

public class LastRotation : MonoBehaviour {

	public float lastRotationPosZ;
}

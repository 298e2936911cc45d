/*
 * Shared static flags and a reference that any script can read or set.
 */
using UnityEngine;

public static class GlobalVariables{
	public static bool disableGUI = false;
	public static bool isFarbanjeMod = false;
	
	public static ScrollItemLoad scrollLoadForDelete = null;
}

// Stand-in for ZenvirixCMS, the maker's ad and content service: a plain component found in the scene.
// ShowAd prints "[Ads] ShowAd <name>"; IsActionLoaded prints "[Ads] IsActionLoaded <name>" and answers
// false (there is no ad to show). popUpInfo is set by the scene.
using System;
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
	public PopUpInfo popUpInfo;

	private static ZenvirixCMS instance;
	public static ZenvirixCMS Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}
			return instance;
		}
	}

	public void ShowAd(string name)
	{
		Console.WriteLine("[Ads] ShowAd " + name);
	}

	public bool IsActionLoaded(string name)
	{
		Console.WriteLine("[Ads] IsActionLoaded " + name);
		return false;
	}
}

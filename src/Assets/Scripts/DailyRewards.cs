/*
 * Runs a five-step daily reward streak. ShowDailyRewards records a notification time and starts a
 * coroutine that waits for other panels to close, advances the streak level kept in PlayerPrefs,
 * highlights the matching claim button and opens the rewards menu. GetDailyRewards later reads
 * that same stored level to pay the coins for it and go back to the previous menu.
 */
using UnityEngine;
using System.Collections;

public class DailyRewards : MonoBehaviour
{

	public Menu menuDailyRewards;
	private System.DateTime notyfDate;
	/// <summary>
	/// Coins per streak step: step n pays arrWinCoins[n - 1], so the stored level must stay within
	/// 1 to 5.
	/// </summary>
	int[] arrWinCoins = new int[]{30, 60, 90, 120, 300};

	private void Awake()
	{
		// Needs a scene object named Aplikacija at wake time, and these values replace all five
		// defaults above.
		Aplikacija apl = GameObject.Find("Aplikacija").GetComponent<Aplikacija>();
		arrWinCoins[0] = apl.dayly1;
		arrWinCoins[1] = apl.dayly2;
		arrWinCoins[2] = apl.dayly3;
		arrWinCoins[3] = apl.dayly4;
		arrWinCoins[4] = apl.dayly5;
	}

	public void ShowDailyRewards(System.DateTime noty)
	{

		notyfDate = noty;
		StartCoroutine("ShowDaily");
	}

	IEnumerator ShowDaily()
    {
		// GameObject.Find only returns active objects, so this polls once per frame until neither
		// panel is active.
		while(GameObject.Find("InApp") != null || GameObject.Find("Options") != null)
		{
			yield return null;
		}
		
	    Debug.Log("??????????????????????????????????????  ShowDailyRewards");
		int rewardsLevel = 0;
		if(PlayerPrefs.HasKey("DailyRewadsLevel"))
		{
			rewardsLevel = PlayerPrefs.GetInt("DailyRewadsLevel");
			Debug.Log("??????????????????????????????????????  1. Show: " + rewardsLevel);
		}
		// Traced: a stored 3 still inside the window becomes 4, a stored 5 wraps to 1, a stored 2
		// after notyfDate plus durationMultiPlicator seconds has passed the server time resets to
		// 1, and a missing key starts at 1.
		if(rewardsLevel != 0)
		{
			if(rewardsLevel == 5)
			{
				rewardsLevel = 0;
			}
			else
			{
				System.DateTime serverDate = System.DateTime.Parse(Parser.serverDateTime);
				if(notyfDate.AddSeconds((1 * Parser.durationMultiPlicator)) < serverDate)
				{
					rewardsLevel = 0;
				}

			}
		}

		rewardsLevel++;

		Debug.Log("??????????????????????????????????????  2. Show: " + rewardsLevel);
		PlayerPrefs.SetInt("DailyRewadsLevel", rewardsLevel);
		PlayerPrefs.Save();

		SoundManager.PlayPopout();
		SetButtons(rewardsLevel);
		
		GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().ShowMenu(menuDailyRewards);
		GameObject.Find("UiCamera").GetComponent<CopyComandHolder>().HideHolderComandCopy();
		GameObject.Find("Aplikacija").GetComponent<EscapeButton>().StateToEscape = "dailyAwards";


	}

	public void GetDailyRewards()
	{
		// Expects ShowDaily to have stored a level of 1 to 5 first; level 1 pays arrWinCoins[0].
		int rewardsLevel = PlayerPrefs.GetInt("DailyRewadsLevel");
		
		Debug.Log("GetDailyRewards " + arrWinCoins[rewardsLevel - 1]);
		MyPlayer.AddMoney(arrWinCoins[rewardsLevel-1]);
		
		GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().ShowLastMenu();
		GameObject.Find("Aplikacija").GetComponent<EscapeButton>().SetBackStateEscape();

	}

	public void SetButtons(int rewardIndex)
	{
		Color active = new Color(141f/255f, 212f/255f, 1f);
		Color inactive = new Color(0.3019608f, 0.3019608f, 0.3019608f);
		Transform lista = menuDailyRewards.transform.FindChild("Background").FindChild("MenuHolder").FindChild("MenuGrid");
		// Only the button whose suffix equals rewardIndex gets its first persistent listener
		// switched on and the active tint; the other four are switched off and greyed.
		for(int i = 1; i<=5; i++)
		{
			Transform button = lista.FindChild("DownloadButton_" + i).FindChild("Claim");
			if(i == rewardIndex)
			{
				button.GetComponent<UnityEngine.UI.Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
				button.GetComponent<UnityEngine.UI.Image>().color = active;
			}
			else
			{
				button.GetComponent<UnityEngine.UI.Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
				button.GetComponent<UnityEngine.UI.Image>().color = inactive;
			}
		}
	}

}

/*
 * Static store of the player's coins, user name and sync markers, persisted in PlayerPrefs and
 * shown in the coin text under HolderMoney. SetPlayer loads the values and caches moneyText, which
 * SetMyMoney writes to when money changes. SetUpUnlockAll persists the unlock-all flag and frees
 * items through Parser.
 */
using UnityEngine;
using UnityEngine.UI;

public static class MyPlayer
{
    #region Varijable

    public static bool isInPhotoMode;
    public static int isFirstStart = 0;

    public static int myMoney;
    public static string myUser;
    public static string myDataUpdateParseList;
    public static string myDataUpdateAt;
    public static Text moneyText;

    public static bool isUnlockAll;
    #endregion

    public static void SetPlayer()
    {
        if (PlayerPrefs.HasKey("unlockAll")) isUnlockAll = true;

        // The text is looked up once and cached. It shows the previous static balance until
        // SetMyMoney(0) runs at the end.
        if (moneyText == null)
            moneyText = GameObject.Find("HolderMoney").transform.FindChild("ImageAndroid").FindChild("Text").GetComponent<Text>();
        
        moneyText.text = myMoney.ToString();
        isFirstStart = PlayerPrefs.GetInt("isFirstStartPlayer");
        // isFirstStartPlayer 0 means a first launch, which seeds 1000 coins as "guest" with the
        // "clear" and "-" markers.
        if (isFirstStart == 0)
        {
            myMoney = 1000;
            myUser = "guest";

            myDataUpdateParseList = "clear";

            PlayerPrefs.SetInt("isFirstStartPlayer", 1);
            PlayerPrefs.SetString("dataUpdateParse" + myUser, "clear");
            PlayerPrefs.SetString("user", "guest");
            PlayerPrefs.SetString("dataUpdate_" + myUser, "-");
            PlayerPrefs.Save();
        }
        else
        {
            myMoney = PlayerPrefs.GetInt("myMoney");
            myUser = PlayerPrefs.GetString("user");
            myDataUpdateParseList = PlayerPrefs.GetString("dataUpdateParse" + myUser);
            myDataUpdateAt = PlayerPrefs.GetString("dataUpdate_" + myUser);
        Debug.Log("START-------------------------------------------- !!!"+ myUser + " !!! " + myDataUpdateParseList);
        }

        SetMyMoney(0);
    }

    /// <summary>
    /// Persists a balance the caller has already changed. pare 0 sets the text directly, and any
    /// other value animates the difference through MoneyText.
    /// </summary>
    public static void SetMyMoney(int pare)
    {
        PlayerPrefs.SetInt("myMoney", myMoney);

        PlayerPrefs.Save();
		
        if (GameObject.Find("HolderMoney") != null)
        {
            if (pare == 0)
            {
                moneyText.text = myMoney.ToString();
            }
            else
                moneyText.gameObject.GetComponent<MoneyText>().SetMoneyAnimation(pare);
        }
    }

	#region Metode za rad sa novcima
		public static void AddMoney(int pare)
		{
			myMoney+= pare;
			SetMyMoney(pare);
			SoundManager.PlayAddMoney();
			Debug.Log("Dodajem pare " + pare.ToString());
		}

		public static void SpentMoney(int pare)
		{
			myMoney-= pare;
			SetMyMoney(-pare);
			SoundManager.PlayBuy();
		}

		public static bool isEnoughMoney(int pare)
		{
			// A balance equal to the cost still counts as enough: 100 against 100 returns true.
			if(myMoney-pare < 0)
			{
				return false;
			}
			return true;
		}
	#endregion

	#region Set up unlock all
	public static void SetUpUnlockAll()
	{
		PlayerPrefs.SetInt("unlockAll",1);
		PlayerPrefs.Save();
		
		isUnlockAll = true;
		
		// The flag is saved before items are freed, and the main-menu button refreshes only when
		// its component is found.
		Parser.SetFreeItems();

		AplicationOption inMain = GameObject.Find("UiCanvasMainMenu").GetComponent<AplicationOption>();
		if(inMain != null)
			inMain.SetUnlockAllButton();
	}
	#endregion
}

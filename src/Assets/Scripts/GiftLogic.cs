/*
 * Decides when the daily-reward popup and the Android local notifications fire, using timestamps
 * kept in PlayerPrefs. GetServerTime puts the current time into Parser.serverDateTime and
 * dispatches by mode. "checkAll" seeds missing timestamps and checks, "checkDaily" rechecks, and
 * "setDaily" stamps a new reward time and schedules a notification. ChecklNotificationDailyRewards
 * compares that time with LastDailyRewards plus one period: it shows the popup when due, or waits
 * out the rest and checks again. Every resume from background restarts the cycle and pays a
 * pending download bonus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftLogic : MonoBehaviour
{
    /*
	 *  PARENT FOR PUSH NOTIFIACTION
	 */
    private Dictionary<string, int> dicNotifikacijeID;
    private Dictionary<string, string> dicNotifikacijeText;

    int[] dani = { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };

    void Start()
    {
        // A first launch only stamps LastDailyRewards with the device time, so the first reward is
        // one period away. Later launches check right away.
        if (PlayerPrefs.HasKey("LastDailyRewards"))
        {
            ChecklNotificationDailyRewards();
        }
        else
        {
            PlayerPrefs.SetString("LastDailyRewards", DateTime.Now.ToString());
            PlayerPrefs.Save();
        }
    }

    public void CheckGiftLogic()
    {
        Debug.Log("CheckGiftLogic : " + Parser.serverDateTime.ToString());
        // "----" means no time is known yet, and nothing is done until one arrives.
        if (Parser.serverDateTime != "----")
        {
            if (!PlayerPrefs.HasKey("LastStartTime"))
            {
                Debug.Log("+-------------------------------------------- Set________START_________LastStartTime: " + Parser.serverDateTime.ToString());
                DateTime lastStartTime = DateTime.Parse(Parser.serverDateTime);
                // Dates are stored as DateTime.ToString text and read back with DateTime.Parse,
                // both using the current culture.
                PlayerPrefs.SetString("LastStartTime", lastStartTime.ToString());
            }

            if (!PlayerPrefs.HasKey("LastDailyRewards"))
            {
                DateTime lastStartTimeDailyRewards = DateTime.Parse(Parser.serverDateTime);
                Debug.Log("+-------------------------------------------- Set________START_________LastDailyRewards: " + lastStartTimeDailyRewards.ToString());
                PlayerPrefs.SetString("LastDailyRewards", lastStartTimeDailyRewards.ToString());
            }
            // LastStartTime must exist by now, because ChecklNotificationDailyRewards does nothing
            // without it.
            ChecklNotificationDailyRewards();
        }
    }

    public void SendNotification(string text, int secDuration)
    {
        Debug.Log("......................................................SendNotification " + text + " : " + DateTime.Now.AddSeconds(secDuration).ToString());
        try
        {
            // The key is mapped to an id and a display text before crossing to Java, and unknown
            // keys get fallback values.
            int id = getId(text);
            text = getText(text);

            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Calls SendNotification(text, seconds, id) on the current Unity Android
                    // activity. Any exception from the Java bridge is caught below and only
                    // logged.
                    obj_Activity.Call("SendNotification", text, secDuration, id);
                }
            }
        }
        catch
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju: " + text + " - za period: " + secDuration + " s");
        }
    }

    private int getId(string text)
    {
        // The id table is built lazily on first use, and every unknown key shares one fallback id.
        if (dicNotifikacijeID == null)
        {
            dicNotifikacijeID = new Dictionary<string, int>();
            dicNotifikacijeID.Add("backGame", 1112330);
            dicNotifikacijeID.Add("novaDreska", 1112331);
            dicNotifikacijeID.Add("nextOnSale", 1112333);
            dicNotifikacijeID.Add("dailyRewards", 1112332);
        }

        if (dicNotifikacijeID.ContainsKey(text))
            return dicNotifikacijeID[text];
        else
            return 1112334;
    }

    private string getText(string text)
    {
        if (dicNotifikacijeText == null)
        {
            dicNotifikacijeText = new Dictionary<string, string>();
        }
        else
        {
            // The table is rebuilt on each call so the dailyRewards text follows the current
            // LanguageManager value. Clearing first matters because Dictionary.Add throws on a
            // duplicate key.
            dicNotifikacijeText.Clear();
        }

        dicNotifikacijeText.Add("backGame", "VRATI SE U IGRICU!");
        dicNotifikacijeText.Add("dailyRewards", LanguageManager.dailyAwards);

        if (dicNotifikacijeText.ContainsKey(text))
            return dicNotifikacijeText[text];
        else //default
            return dicNotifikacijeText["backGame"];
    }


    void CheckOnSale()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            CheckAllNotification();

            // DownLoadInstall set to 1 marks a pending bonus. Resetting it to 0 after paying
            // downlaodCoin limits it to one payout per flag.
            if (PlayerPrefs.HasKey("DownLoadInstall") && PlayerPrefs.GetInt("DownLoadInstall") == 1)
            {
                MyPlayer.AddMoney(Aplikacija.Instance.downlaodCoin);
                PlayerPrefs.SetInt("DownLoadInstall", 0);
                PlayerPrefs.Save();
            }
        }
    }

    IEnumerator WaitToAllLoad()
    {
        yield return new WaitForSeconds(1f);
        ChecklNotificationDailyRewards();
    }

    IEnumerator WaitInterfaceNewDreske()
    {
        Debug.Log("oooooooooooooooooooooooooooooooooooooooooooooo-WaitInterfaceNewDreske");
        yield return null;
        yield return null;
    }

    IEnumerator ReciveNotification(int secDuration)
    {
        Debug.Log("=============================== Cekam notifikaciju: " + secDuration + " s");

        yield return new WaitForSeconds(secDuration);
        StartCoroutine(GetServerTime("checkDreske"));
    }

    private void ChecklNotificationDailyRewards()
    {
        if (PlayerPrefs.HasKey("LastStartTime"))
        {
            // Due time is LastDailyRewards plus dayX × Parser.durationMultiPlicator seconds. For
            // example, with a saved 10:00:00 and a multiplier of 86400, the reward is due at
            // 10:00:00 the next day. Checking at 09:00:00 that day gives secDuration 3600, and the
            // recheck runs after 3601 s.
            int dayX = 1;
            DateTime savedTime = DateTime.Parse(PlayerPrefs.GetString("LastDailyRewards"));
            DateTime targetTime = savedTime.AddSeconds(dayX * Parser.durationMultiPlicator);

            Debug.Log("ChecklNotificationDailyRewards  " + savedTime.ToString());
            DateTime currentTime = DateTime.Parse(Parser.serverDateTime);
            Debug.Log("ChecklNotificationDailyRewards  " + currentTime.ToString());
            if (currentTime > targetTime)
            {
                Debug.Log("Notifikacija daily rewards!");
                // GetServerTime runs to its end inside this call, so LastDailyRewards is restamped
                // before the popup coroutine starts. The popup still receives the old due time.
                StartCoroutine(GetServerTime("setDaily"));
                StartCoroutine("WaitInterfaceDailyRewards", targetTime);
            }
            else
            {
                int secDuration = (int)(targetTime - currentTime).TotalSeconds;
                // Started by name, so StopCoroutine(string) can cancel the previous wait and only
                // one timer runs.
                StopCoroutine("ReciveNotificationDailyRewards");
                StartCoroutine("ReciveNotificationDailyRewards", secDuration + 1);
            }
        }
        else
        {
            Debug.Log("- No Palyer Prefs LastStartTime - ");
        }
    }

    IEnumerator WaitInterfaceDailyRewards(DateTime notifFireDate)
    {
        Debug.Log("oooooooooooooooooooooooooooooooooooooooooooooo-WaitInterfaceDailyRewards");
        yield return null;
        yield return null;
        // Shows the popup two frames after the check, through the DailyRewards component on
        // UiCanvasMainMenu.
        GameObject.Find("UiCanvasMainMenu").GetComponent<DailyRewards>().ShowDailyRewards(notifFireDate);
    }

    IEnumerator ReciveNotificationDailyRewards(int secDuration)
    {
        Debug.Log("=============================== Cekam ReciveNotificationDailyRewards: " + secDuration + " s");

        yield return new WaitForSeconds(secDuration);
        StartCoroutine(GetServerTime("checkDaily"));
    }

    /// <summary>
    /// Returns the next date with the given weekday strictly after today, at the current time of
    /// day. For example, on a Monday (1) asking for Monday gives target 8, so 7 days are added.
    /// </summary>
    DateTime Next(DayOfWeek dayOfWeek)
    {
        int start = (int)DateTime.Now.DayOfWeek;
        int target = (int)dayOfWeek;
        if (target <= start)
            target += 7;
        return DateTime.Now.AddDays(target - start);
    }


    IEnumerator GetServerTime(string mode)
    {
        // The time comes from the device clock. Modes not listed in the switch, such as
        // "checkDreske", only update Parser.serverDateTime.
        string result = DateTime.Now.ToString();

        if (result != null && result != string.Empty && result != "failed")
        {
            Parser.serverDateTime = result;
            DateTime severDate = DateTime.Parse(result);
            Debug.Log(".....................................mode: " + mode + " ......................2.Datum sa servera je : " + severDate.ToString());
            switch (mode)
            {
                case "checkAll":
                    CheckGiftLogic();
                break;
                case "checkDaily":
                    ChecklNotificationDailyRewards();
                break;
                case "setDaily":
                    SetLastDailyRewards();
                break;
            }
        }
        yield break;
    }
    public void CheckAllNotification()
    {
        Debug.Log("____________________________________________________________________________________________________CheckAllNotification()");
        StartCoroutine(GetServerTime("checkAll"));
    }

    public void SetLastDailyRewards()
    {
        DateTime lastStartTimeDailyRewards = DateTime.Parse(Parser.serverDateTime);
        Debug.Log("+-------------------------------------------- SetLastDailyRewards: " + lastStartTimeDailyRewards.ToString());
        PlayerPrefs.SetString("LastDailyRewards", lastStartTimeDailyRewards.ToString());

        // Schedules the Android notification one period ahead, matching the new due time.
        SendNotification("dailyRewards", 1 * Parser.durationMultiPlicator);
    }

}

/*
 * A singleton that persists across scene loads and holds store links and reward amounts. It hands
 * out download links not yet visited and opens a URL only after a test request to it succeeds.
 */
using UnityEngine;
using System.Collections;

public class Aplikacija : MonoBehaviour {
    public string[] arrDownloadInstall;
    public string rateUrlGooglePlay;
    public string rateUrlAppStore;
    public int videoRewardCoin;
    public int downlaodCoin;
    public int logInCoin;
    public int shareCoin;
    public int visitPageCoin;
    public int dayly1;
    public int dayly2;
    public int dayly3;
    public int dayly4;
    public int dayly5;
    private static Aplikacija instance;
    public static Aplikacija Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(Aplikacija)) as Aplikacija;
            }
            return instance;
        }
    }
    private void Awake() {
        DontDestroyOnLoad(gameObject);
        // If more than one instance exists at Awake, this one destroys itself, so a copy in a
        // reloaded scene gives way to the instance already kept.
        if (FindObjectsOfType(GetType()).Length > 1) {
            Destroy(gameObject);
        }
    }
    public string GetUrlDownloadInstall() {
        foreach (string download in arrDownloadInstall)
        {
            // Each link is its own PlayerPrefs key, set once the link is opened. With links a and
            // b where a is stored, b is returned. When every link is stored, DowloadLimit is
            // recorded and the text "null" is returned, which callers compare against.
            if (!PlayerPrefs.HasKey(download)) {
                return download;
            }
        }
        PlayerPrefs.SetInt("DowloadLimit", 1);
        return "null";
    }

    public void OpenUrlWithNetCheck(string url) {
        StartCoroutine("OpenUrl", url);
    }

    private IEnumerator OpenUrl(string url) {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null) {
            Application.OpenURL(url);
        }
        else {
            Debug.Log("WWW Error: " + www.error);
        }
    }
    public void RateApp() {
        Application.OpenURL(rateUrlGooglePlay);
    }


    /// <summary>
    /// Remove all PlayerPrefs for test
    /// </summary>
    public void PlayerPrefsDeleteAll() {
        PlayerPrefs.DeleteAll();
    }
}

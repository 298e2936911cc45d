/*
 * Runs the options screen. It keeps the sound button's label, font and icon in step with
 * SoundManager's state, swaps the language icon and language, opens the rating link, and hides the
 * iOS and in-app elements. Awake caches the label's starting font, so each later refresh asks
 * LanguageManager for a font based on that same font.
 */
using UnityEngine;
using UnityEngine.UI;

public class AplicationOption : MonoBehaviour {

    public GameObject soundButton;
    public GameObject languageButton;
    public GameObject androidSet;
    public GameObject iosSet;
    public GameObject androidInApp;
    public GameObject iosInApp;
    public GameObject backButton;
    private GameObject logInButtonHolder;
    public Sprite sprtSoundOn;
    public Sprite sprtSoundOff;
    public string urlGooglePlay = "http://www.google.com";
    public string urlAppStore = "http://www.itunes.com";
    private Font soundFont;

    void Awake() {
        // Read in Awake, so the font is cached before SetStartSound in Start uses it.
        soundFont = soundButton.transform.FindChild("Text").GetComponent<Text>().font;
    }
	void Start () {
        iosSet.SetActive(false);
        logInButtonHolder = androidSet.transform.FindChild("FacebookLoginButton").gameObject;
        SetStartSound();
        SetUnlockAllButton();
	}

    public void SetLanguage(GameObject button) {
        Debug.Log("Jezik za namestanje: " + button.name);
        // The pressed button's name is passed as the language key, and its sprite becomes the
        // language button's icon.
        languageButton.transform.FindChild("Image").GetComponent<Image>().sprite = button.GetComponent<Image>().sprite;
        LanguageManager.Instance.setChangeLanguageSceneMenu(button.name);
    }

    public void SetStartSound() {
        if (SoundManager.soundOn) {
            SetSoundOn();
        }
        else {
            SetSoundOff();
        }
    }

    public void SetSound() {
        // Flips the current SoundManager state, whereas SetStartSound reapplies the state
        // unchanged.
        if (SoundManager.soundOn) {
            SetSoundOff();
        }
        else {
            SetSoundOn();
        }
    }
    private void SetSoundOn() {
        SoundManager.SoundOn();
        soundButton.transform.FindChild("Text").GetComponent<Text>().text = LanguageManager.soundOn;
        soundButton.transform.FindChild("Text").GetComponent<Text>().font = LanguageManager.Instance.GetFont(soundFont);
        soundButton.transform.FindChild("Image").GetComponent<Image>().sprite = sprtSoundOn;
    }

    private void SetSoundOff() {
        SoundManager.SoundOff();
        soundButton.transform.FindChild("Text").GetComponent<Text>().text = LanguageManager.soundOff;
        soundButton.transform.FindChild("Text").GetComponent<Text>().font = LanguageManager.Instance.GetFont(soundFont);
        soundButton.transform.FindChild("Image").GetComponent<Image>().sprite = sprtSoundOff;
    }

    public void RateApp() {
        // Reads the URL from the Aplikacija singleton, not from this object's own URL fields.
        Application.OpenURL(Aplikacija.Instance.rateUrlGooglePlay);
    }

    public void RemoveLogIn() {
        logInButtonHolder.SetActive(false);
    }

    public void SetLanguage() {
    }

    public void SetUnlockAllButton() {
        iosInApp.SetActive(false);
    }

  
}

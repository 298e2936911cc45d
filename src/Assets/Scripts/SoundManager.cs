/*
 * Keeps one persistent sound player alive across scenes and lets any code play short effects
 * through static calls, each gated by an on/off setting stored in PlayerPrefs. Awake removes
 * duplicate instances, caches the five child objects that carry the AudioSources and loads or
 * creates the setting. The static Play methods read those cached fields, so an instance must have
 * run Awake before any of them is called.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	private static GameObject click;
	private static GameObject shutter;
	private static GameObject addMoney;
	private static GameObject buy;
	private static GameObject popout;

    public static bool soundOn;
    void Awake()
    {
        // When a newly loaded scene brings a second instance, that instance destroys itself at
        // once, so the statics keep pointing at the first instance's children.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            DestroyImmediate(gameObject);
            return;
        }
        click = transform.FindChild("SoundClick").gameObject;
        shutter = transform.FindChild("SoundShutter").gameObject;
        buy = transform.FindChild("SoundBuy").gameObject;
        popout = transform.FindChild("SoundPopout").gameObject;
		addMoney = transform.FindChild("SoundAddMoney").gameObject;
        if (PlayerPrefs.HasKey("SoundOn"))
        {
            // Any stored value other than 0 counts as on.
            soundOn = PlayerPrefs.GetInt("SoundOn") == 0 ? false : true;
        }
        else
        {
            // With no stored key, sound defaults to on and that choice is saved right away.
            SoundOn();
        }
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
        click = transform.FindChild("SoundClick").gameObject;
		shutter = transform.FindChild("SoundShutter").gameObject;
		buy = transform.FindChild("SoundBuy").gameObject;
		popout = transform.FindChild("SoundPopout").gameObject;
		addMoney = transform.FindChild("SoundAddMoney").gameObject;
    }

    /// <summary>
    /// Flips the setting, and both branches also write it to PlayerPrefs and save.
    /// </summary>
    public static void SoundSwitch()
    {
        if (soundOn)
        {
            SoundOff();
        }
        else
        {
            SoundOn();
        }
    }

    public static void SoundOff()
    {
        soundOn = false;
        PlayerPrefs.SetInt("SoundOn", 0);
        PlayerPrefs.Save();
    }

    public static void SoundOn()
    {
        soundOn = true;
        PlayerPrefs.SetInt("SoundOn", 1);
        PlayerPrefs.Save();
    }

    public static void PlayClick()
    {
        if (click.audio != null && soundOn)
            click.audio.Play();
    }

    public static void PlayShutter()
    {
        if (shutter.audio != null && soundOn)
            shutter.audio.Play();
    }

    public static void PlayBuy()
    {
        if (buy.audio != null && soundOn)
            buy.audio.Play();
    }

    public static void PlayPopout()
    {
        if (popout.audio != null && soundOn)
            popout.audio.Play();
    }

	public static void PlayAddMoney()
	{
		if (addMoney.audio != null && soundOn)
			addMoney.audio.Play();
	}

	/// <summary>
	/// Thumbnails reuse the click sound.
	/// </summary>
	public static void PlayThumbnail()
	{
		PlayClick ();
	}
}

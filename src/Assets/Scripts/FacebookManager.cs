/*
 * Connects the game to the Facebook SDK. It initializes the SDK once per run as a persistent
 * singleton, logs the user in and out, keeps the login button in step with the session, and pays
 * coin rewards for first login, page visits and feed shares. It also opens the photo, feed, page
 * and payment dialogs. Share, feed and page actions first set mode flags and fall back to FB.Login
 * when no session exists. LoginCallback then reads those flags to resume the requested action.
 * One-time rewards are remembered in PlayerPrefs keys, and pause/resume events tell whether
 * opening the page actually left the game.
 */
using Facebook;
using Facebook.MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour
{
	public PopUpInfo popUpInfo;
	private bool isInit = false;
	public static bool Ulogovan;
	private static bool otisaoDaLajkuje = false;
	public static string IDstranice = string.Empty;
	private static bool lajkovao = false;
	private static int nagrada = 0;
	public static string lokacijaProvere = "Shop";
	private static bool isLogin = false;

	public Language_Options langOptions;

	public GameObject btnLoginInApp;
	public GameObject btnLikeFacebook;
	public GameObject loadingGear;

	public string textToShare = string.Empty;

	/// <summary>
	/// Switches the one login button between its two persistent onClick listeners. Listener 0 runs
	/// only while logged out and listener 1 only while logged in, so the listener order set on the
	/// button must match this. It then refreshes the localized texts and hides the login-reward and
	/// page-visit buttons once their PlayerPrefs keys exist.
	/// </summary>
	public void SetLoginButtonText()
	{
		if (FB.IsLoggedIn)
		{
			LanguageManager.logInStatus = LanguageManager.logOut;
			langOptions.btnLog.onClick.SetPersistentListenerState(0, UnityEventCallState.Off);
			langOptions.btnLog.onClick.SetPersistentListenerState(1, UnityEventCallState.RuntimeOnly);
		}
		else
		{
			LanguageManager.logInStatus = LanguageManager.logIn;
			langOptions.btnLog.onClick.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
			langOptions.btnLog.onClick.SetPersistentListenerState(1, UnityEventCallState.Off);
		}
		langOptions.OnLanguageChange();

		if (PlayerPrefs.HasKey("LogInPrice")) btnLoginInApp.SetActive(false);
		if (PlayerPrefs.HasKey("LikeStranica")) btnLikeFacebook.SetActive(false);
	}

	private void StartLoadingAnimation()
	{
		loadingGear.SetActive(true);
		loadingGear.animation.PlayFromStart("Loading0-360");
	}

	private void StopLoadingAnimation()
	{
		loadingGear.animation.Stop("Loading0-360");
		loadingGear.SetActive(false);
	}

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);

		// A second copy found at wake-up is destroyed, so only one manager persists across scene
		// loads.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(this.gameObject);
		}
		// FB.Init completes asynchronously. OnInitComplete sets isInit and replays a login that
		// AutoLogin queued before then.
		FB.Init(OnInitComplete, OnHideUnity);
		// Ulogovan is a snapshot taken right after the init call, and this class sets it only
		// here.
		if (FB.IsLoggedIn)
		{
			Ulogovan = true;
			Debug.Log("Ulogovan: " + Ulogovan);
		}
		else
		{
			Ulogovan = false;
			Debug.Log("Ulogovan: " + Ulogovan);
		}

		// Hides the loading gear so it stays invisible until a photo upload starts it.
		StopLoadingAnimation();
	}

	void Start()
	{
		SetLoginButtonText();
	}

	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit = true;
		if (callLogin) UserLogin();
	}
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	public void FacebookLogin()
	{
		// Asks only for the email permission. The result always goes to LoginCallback, which
		// decides whether to resume a pending action.
		FB.Login("email", LoginCallback);
	}

	private bool callLogin = false;

	/// <summary>
	/// Login can't start before FB.Init finishes, so an early request is stored in callLogin and
	/// OnInitComplete runs it.
	/// </summary>
	public void AutoLogin()
	{
		if (isInit)
			UserLogin();
		else
			callLogin = true;
	}

	public void SetLogedIn()
	{
		// logInCoin is paid once ever. The LogInPrice key records the payout, so later logins only
		// refresh the button and show the alert.
		if (!PlayerPrefs.HasKey("LogInPrice"))
		{
			MyPlayer.AddMoney(Aplikacija.Instance.logInCoin);

			PlayerPrefs.SetInt("LogInPrice", 1);
			PlayerPrefs.Save();
		}
		SetLoginButtonText();
		Debug.Log("Login successfull");
		popUpInfo.ShowAlert(LanguageManager.loginSuccesufull);
	}

	private bool leftApp = false;
	private void ShowLoginPopUp()
	{
		Debug.Log("ShowLoginPopUp()");
		// Retries every second while leftApp is set by a pause, so the alert appears only after
		// the player is back in the game.
		if (!leftApp)
			popUpInfo.ShowAlert(LanguageManager.loginSuccesufull);
		else
			Invoke("ShowLoginPopUp", 1f);
	}

	public void UserLogin()
	{
		// isLogin marks a plain login, so LoginCallback will not resume a share, feed or page
		// action afterwards.
		isLogin = true;

		FacebookLogin();
	}

	public void UserLogOut()
	{
		// Logout is polled rather than awaited. OnLogoutComplete checks the session after 1 s and
		// retries up to 10 more times, once a second.
		FB.Logout();
		count = 0;
		Invoke("OnLogoutComplete", 1f);
	}

	private int count = 0;

	public void OnLogoutComplete()
	{
		// If the session outlives all retries, the button is left unchanged.
		if (FB.IsLoggedIn)
		{
			if (count < 10)
			{
				count++;
				Invoke("OnLogoutComplete", 1f);
			}
		}
		else
		{
			SetLoginButtonText();
		}
	}

	/// <summary>
	/// An error is shown in a popup, and no session after the dialog is treated as a cancel and
	/// only logged. On success, the first-login reward is granted. Unless this was a plain
	/// UserLogin, the flagged action is then resumed: OpenPage first, then ShareTextPost, otherwise
	/// SharePost.
	/// </summary>
	public void LoginCallback(FBResult result)
	{
		Debug.Log("LoginCallback");

		if (result.Error != null)
		{
			Debug.Log("Login error: " + result.Error.ToString());
			popUpInfo.ShowAlert(result.Error.ToString());
		}
		else if (!FB.IsLoggedIn)
		{
			Debug.Log("Login canceled by user");
		}
		else
		{
			SetLogedIn();
			if (!isLogin)
			{
				if (isOpenPage)
					OpenPage();
				else if (isShareTextPost)
					ShareTextPost();
				else
				{
					Debug.Log("__________SharePost()__________LoginCallback");
					SharePost();
				}
			}
		}
	}

	/// <summary>
	/// Posts the texture behind the share image on the object named Foot02 to me/photos as a PNG,
	/// with textToShare as the caption. The loading gear spins until PhotoCallback stops it.
	/// </summary>
	private void UploadPhotoOnFacebook()
	{
		Texture2D screenshot = GameObject.Find("Foot02").GetComponent<SakaBase>().uiImgShare.sprite.texture;
		var bytes = screenshot.EncodeToPNG();
		if (screenshot == null)
			Debug.Log("Textura je prazna");
		else
			Debug.Log("Textura je :" + bytes.Length);
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("photo", bytes, "screenshoot.png");
		wwwForm.AddField("message", textToShare);
		FB.API("me/photos", HttpMethod.POST, PhotoCallback, wwwForm);
		Debug.Log("UploadPhotoOnFacebook " + textToShare);
		StartLoadingAnimation();
	}

	private void PhotoCallback(FBResult result)
	{
		if (result.Error == null)
		{
			popUpInfo.ShowAlert(LanguageManager.postImage);
		}
		else
		{
			Debug.Log("result.Error: " + result.Error.ToString());
			popUpInfo.ShowAlert(result.Error.ToString());
		}
		// Runs on both success and error, so the gear never stays visible after a reply.
		StopLoadingAnimation();
		Debug.Log("PhotoCallback : " + result.Text);
	}

	public void SharePost(string text)
	{
		// The caption is stored in the field because the upload may happen later, after a login or
		// permission round trip.
		textToShare = text;
		Debug.Log("__________SharePost()__________SharePost");
		SharePost();
	}

	public void SharePost()
	{
		Debug.Log("__________SharePost()");
		// Clearing every mode flag makes a login started from here resume SharePost itself.
		isShareTextPost = false;
		isOpenPage = false;
		isLogin = false;
		if (FB.IsLoggedIn)
		{
			FB.API("/me/permissions", HttpMethod.GET, delegate(FBResult response)
			{
				Debug.Log("SharePost() : " + response.Text.ToString());
				// The reply is expected to be JSON whose "data" list holds one dictionary per
				// permission, each with "permission" and "status" keys.
				Dictionary<string, object> dict = (Json.Deserialize(response.Text) as Dictionary<string, object>);
				bool asking = true;
				foreach (Dictionary<string, object> data in (List<object>)dict["data"])
				{
					if (data["permission"].ToString() == "publish_actions")
					{
						if (data["status"].ToString() == "granted")
						{
							// Upload happens only when publish_actions is listed as granted.
							UploadPhotoOnFacebook();
							return;
						}
						else
						{
							if (!isAlreadyCallGetPermisson)
							{
								isAlreadyCallGetPermisson = true;
								asking = false;
								// The permission request returns to LoginCallback, which calls
								// SharePost again with the flags cleared, so permissions are
								// checked afresh.
								FB.Login("publish_actions", LoginCallback);
							}
							else
							{
								asking = false;
								isAlreadyCallGetPermisson = false;
							}
						}
						break;
					}
				}
				// Reached only when no granted entry was found. It asks for publish_actions when
				// the permission never appeared in the list and no request is flagged. Every other
				// path clears the flag here.
				if (asking && !isAlreadyCallGetPermisson)
				{
					isAlreadyCallGetPermisson = true;
					FB.Login("publish_actions", LoginCallback);
				}
				else
				{
					isAlreadyCallGetPermisson = false;
				}
			}
			);
		}
		else
		{
			FacebookLogin();
		}
	}

	private bool isShareTextPost = false;

	/// <summary>
	/// isShareTextPost stays set while logging in, so LoginCallback calls this again once a session
	/// exists.
	/// </summary>
	public void ShareTextPost()
	{
		isShareTextPost = true;
		isOpenPage = false;
		isLogin = false;
		if (FB.IsLoggedIn)
		{
			// The shared link is the rating URL held by the Aplikacija object in the scene.
			string linkApp = GameObject.Find("Aplikacija").GetComponent<Aplikacija>().rateUrlGooglePlay;
			FB.Feed(toId: string.Empty, link: linkApp,
				linkName: "Toe Nail 3D",
				linkCaption: "Toe Nail Salon Game for Fashion Girls: Foot Nail Makeover and Pedicure Designs ",
				linkDescription: "Check out my new toe nail designs! How do you like them?",
				picture: "https://images.example/share-icon.png",
				mediaSource: string.Empty,
				actionName: string.Empty,
				actionLink: string.Empty,
				reference: string.Empty,
				properties: null,
				callback: FeedCallback);
		}
		else
		{
			FacebookLogin();
		}
	}

	private void FeedCallback(FBResult result)
	{
		if (result.Error == null)
		{
			// A cancelled dialog is reported in the result text rather than as an error, so
			// shareCoin is paid only when "cancelled" is absent.
			if (!result.Text.Contains("cancelled"))
			{
				MyPlayer.AddMoney(Aplikacija.Instance.shareCoin);
			}
		}
		else
		{
			Debug.Log("result.Error: " + result.Error.ToString());
			popUpInfo.ShowAlert(result.Error.ToString());
		}
		Debug.Log("FeedCallback : " + result.Text);
	}

	/// <summary>
	/// Static, so the pending page action survives even if this instance is replaced.
	/// </summary>
	private static bool isOpenPage = false;
	private bool isAlreadyCallGetPermisson = false;

	public void OpenPage()
	{
		isOpenPage = true;
		isShareTextPost = false;
		isLogin = false;
		if (FB.IsLoggedIn)
		{
			// Arms the page-visit reward that OnApplicationPause pays when the game resumes.
			otisaoDaLajkuje = true;

			// These keys receive the values of nagrada and IDstranice from before the two
			// assignments below.
			PlayerPrefs.SetInt("otisaoDaLajkuje", nagrada);
			PlayerPrefs.SetString("IDstranice", IDstranice);
			PlayerPrefs.Save();

			IDstranice = "YOUR_PAGE_ID";
			nagrada = 120;

			StartCoroutine(otvaranjeStranice("https://www.facebook.com/pages/Sample-Page/YOUR_PAGE_ID"));
		}
		else
		{
			FacebookLogin();
		}
	}

	IEnumerator otvaranjeStranice(string url)
	{
		// Tries the Facebook app deep link first, then waits one second of real time. If the game
		// was not paused in that window, leftApp is still false and the web page is opened
		// instead.
		leftApp = false;
		Application.OpenURL("fb://page/" + IDstranice);
		Debug.Log("poceo da otvara");

		timeToShowNextElement = DateTime.Now.AddSeconds(1f);
		while (DateTime.Now < timeToShowNextElement)
			yield return null;

		if (leftApp)
		{
			leftApp = false;
			Debug.Log("ima facebook aplikaciju trebalo bi");
		}
		else
		{
			Application.OpenURL(url);
			Debug.Log("nema facebook aplikaciju izgleda, otvara url");
		}
	}

	private DateTime timeToShowNextElement;

	void OnApplicationPause(bool pauseStatus)
	{
		// A pause sets leftApp, which otvaranjeStranice and ShowLoginPopUp read. On resume after
		// OpenPage, visitPageCoin is paid once ever, because the LikeStranica key blocks repeats.
		if (!pauseStatus)
		{
			if (otisaoDaLajkuje)
			{
				// otisaoDaLajkuje is not reset, so later resumes reach this check again and only
				// log.
				if (!PlayerPrefs.HasKey("LikeStranica"))
				{
					Debug.Log("STVARNO LAJKOVAO, TREBA DA SE ISPOSHTUJE!");

					if (PlayerPrefs.HasKey("otisaoDaLajkuje"))
					{
						PlayerPrefs.DeleteKey("otisaoDaLajkuje");
						PlayerPrefs.DeleteKey("IDstranice");
					}

					PlayerPrefs.SetInt("LikeStranica", 1);
					PlayerPrefs.Save();

					MyPlayer.AddMoney(Aplikacija.Instance.visitPageCoin);
					
					SetLoginButtonText();
				}
				else
				{
					Debug.Log("Vec lajkovao, ne moze 100 puta");
				}
			}
			leftApp = false;
		}
		else
		{
			leftApp = true;
			if (otisaoDaLajkuje)
			{
				Debug.Log("Trenutno lajkuje...");
			}
		}
	}

	public void BuyInApp(string what)
	{
		// Does nothing without a session. The what argument picks the product page through indexK:
		// "medium" and "large" have their own pages and any other value uses the default. The
		// request id is a random six-digit number, and buyWhat records the choice.
		if (FB.IsLoggedIn)
		{
			int koinica = 140000;
			string indexK = "14000";
			buyWhat = what;

			if (what == "medium")
			{
				koinica = 2500;
				indexK = "2000";
			}
			else
				if (what == "large")
			{
				koinica = 6000;
				indexK = "6000";
			}

			Debug.Log("Usao u product dialog " + koinica);
			Debug.Log("URL: https://payments.example/coins" + indexK + ".html");
			FB.Canvas.Pay("https://payments.example/coins" + indexK + ".html",
						 "purchaseitem",
						 quantity: 1,
						 quantityMin: 1,
						 quantityMax: 1,
						 requestId: UnityEngine.Random.Range(151111, 999999).ToString(),
						 callback: ProductDialogResult
						 );
		}
	}

	private string buyWhat = string.Empty;

	private void ProductDialogResult(FBResult result)
	{
		Debug.Log("izaso u product dialog: " + result.Error + "$$" + result.Text);
		// An empty Error means the dialog answered, and the status inside its JSON text decides
		// what follows.
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("ERROR PRODUCT DIALOG: " + result.Error);
		}
		else
		{
			Dictionary<string, object> dict = (Json.Deserialize(result.Text) as Dictionary<string, object>);

			if (dict.ContainsKey("status"))
			{
				Debug.Log(dict["status"] + "###def");
				if (dict["status"].ToString().Contains("completed"))
				{
					Debug.Log(dict["status"] + "###comp");
					Debug.Log("kupovina");
				}

				if (dict["status"].ToString().Contains("initiated"))
				{
					Debug.Log(dict["status"] + "###ini");
					// Started by name, which is what lets StopCoroutine(string) cancel an earlier
					// run so that only one check is pending.
					StopCoroutine("CheckNewInApps");
					i = 50;
					StartCoroutine("CheckNewInApps");
				}
			}
		}
	}

	private int i = 1;

	/// <summary>
	/// Waits five seconds, then lowers i by one, never below zero.
	/// </summary>
	IEnumerator CheckNewInApps()
	{
		yield return new WaitForSeconds(5f);
		if (i > 0)
		{
			i--;
		}
	}

	public void Parse_NewInApps(bool isNewInApps, int coins)
	{
		// Cancels the pending check. When isNewInApps is false, another five-second check is
		// scheduled, and otherwise nothing more happens here.
		StopCoroutine("CheckNewInApps");

		if (isNewInApps)
		{
		}
		else
		{
			StartCoroutine("CheckNewInApps");
		}
	}
}

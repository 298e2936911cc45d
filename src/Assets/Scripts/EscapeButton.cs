/*
 * Maps the Escape key to the back action of the current screen or popup, which is tracked as a
 * state string. StateToEscape is set from outside. Update invokes the matching back button's
 * onClick or calls a handler directly. SetBackStateEscape recomputes the state from the active
 * screen after the in-app, daily awards, template popup or options overlay closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeButton : MonoBehaviour
{
    private string stateToEscape;
    public string StateToEscape
    {
        get
        {
            return stateToEscape;
        }
        set
        {
            stateToEscape = value;
        }
    }
    public Button btnInAppClose;
    public Button btnBackToMainMenu;
    public Button btnBackToChoseColor;
    public Button btnBackToEditDesign;
    public Button btnLoadExit;
    public Button btnPopUpTemplateNo;
    public Button btnOptionsExit;
    public Button btnSharePicture;

    public MenuManager menuManger;
    public GameObject mainMenu;
    public GameObject background;
    public GameObject load;
    public GameObject buildMode1;
    public GameObject buildMode2;
    public GameObject buildMode4;
    public CopyComandHolder copyCommandHolder;

    // Use this for initialization
    void Start()
    {
        // Starts in the exit state, where Escape requests the "Exit" ad.
        stateToEscape = "exit";
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Radimo escape za " + stateToEscape);
            // A state with no matching case, including null, makes Escape do nothing.
            switch (stateToEscape)
            {
                case "exit":
                    ZenvirixCMS.Instance.ShowAd("Exit");
                    break;
                case "inApp":
                    // Invoking onClick runs the button's own listeners, so Escape behaves exactly
                    // like pressing that button.
                    btnInAppClose.onClick.Invoke();
                    break;
                case "chooseColor":
                    btnBackToMainMenu.onClick.Invoke();
                    break;
                case "editDesign":
                    btnBackToChoseColor.onClick.Invoke();
                    break;
                case "saveShare":
                    btnBackToEditDesign.onClick.Invoke();
                    break;
                case "loadMenu":
                    btnLoadExit.onClick.Invoke();
                    break;
                case "popUpTemplate":
                    btnPopUpTemplateNo.onClick.Invoke();
                    break;
                case "options":
                    btnOptionsExit.onClick.Invoke();
                    break;
                case "copy":
                    copyCommandHolder.HideHolderComandCopy();
                    break;
                case "share":
                    btnSharePicture.onClick.Invoke();
                    break;
                case "dailyAwards":
                    // Handled by calling GetDailyRewards on the DailyRewards component of the menu
                    // manager's object.
                    menuManger.GetComponent<DailyRewards>().GetDailyRewards();
                    break;
            }
        }
    }

    public void SetBackStateEscape()
    {
        // Screens are checked in a fixed order and the first active one wins; if none is active,
        // the state is left unchanged. For example, closing options while buildMode2 is active
        // sets editDesign.
        switch (stateToEscape)
        {
            case "inApp":
            case "dailyAwards":
                if (mainMenu.activeSelf)
                {
                    stateToEscape = "exit";
                }
                else if (buildMode1.activeSelf)
                {
                    stateToEscape = "chooseColor";
                }
                else if (buildMode2.activeSelf)
                {
                    stateToEscape = "editDesign";
                }
                else if (buildMode4.activeSelf)
                {
                    stateToEscape = "saveShare";
                }
                else if (load.activeSelf)
                {
                    stateToEscape = "loadMenu";
                }
                break;
            // Only buildMode2 and load are checked for the template popup, and only mainMenu and
            // buildMode2 for options.
            case "popUpTemplate":
                if (buildMode2.activeSelf)
                {
                    stateToEscape = "editDesign";
                }
                else if (load.activeSelf)
                {
                    stateToEscape = "loadMenu";
                }
                break;
            case "options":
                if (mainMenu.activeSelf)
                {
                    stateToEscape = "exit";
                }
                else if (buildMode2.activeSelf)
                {
                    stateToEscape = "editDesign";
                }
                break;
        }
    }
}

using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
public class ApplicationScript : MonoBehaviour {
    /*
     * All buttons
     * */
    #region Button
    public GameObject modulBrush;
    public GameObject modulColorLak;
    public GameObject modulPatern;
    public GameObject modulRhinostone;
    public GameObject modulSticker;
    public GameObject imgGlitter;
    public Animator[] arrAnimatorCategory;
    #endregion Button
    public GameObject undoButton;
    public GameObject resetButton;
    public FarbanjeManager farbanjeManager;
    public ScrollManager scrollManager;
    public StikerManager stikerManager;
    public GameObject downloadInstall;
    public string[] arrDownloadInstall;
    /*
     * End All buttons
     * */

    private Font resetFont;
    private bool isCategoryPresed;
        
    void Awake() {
        resetFont = resetButton.transform.FindChild("Text").GetComponent<Text>().font;
        string result;
        // Later starts read the saved design from the data folder. The first start uses the
        // bundled StartSave resource and creates the Save folders.
        if (PlayerPrefs.HasKey("isFirstStart")) {
            string path = Path.Combine(Parser.GetDataPath(), "Save/XML/SavedItems.xml");
            using (StreamReader reader = new StreamReader(path))
            {
                result = reader.ReadToEnd();
            }
        }
        else
        {
            TextAsset bindData = Resources.Load("XML/StartSave") as TextAsset ;
            result = bindData.ToString();
            string path = Path.Combine(Parser.GetDataPath(), "Save");
            // CreateDirectory does nothing if the folder exists. The XML folder must exist before
            // SaveXMLsavedDesign writes into it.
            Directory.CreateDirectory(path);
            path = Path.Combine(Parser.GetDataPath(), "Save/XML");
            Directory.CreateDirectory(path);
            path = Path.Combine(Parser.GetDataPath(), "Save/Textures");
            Directory.CreateDirectory(path);
        }
        Debug.Log("result: " + result);
        
        Parser.ReadXMLsavedDesign(result);
        
        // The first-start flag is written only after the design has been parsed. The starting
        // design is then saved to disk, so the next start takes the file branch.
        if (!PlayerPrefs.HasKey("isFirstStart")) {
            PlayerPrefs.SetInt("isFirstStart", 1);
            PlayerPrefs.SetInt("SaveIndex", 2);
            Parser.SaveXMLsavedDesign();
        }
        
        // Player and shop data are loaded after the design.
        MyPlayer.SetPlayer();
        Parser.readXMLShopItems();

    }
    // Use this for initialization
    void Start () {
        // "DowloadLimit" must keep this exact spelling because GetUrlDownloadInstall writes it.
        // Once set, the button stays hidden.
        if (PlayerPrefs.HasKey("DowloadLimit"))
        {
            downloadInstall.SetActive(false);
        }
	}
    /// <summary>
    /// Function which show Undo Button and set new picture to show
    /// </summary>
    public void ShowUndoButton() {

        undoButton.SetActive(true);
    }

    /// <summary>
    /// Function wich hide Undo Button
    /// </summary>
    public void HideUndoButton() {
        undoButton.SetActive(false);
    }
    /// <summary>
    /// Function wich change sprite on last finger and function for reset one finger
    /// </summary>
    public void ResetButtonLastFinger() {
        resetButton.transform.FindChild("Text").GetComponent<Text>().text = LanguageManager.reset ;
        resetButton.transform.FindChild("Text").GetComponent<Text>().font = LanguageManager.Instance.GetFont(resetFont);
        // Persistent listener 1 resets one finger and listener 2 resets all fingers, and exactly
        // one is enabled at a time. Reordering the listeners on the button breaks this.
        resetButton.GetComponent<Button>().onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        resetButton.GetComponent<Button>().onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.Off);
    }
    /// <summary>
    /// Function wich change sprite on all finger and function for reset all fingers
    /// </summary>
    public void ResetButtonAllFinger() {

        resetButton.transform.FindChild("Text").GetComponent<Text>().text = LanguageManager.resetAll ;
        resetButton.transform.FindChild("Text").GetComponent<Text>().font = LanguageManager.Instance.GetFont(resetFont);
        resetButton.GetComponent<Button>().onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
        resetButton.GetComponent<Button>().onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }

    /// <summary>
    /// Function wich decide wich sprite and function is visible depends whitch finger is selected
    /// </summary>
    public void SetResetButton() {
        // Target 0 is the overview, where all fingers are reset.
        if (GameObject.Find("SceneCamera").GetComponent<AnimationSaka>().Target == 0)
        {
            ResetButtonAllFinger();
        }
        else
        {
            ResetButtonLastFinger();
        }
    }
    /// <summary>
    /// Rewind all animation from all categories
    /// </summary>
    public void RemoveChoosenCategory() {
        // Does nothing unless a category was pressed since the last call. Only the first open
        // category animator is rewound.
        if (isCategoryPresed) {
            isCategoryPresed = false;
            foreach (Animator anim in arrAnimatorCategory) {
                if (anim.GetBool("IsOpen")) {
                    gameObject.GetComponent<MenuManager>().PlayOpenAnimation(anim);
                    return;
                }
            }
        }
    }


    /// <summary>
    /// Set all buttons to default value when we entuer in edit scene
    /// </summary>
    public void ResetEditCommand() {
        SetDefaultLakColor();
        SetDefaultPatern();
        SetDefaultBrush();
        SetDefaultSticker();
        SetDefaultCirkon();
        // Brush is the category marked as selected after the defaults are applied.
        SetChosenCategoryFlag(modulBrush);
    }
    /// <summary>
    /// Set frame when we presed some category
    /// </summary>
    /// <param name="modulButton">Category button</param>
    public void SetChosenCategoryFlag(GameObject modulButton) {
        isCategoryPresed = true;
        // The overload below only checks whether the colour is white. White freezes the frame at
        // its start; any other colour plays it.
        Color colorSelectedFlag = new Color(122f/ 255f, 149f/ 255f, 181f/ 255f, 1);
        SetChosenCategoryFlag(modulBrush, Color.white);
        SetChosenCategoryFlag(modulColorLak, Color.white);
        SetChosenCategoryFlag(modulPatern, Color.white);
        SetChosenCategoryFlag(modulRhinostone, Color.white);
        SetChosenCategoryFlag(modulSticker, Color.white);
        SetChosenCategoryFlag(modulButton, colorSelectedFlag);
        // Only the Brush, Color and Patern modules turn on painting mode.
        if (modulButton.name == "ModulsBrush" || modulButton.name == "ModulsColor" || modulButton.name == "ModulsPatern") {
            GlobalVariables.isFarbanjeMod = true;
        }
        else {
            GlobalVariables.isFarbanjeMod = false;
        }
    }

    /// <summary>
    /// Set frame when we presed some category
    /// </summary>
    /// <param name="modulButton">Category button</param>
    /// <param name="colorFlag">Color of frame</param>
    private void SetChosenCategoryFlag(GameObject modulButton, Color colorFlag) {
        if (colorFlag == Color.white) {
            modulButton.transform.FindChild("Image").animation.SetOnStart("CategorySelected");
        }
        else {
            modulButton.transform.FindChild("Image").animation.PlayFromStart("CategorySelected");
        }
    }
    /// <summary>
    /// Payload for button color
    /// </summary>
    /// <param name="data">LakItem (color item are get from this structure)</param>
    public void SetLakColor(LakItem data) {
        modulColorLak.transform.FindChild("Color").GetComponent<Image>().color = data.mainColor;
        modulPatern.transform.FindChild("Patern").GetComponent<Image>().color = data.mainColor;
        farbanjeManager.ChangeColor(data.mainColor, data.type);
        farbanjeManager.currentLakData = data;
        // Any type other than "regular" shows the glitter image.
        if (data.type == "regular") {
            imgGlitter.SetActive(false);
        }
        else {
            imgGlitter.SetActive(true);
        }
    }
    /// <summary>
    /// Set default lak colors when enter in edit scene
    /// </summary>
    public void SetDefaultLakColor() {
        // The default is the first shop entry, so an empty category throws here.
        List<System.Object> arrColor = Parser.GetCategoryShop("LAKOVI");
        LakItem data = arrColor[0] as LakItem;
        SetLakColor(data);
    }

    /// <summary>
    /// Payload for patern buton
    /// </summary>
    /// <param name="data">PaternItem (data for current paterna)</param>
    public void SetPatern(PaternItem data) {
        // The key is built from the offsets, e.g. X 2 and Y 3 give "PatrenThumb_2_3". Dictionary
        // keys must use this same spelling.
        modulPatern.transform.FindChild("Patern").GetComponent<Image>().sprite = ScrollManager.dicSpritePaterenThumb["PatrenThumb_" + data.texOffsetX + "_" + data.texOffsetY];
        farbanjeManager.currentPaternData = data;
    }

    /// <summary>
    /// Set default patern when enter in edit scene
    /// </summary>
    public void SetDefaultPatern() {
        List<System.Object> arrPatern = Parser.GetCategoryShop("PATERNS");
        PaternItem data = arrPatern[0] as PaternItem;
        SetPatern(data);
    }

    /// <summary>
    /// Payload for brush buton
    /// </summary>
    /// <param name="data">CetkicaItem (Data for current brush)</param>
    public void SetBrush(CetkicaItem data) {
        modulBrush.transform.FindChild("Brush").GetComponent<Image>().sprite = scrollManager.lisSpriteBrushThumb[data.index];
        // Only indices 0 to 6 pick a brush. Any other index changes the thumbnail only, or throws
        // if no thumbnail exists for it.
        switch (data.index)
        {
            //Large brush
            case 0:
                farbanjeManager.GetLargeBrush();
                break;
            //Medium Brush
            case 1:
                farbanjeManager.GetMediumBrush();
                break;
            //Small Brush
            case 2:
                farbanjeManager.GetSmallBrush();
                break;
            //Spray Brush
            case 3:
                farbanjeManager.GetSprejCetkicu();
                break;
            //Point Brush Full
            case 4:
                farbanjeManager.GetPointBrushFull();
                break;
            //Point Brush Half
            case 5:
                farbanjeManager.GetPointBrushHalf();
                break;
            //Point Brush Quater
            case 6:
                farbanjeManager.GetPointBrushQuater();
                break;  
        }
    }

    /// <summary>
    /// Set default brush when enter in edit scene
    /// </summary>
    public void SetDefaultBrush() {
        List<System.Object> arrBrush = Parser.GetCategoryShop("BRUSH");
        CetkicaItem data = arrBrush[0] as CetkicaItem;
        SetBrush(data);
    }
    /// <summary>
    /// Payload for sticker button
    /// </summary>
    /// <param name="data">StickerItem (data for current sticker)</param>
    public void SetSticker(StikerItem data) {
        // Thumbnails sit on an 8-wide grid counted from the top row, so Y is flipped. X 3, Y 7
        // gives 3, and X 0, Y 0 gives 56.
        modulSticker.transform.FindChild("Sticker").GetComponent<Image>().sprite = ScrollManager.dicSpriteStickerThumb["StikerThumb_" + ((7 - data.texOffsetY) * 8 + data.texOffsetX)];
        stikerManager.currentStikerData = data;
    }

    /// <summary>
    /// Set default sticker when enter in edit scene
    /// </summary>
    public void SetDefaultSticker() {
        List<System.Object> arrSticker = Parser.GetCategoryShop("STICKERS");
        StikerItem data = arrSticker[0] as StikerItem;
        SetSticker(data);
    }

    /// <summary>
    /// Set cirkon button datas
    /// </summary>
    /// <param name="data">CirkonItem(data for current cirkon)</param>
    public void SetCirkon(CirkonItem data) {
        modulRhinostone.transform.FindChild("Rhinostone").GetComponent<Image>().sprite = ScrollManager.dicSpriteRhineStoneThumb[data.mesh];
        modulRhinostone.transform.FindChild("Rhinostone").GetComponent<Image>().color = data.baseColor;
        stikerManager.currentCirkonData = data;
    }

    /// <summary>
    /// Set default cirkon button setting when enter in edit scene
    /// </summary>
    public void SetDefaultCirkon() {
        List<System.Object> arrCirkon = Parser.GetCategoryShop("CIRKONI");
        CirkonItem data = arrCirkon[0] as CirkonItem;
        SetCirkon(data);
    }

    public void PlayVideoV4VC() {
        ZenvirixCMS.Instance.IsActionLoaded("Reward");
    }

    public void DownloadInstall()
    {
        // Storing the URL as a key makes the next call return the next URL. Save writes the keys
        // at once.
        string url = GetUrlDownloadInstall();
        if (url != "null")
        {
            Application.OpenURL(url);
            Debug.Log("Otvara url " + url);
            PlayerPrefs.SetInt(url, 1);
            PlayerPrefs.SetInt("DownLoadInstall", 1);
            PlayerPrefs.Save();
        }
        else
        {
            downloadInstall.SetActive(false);
        }
    }

    /// <summary>
    /// Same rule as in Aplikacija, but it also saves PlayerPrefs immediately.
    /// </summary>
    public string GetUrlDownloadInstall()
    {
        foreach (string download in arrDownloadInstall)
        {
            if (!PlayerPrefs.HasKey(download))
            {
                return download;
            }
        }
        PlayerPrefs.SetInt("DowloadLimit", 1);
        PlayerPrefs.Save();
        return "null";
    }
   
}

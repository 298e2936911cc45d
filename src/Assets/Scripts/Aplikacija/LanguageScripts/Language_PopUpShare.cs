/*
 * Localizes the share pop-up. Its message, share button and close button are registered with
 * listTextStructura, and on each language change SetFont runs before their strings are copied from
 * LanguageManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_PopUpShare : LanguageBase {
    public Text shareText;
    public Text btnShare;
    public Text btnClose;

    #region implemented abstract members of LanguageBase

    protected override void SetList() {
        Inicijalizacija();
        listTextStructura.Add(new TextSturuktua(shareText));
        listTextStructura.Add(new TextSturuktua(btnShare));
        listTextStructura.Add(new TextSturuktua(btnClose));
    }

    public override void OnLanguageChange() {
        SetFont();
        shareText.text = LanguageManager.shareText;
        btnShare.text = LanguageManager.btnShare;
        btnClose.text = LanguageManager.btnClose;
    }

    #endregion
}

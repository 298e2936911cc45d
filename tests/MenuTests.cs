/*
 * Drives the host through menu scripts and checks four kinds of output: the printed state blocks,
 * the prefixed log lines ([Ads], [Facebook], [OpenURL], [Audio], [Android]), the error output and
 * the files written to the data folder. Lines and Count filter output lines by prefix. Seen turns
 * each state block into one space-joined string of the chosen keys, so a whole sequence of menu
 * changes is compared as a single array. Several tests call Run twice on one Host to check what a
 * new start keeps through PlayerPrefs.txt and what it resets.
 */
using Xunit;

namespace ToeNail.Tests;

// Issue 8: menus and Escape, sound, language, rate, Facebook, sharing, download and video offers, pop-ups, FPS.
public class MenuTests
{
    /// <summary>
    /// Tests append the app's own suffix to this store address.
    /// </summary>
    const string Store = "https://play.google.com/store/apps/details?id=com.example.";

    // The printed lines that start with a prefix, in order.
    static List<string> Lines(Host host, string prefix) =>
        host.Output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(prefix)).ToList();

    /// <summary>
    /// Counts lines that begin with the given text, so passing "[Ads]" counts every ad line.
    /// </summary>
    static int Count(Host host, string line) => Lines(host, line).Count;

    /// <summary>
    /// Each state block must contain every key asked for, otherwise the dictionary lookup throws.
    /// </summary>
    static IEnumerable<string> Seen(Host host, params string[] keys) => host.States.Select(s => string.Join(" ", keys.Select(k => s[k])));

    [Fact]
    public void MenusOpenInTurnSkinsSetTheFootAndAClosedMenuIsInactiveUntilShown()
    {
        var host = new Host().Run(
            "button BtnNewDesign", "frames 35", "state",
            "button BtnOptions",                      // MainMenu closed 0.5 s ago: gone
            "button BtnSkin3", "state", "button BtnSkin0", "state", "button BtnSkin1", "state", "button BtnSkin2", "state",
            "button BtnNext1", "state",
            "button BtnNext2", "state",
            "button BtnMainMenu", "state",
            "button BtnNewDesign", "state",
            "button BtnBack1", "button BtnLoad", "state",
            "button BtnLoadExit", "button BtnOptions", "state");

        // The failed press is the run's only error, and the script carries on: all eleven state
        // commands still print a block.
        Assert.Equal("host: button BtnOptions: no active object BtnOptions", host.Errors.Trim());
        string b1 = "BuildMode1 chooseColor ";
        // The skins go 0, 3, 0, 1, 2, and the later build menus keep skin 2. A new design started
        // from MainMenu reports skin 0 again, as do Load and Options.
        Assert.Equal(new[] { b1 + 0, b1 + 3, b1 + 0, b1 + 1, b1 + 2, "BuildMode2 editDesign 2", "BuildMode4 saveShare 2", "MainMenu exit 2",
            b1 + 0, "Load loadMenu 0", "Options options 0" }, Seen(host, "menu", "escape", "skin"));
        // Skip(4).Take(2) picks the blocks printed after BtnSkin2 and after BtnNext1: a white
        // glitter brush, then a red regular one.
        Assert.Equal(new[] { "parametric 40 255,255,255,255 glitter", "parametric 40 255,0,0,255 regular" },
            Seen(host, "brush", "size", "color", "lak").Skip(4).Take(2));
    }

    [Fact]
    public void EscapeAsksForTheExitAdInMainMenuAndGoesBackFromBuildMenus()
    {
        var host = new Host().Run("key Escape", "state",
            "button BtnNewDesign", "button BtnNext1", "button BtnNext2", "state",
            "key Escape", "state", "key Escape", "state", "key Escape", "state");

        Assert.Equal("", host.Errors);
        // Only the first Escape, pressed in MainMenu, asks for an ad. The last Escape, from
        // BuildMode1, returns to MainMenu without one.
        Assert.Equal(1, Count(host, "[Ads] ShowAd Exit"));
        var seen = Seen(host, "menu", "escape");
        // From BuildMode4 each Escape goes back one menu, and the escape key always names the menu
        // it is in.
        Assert.Equal(new[] { "MainMenu exit", "BuildMode4 saveShare", "BuildMode2 editDesign", "BuildMode1 chooseColor", "MainMenu exit" }, seen);
    }

    [Fact]
    public void EscapeClosesDailyAwardsPopUpsOptionsInAppShareAndTheStateFollows()
    {
        var host = new Host();
        // Both the last start and the last claim are dated two days back, so the first run opens
        // with DailyAwards.
        string old = DateTime.Now.AddDays(-2).ToString();
        host.SetPref("LastStartTime", "string", old);
        host.SetPref("LastDailyRewards", "string", old);
        host.Run("state",
            "key Escape", "state",                          // claims day 1
            "button BtnLoad", "button Delete", "state", "key Escape", "state", "key Escape", "state",
            "button BtnOptions", "state", "key Escape", "state",
            "button BtnNewDesign", "frames 35", "button BtnInApp", "state", "key Escape", "state",
            "button BtnNext1", "button BtnReset", "state", "key Escape", "state",
            "button BtnNext2", "button BtnShareFacebook", "state", "key Escape", "state");

        Assert.Equal("", host.Errors);
        var seen = Seen(host, "menu", "escape");
        // Each Escape closes the topmost thing: the pop-up before the menu under it, and then that
        // menu back to MainMenu.
        Assert.Equal(new[] {
            "DailyAwards dailyAwards", "MainMenu exit",
            "Load popUpTemplate", "Load loadMenu", "MainMenu exit",
            "Options options", "MainMenu exit",
            "InApp inApp", "BuildMode1 chooseColor",
            "BuildMode2 popUpTemplate", "BuildMode2 editDesign",
            "BuildMode4 share", "BuildMode4 saveShare" }, seen);
        // Claiming day 1 through Escape raises the money from 1000 to 1030.
        Assert.Equal(("1000", "1030"), (host.State(0)["money"], host.State(1)["money"]));
        // None of these Escapes is pressed in MainMenu, so no ad is asked for.
        Assert.Equal(0, Count(host, "[Ads]"));
    }

    [Fact]
    public void SoundButtonSwitchesTextIconAndClicksAndIsKeptAcrossStarts()
    {
        var host = new Host().Run("button BtnOptions", "text BtnSound/Text", "image BtnSound/Image",
            "button BtnSound", "text BtnSound/Text", "image BtnSound/Image", "button BtnOptionsBack", "button BtnNewDesign", "state");

        Assert.Equal("", host.Errors);
        // Before the press the text and icon say on, and after it they say off.
        Assert.Equal(new[] { "text BtnSound/Text=SOUND ON font=RegularFont", "text BtnSound/Text=SOUND OFF font=RegularFont" }, Lines(host, "text "));
        Assert.Equal(new[] { "image BtnSound/Image=SoundOn size=4x4", "image BtnSound/Image=SoundOff size=4x4" }, Lines(host, "image "));
        // The state block comes after the menus are left, so the off setting holds outside
        // Options.
        Assert.Equal("off", host.State()["sound"]);
        Assert.Equal(new[] { "[Audio] SoundClick" }, Lines(host, "[Audio]"));     // only the press made while on

        // This second Run is a new start that reads the saved setting, so sound is off before any
        // press.
        host.Run("state", "text BtnSound/Text", "image BtnSound/Image", "button BtnOptions", "button BtnSound", "text BtnSound/Text");

        Assert.Equal("", host.Errors);
        Assert.Equal("off", host.State()["sound"]);
        Assert.Equal(new[] { "text BtnSound/Text=SOUND OFF font=RegularFont", "text BtnSound/Text=SOUND ON font=RegularFont" }, Lines(host, "text "));
        // The icon is read only once here, before the press.
        Assert.Equal(new[] { "image BtnSound/Image=SoundOff size=4x4" }, Lines(host, "image "));
        Assert.Equal(new[] { "[Audio] SoundClick" }, Lines(host, "[Audio]"));     // the press that turned it on
        // The press that turns sound back on is saved as SoundOn 1.
        Assert.Contains("SoundOn\tint\t1", File.ReadAllLines(host.PathOf("PlayerPrefs.txt")));
    }

    [Fact]
    public void SerbianReachesMenusPopUpsAndScrollItemsInFallbackFontUntilEnglish()
    {
        // The texts come from menus, pop-ups and the Load scroll items; the Load items are read
        // after 5 frames.
        var host = new Host().Run("button BtnOptions", "button _srb", "state",
            "text newDesign", "text chooseColor", "text BtnSound/Text", "text log", "text back", "text dailyAwards",
            "text shareText", "text watchVideo", "text PopUpInfo/textNaslov",
            "button BtnOptionsBack", "button BtnLoad", "frames 5", "text Load/Text", "text Delete/Text", "button BtnLoadExit",
            "button BtnNewDesign", "button BtnNext1", "button BtnReset", "text PopUpYesNo/textNaslov", "text textBtnYes", "text textBtnNo");

        Assert.Equal("", host.Errors);
        Assert.Equal("_srb", host.State()["language"]);
        // Every expected line gets " font=FallBackFont" appended, so every Serbian text is also
        // checked for its font.
        Assert.Equal(new[] {
            "text newDesign=NOVI DIZAJN", "text chooseColor=IZABERI BOJU", "text BtnSound/Text=ZVUK UKLJUCEN", "text log=PRIJAVI SE",
            "text back=NAZAD", "text dailyAwards=DNEVNE NAGRADE", "text shareText=Tekst za deljenje", "text watchVideo=POGLEDAJ VIDEO",
            "text PopUpInfo/textNaslov=", "text Load/Text=UCITAJ", "text Delete/Text=OBRISI",
            "text PopUpYesNo/textNaslov=Resetuj ceo dizajn", "text textBtnYes=Da", "text textBtnNo=Ne" }.Select(t => t + " font=FallBackFont"),
            Lines(host, "text "));

        // A new start keeps Serbian until _eng is pressed.
        host.Run("state", "text newDesign", "button BtnOptions", "button _eng", "state", "text newDesign", "text BtnSound/Text", "text PopUpYesNo/textNaslov");

        Assert.Equal("", host.Errors);
        Assert.Equal(("_srb", "_eng"), (host.State(0)["language"], host.State(1)["language"]));
        // After English is chosen the font is back to RegularFont, even for the empty pop-up
        // title.
        Assert.Equal(new[] { "text newDesign=NOVI DIZAJN font=FallBackFont", "text newDesign=NEW DESIGN font=RegularFont",
            "text BtnSound/Text=SOUND ON font=RegularFont", "text PopUpYesNo/textNaslov= font=RegularFont" }, Lines(host, "text "));
        Assert.Contains("choosenLanguage\tstring\t_eng", File.ReadAllLines(host.PathOf("PlayerPrefs.txt")));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        var host = new Host().Run("button BtnOptions", "button BtnRate");

        Assert.Equal("", host.Errors);
        // Only one URL is opened, and it ends with the rate page's suffix.
        Assert.Equal(new[] { "[OpenURL] " + Store + "toenail3d" }, Lines(host, "[OpenURL]"));
    }

    [Fact]
    public void FacebookLoginCoinsOnceShareAndVisitCoinsAndBillingPaysNothing()
    {
        var host = new Host().Run(
            "button BtnOptions", "text log", "button FacebookLoginButton", "state", "text log",
            "button FacebookLoginButton", "frames 70", "text log", "button FacebookLoginButton", "state",
            "button BtnUnlockAll", "button BtnRemoveAds", "send FacebookManager BuyInApp small", "state",
            "button BtnOptionsBack", "button BtnInApp", "button BtnShareInApp", "state",
            "button BtnVisitPage", "frames 75", "state", "pause", "resume", "state",
            "button BtnVisitPage");                  // hidden once visited

        // The second visit press is the run's only error.
        Assert.Equal("host: button BtnVisitPage: no active object BtnVisitPage", host.Errors.Trim());
        Assert.Equal("Login successfull", host.State(0)["popup"]);
        // The label flips between LOG IN and LOG OUT on each press; the 70 frames let the logout
        // finish before the label is read.
        Assert.Equal(new[] { "text log=LOG IN font=RegularFont", "text log=LOG OUT font=RegularFont", "text log=LOG IN font=RegularFont" },
            Lines(host, "text "));
        Assert.Equal(2, Count(host, "[Facebook] Login email"));
        // Worked money: 1000 plus 100 for the first login gives 1100. Logging in again, UnlockAll,
        // RemoveAds and the small purchase add nothing. Sharing adds 50 (1150). The visit pays 120
        // only after pause and resume (1270).
        Assert.Equal(new[] { "1100", "1100", "1100", "1150", "1150", "1270" }, Seen(host, "money"));
        // Each pay line is cut to the text after its last slash and before its first dot, and the
        // three purchases come out in order.
        Assert.Equal(new[] { "coins6000", "coins2000", "coins14000" },
            Lines(host, "[Facebook] Pay").Select(l => l.Split('/').Last().Split('.')[0]));
        Assert.Equal(1, Count(host, "[Facebook] Feed"));
        Assert.Equal(new[] { "[OpenURL] fb://page/YOUR_PAGE_ID", "[OpenURL] https://www.facebook.com/pages/Sample-Page/YOUR_PAGE_ID" },
            Lines(host, "[OpenURL]"));
    }

    [Fact]
    public void LoggedOutShareAndVisitPageLogInFirstAndVisitStartsNoPhotoShare()
    {
        var host = new Host().Run("button BtnInApp", "button BtnShareInApp", "frames 2", "state");

        Assert.Equal("", host.Errors);
        // Skip(1) leaves out the first [Facebook] line of the run. A logged-out share logs in
        // before it posts the feed.
        Assert.Equal(new[] { "[Facebook] Login email", "[Facebook] Feed" }, Lines(host, "[Facebook] ").Skip(1));
        // 1000 plus 100 for the login and 50 for the share.
        Assert.Equal("1150", host.State()["money"]);

        // A new start is logged out again; the login coins were given already. Buying while logged out pays nothing.
        host.Run("button BtnOptions", "button BtnUnlockAll", "button BtnOptionsBack",
            "button BtnInApp", "button BtnVisitPage", "frames 75", "pause", "resume", "state");

        Assert.Equal("", host.Errors);
        Assert.Equal(new[] { "[Facebook] Login email" }, Lines(host, "[Facebook] ").Skip(1));     // no photo share
        Assert.Equal("[OpenURL] fb://page/YOUR_PAGE_ID", Lines(host, "[OpenURL]")[0]);
        // Only the visit's 120 is added to 1150; neither the login nor UnlockAll pays.
        Assert.Equal("1270", host.State()["money"]);
    }

    [Fact]
    public void ShareTakesScreenshotSetsNetworkTextAndPostsOrHandsToDevice()
    {
        var host = new Host().Run("button BtnNewDesign", "button BtnNext1", "button BtnNext2",
            "button BtnShareFacebook", "frames 5", "text InputShare", "image ImageShare", "button BtnSharePost", "frames 5", "state",
            "button FacebookLoadingGear",                          // answered, so the gear is off again
            "button BtnShareInstagram", "frames 5", "text InputShare", "button BtnSharePost",
            "button BtnShareTwitter", "frames 5", "text InputShare", "button BtnSharePost");

        // The loading gear is inactive after the post is answered, so pressing it is the only
        // error.
        Assert.Equal("host: button FacebookLoadingGear: no active object FacebookLoadingGear", host.Errors.Trim());
        byte[] png = File.ReadAllBytes(host.PathOf("ShareScreenShoot.png"));
        // PNG width and height sit big-endian in bytes 16 to 23 of the IHDR chunk. Only the low
        // two bytes of each are read, which is enough for 800 by 600.
        Assert.Equal((800, 600), (png[18] << 8 | png[19], png[22] << 8 | png[23]));
        // The 800x600 screenshot is shown in the share image at 600x600.
        Assert.Equal("size=600x600", Lines(host, "image ImageShare=").Single().Split(' ').Last());
        string ask = "Check out my new toe nail designs! How do you like them?";
        // The Facebook text is left blank, the Instagram one ends with the @exampleapp handle, and
        // the Twitter one has the plain text.
        Assert.Equal(new[] { "text InputShare=  font=-", "text InputShare=" + ask + " @exampleapp font=-", "text InputShare=" + ask + " font=-" },
            Lines(host, "text "));
        // Substring(11) drops "[Facebook] ", which is 11 characters. Posting logs in with email,
        // checks permissions, logs in again for publishing, checks again and then posts the photo.
        Assert.Equal(new[] { "Login email", "API /me/permissions GET", "Login publish_actions", "API /me/permissions GET", "API me/photos POST" },
            Lines(host, "[Facebook] ").Skip(1).Select(l => l.Substring(11)));
        // After the post the share panel is closed and the Image Posted! alert shows.
        Assert.Equal(("Image Posted!", "saveShare"), (host.State()["popup"], host.State()["escape"]));
        string picture = host.PathOf("ShareScreenShoot.png");
        // Instagram and Twitter send nothing to Facebook; they hand the saved picture and their
        // text to the device.
        Assert.Equal(new[] { "[Android] ShareToInstagram(" + picture + ", " + ask + " @exampleapp)", "[Android] ShareToTwitter(" + picture + ", " + ask + ")" },
            Lines(host, "[Android]"));
    }

    [Fact]
    public void DownloadOpensEachUrlOncePaysOnResumeAndHidesWhenAllOpened()
    {
        var host = new Host().Run("button BtnInApp", "pause", "resume", "state",
            "button BtnDownloadInstall", "pause", "resume", "state",
            "button BtnDownloadInstall", "pause", "resume", "state", "pause", "resume", "state",
            "button BtnDownloadInstall", "button BtnDownloadInstall");

        // Exactly one of the last two presses fails, and no third address opens. Each download
        // press opens the next address.
        Assert.Equal("host: button BtnDownloadInstall: no active object BtnDownloadInstall", host.Errors.Trim());
        Assert.Equal(new[] { "[OpenURL] " + Store + "nailsalon", "[OpenURL] " + Store + "hairsalon" }, Lines(host, "[OpenURL]"));
        // A resume with nothing opened pays nothing, and each resume after a new download pays
        // 100. A second pause and resume after the same download pays nothing more.
        Assert.Equal(new[] { "1000", "1100", "1200", "1200" }, Seen(host, "money"));

        host.Run("button BtnInApp", "button BtnDownloadInstall");

        // On a new start the button is already hidden, because both addresses were opened.
        Assert.Equal("host: button BtnDownloadInstall: no active object BtnDownloadInstall", host.Errors.Trim());
    }

    [Fact]
    public void WatchVideoAsksTheAdServiceAndGivesNoCoins()
    {
        var host = new Host().Run("button BtnInApp", "button BtnWatchVideo", "frames 30", "state");

        Assert.Equal("", host.Errors);
        // The video button only asks whether the rewarded ad is loaded.
        Assert.Equal(new[] { "[Ads] IsActionLoaded Reward" }, Lines(host, "[Ads]"));
        // After 30 frames the money is still 1000 and no pop-up shows.
        Assert.Equal(("1000", "1000", "-"), (host.State()["money"], host.State()["shown"], host.State()["popup"]));
    }

    [Fact]
    public void YesNoShowsItsActionsTextsAndInfoHidesAfterThreeSeconds()
    {
        var host = new Host().Run("button BtnLoad", "button Delete", "text PopUpYesNo/textNaslov", "text PopUpYesNo/textPitanje",
            "text textBtnYes", "text textBtnNo", "button BtnNo", "button BtnLoadExit",
            "button BtnNewDesign", "button BtnNext1", "button BtnReset", "text PopUpYesNo/textNaslov", "text PopUpYesNo/textPitanje",
            "button BtnNo", "button BtnBack2", "button BtnBack1",
            "button BtnOptions", "button FacebookLoginButton", "frames 150", "state", "frames 40", "state",
            "button BtnOptionsBack", "button BtnNewDesign", "button BtnNext1", "button BtnNext2", "button BtnShareFacebook",
            "button BtnSharePost", "frames 5", "state", "frames 150", "state", "frames 30", "state");

        Assert.Equal("", host.Errors);
        // Each text line is reduced to its value by cutting at the first '=' and removing the font
        // suffix.
        Assert.Equal(new[] { "Delete save", "Do you want to delete the save?", "Yes", "No",
            "ResetAll design", "Do you want to remove the design from the whole foot?" },
            Lines(host, "text ").Select(l => l.Substring(l.IndexOf('=') + 1).Replace(" font=RegularFont", "")));
        // The login alert is still up 150 frames after the press and gone after 190; at the 60 FPS
        // the counter shows, that is 2.5 s against about 3.2 s.
        Assert.Equal(("Login successfull", "-"), (host.State(0)["popup"], host.State(1)["popup"]));
        // Posting logs in for publishing ("Login successfull") and then shows "Image Posted!" at once: that second alert
        // stays its own three seconds.
        Assert.Equal(new[] { "Image Posted!", "Image Posted!", "-" }, Enumerable.Range(2, 3).Select(i => host.State(i)["popup"]));
    }

    /// <summary>
    /// The counter is read at once and reports the 60 FPS frame rate in full green.
    /// </summary>
    [Fact]
    public void FpsCounterReadsSixtyInGreen()
    {
        var host = new Host().Run("text FPS");

        Assert.Equal("", host.Errors);
        Assert.Equal(new[] { "text FPS=60.00 FPS font=RegularFont color=0,255,0,255" }, Lines(host, "text "));
    }
}

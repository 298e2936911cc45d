/*
 * Drives the game through a Host with text command scripts and checks what saving, loading,
 * deleting, the coin shop and the daily rewards leave behind: state blocks, printed text, the
 * player log, PlayerPrefs.txt and the files under Save. Each script is an array of commands such
 * as button, tap, frames and state, and the static arrays are shared prefixes that With or Concat
 * joins to each test's own tail. A Host kept across several Run calls keeps its files and prefs,
 * so a later run acts as a restart, and SetPref before a run seeds prefs. State(i) is read in the
 * order the script asked for it, and State() gives the last block.
 */
using System.Buffers.Binary;
using System.Globalization;
using System.Xml.Linq;
using Xunit;

namespace ToeNail.Tests;

public class SaveLoadShopTests
{
    // A new design, into the edit menu (BuildMode2).
    static readonly string[] ToEdit = { "button BtnNewDesign", "frames 40", "button BtnNext1", "frames 40" };

    // A blank new design saved (save 2).
    static readonly string[] SaveBlank = ToEdit.Concat(new[] { "button BtnNext2", "frames 40", "button BtnSave", "frames 10" }).ToArray();
    /// <summary>
    /// From the edit menu back to the main menu and into the load list, waiting 60 frames before
    /// the list's items are addressed.
    /// </summary>
    static readonly string[] ToLoadList = { "button BtnMainMenu", "frames 40", "button BtnLoad", "frames 60" };

    // Skin 2; the Index nail painted with glitter polish lak02, a sticker and a rhinestone on it; on to BuildMode4.
    static readonly string[] PaintIndex = { "button BtnNewDesign", "frames 40", "button BtnSkin2", "button BtnNext1", "frames 40",
        "tapon SceneCamera Leg_Toe_Index01_R", "frames 125", "button ModulsColor", "button ButtonEmpty(Clone)#2", "tap 400 300",
        "button ModulsSticker", "button BtnPlaceSticker", "button ModulsRhinestone", "button BtnPlaceRhinestone",
        "button BtnNext2", "frames 40" };

    const string FirstPrice = "text ButtonEmpty(Clone)/Cena/Text#1";   // the first price flag still shown

    /// <summary>
    /// Appends commands to a script; Concat builds a new array, so nested With calls reuse the
    /// shared prefixes without changing them.
    /// </summary>
    static string[] With(string[] head, params string[] tail) => head.Concat(tail).ToArray();

    /// <summary>
    /// Reads width and height from the PNG header: after the 8-byte signature and the IHDR chunk's
    /// 4-byte length and 4-byte type, width sits at byte 16 and height at byte 20, both big-endian.
    /// A file shorter than 24 bytes makes the span read throw.
    /// </summary>
    static (int, int) PngSize(string file)
    {
        byte[] b = File.ReadAllBytes(file);
        return (BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20)));
    }

    /// <summary>
    /// Returns the save list in file order; the tests expect the newest save first and the two
    /// presets 0 and 1 last.
    /// </summary>
    static List<XElement> SavedItems(Host host) => XElement.Load(host.PathOf("Save/XML/SavedItems.xml")).Elements("saveItem").ToList();

    /// <summary>
    /// Each PlayerPrefs.txt line is name, type and value joined by tabs, as expected lines such as
    /// myMoney\tint\t850 show.
    /// </summary>
    static string[] Prefs(Host host) => File.ReadAllLines(host.PathOf("PlayerPrefs.txt"));

    /// <summary>
    /// Counts non-overlapping matches: splitting gives one piece more than the number of matches,
    /// so text holding one [Audio] SoundBuy splits into 2 pieces and gives 1.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    /// <summary>
    /// Joins the values of the keys with spaces, in the order given; a key the block lacks throws
    /// KeyNotFoundException and fails the test.
    /// </summary>
    static string Of(Dictionary<string, string> s, params string[] keys) => string.Join(" ", keys.Select(k => s[k]));

    /// <summary>
    /// Flattens all five nails into 25 values, nail 1 first, each as painted, rgb, glitter,
    /// stickers and rhinestones, so a whole design compares as one string.
    /// </summary>
    static string Nails(Dictionary<string, string> s) => string.Join(" ", Enumerable.Range(1, 5).SelectMany(i =>
        new[] { "painted", "rgb", "glitter", "stickers", "rhinestones" }.Select(k => s["nail" + i + "." + k])));

    /// <summary>
    /// Lists the 12 files a save numbered n writes: two textures for each of the five nails, its
    /// design XML and its thumbnail.
    /// </summary>
    static IEnumerable<string> SaveFiles(string n) => Enumerable.Range(1, 5).SelectMany(i => new[]
        { "Save/Textures/TexCrtanje" + i + "_" + n + ".png", "Save/Textures/TexMaskaSljokice" + i + "_" + n + ".png" })
        .Append("Save/XML/SakaSave" + n + ".xml").Append("thumbScreenShoot" + n + ".png");

    [Fact]
    public void SaveWritesTheDesignTheNailsPixelsAndAThumbnailAndPutsTheSaveFirst()
    {
        // The painted design is saved as 2, then after 65 frames saved again as 3, with a state
        // taken after each save.
        var host = new Host().Run(With(PaintIndex, "send Foot02 SetShape Square", "button BtnSave", "frames 10", "state",
            "frames 65", "button BtnSave", "frames 10", "state"));

        Assert.Equal("", host.Errors);
        // Newest first: 2 goes ahead of the presets 0 and 1, then 3 goes ahead of 2.
        Assert.Equal("2,0,1", host.State(0)["saves"]);
        Assert.Equal("3,2,0,1", host.State()["saves"]);
        var saka = XElement.Load(host.PathOf("Save/XML/SakaSave2.xml"));
        Assert.Equal("2", saka.Attribute("bojaKozeIndex").Value);
        Assert.Equal("Square", saka.Attribute("noktiShape").Value);
        var nails = saka.Elements("nokatItem").ToList();
        Assert.Equal(5, nails.Count);
        // nails[1] is the Index nail, the only one painted and given items.
        var sticker = Assert.Single(nails[1].Elements("stikerItem"));
        Assert.Equal("0 7", sticker.Attribute("texOffsetX").Value + " " + sticker.Attribute("texOffsetY").Value);
        Assert.Equal("Cirkon01", Assert.Single(nails[1].Elements("cirkonItem")).Attribute("mesh").Value);
        foreach (int i in new[] { 0, 2, 3, 4 }) Assert.Empty(nails[i].Elements());
        for (int i = 1; i <= 5; i++)
        {
            // Every nail writes a 512x512 TexCrtanje and a 256x256 TexMaskaSljokice, whether it is
            // painted or not.
            Assert.Equal((512, 512), PngSize(host.PathOf("Save/Textures/TexCrtanje" + i + "_2.png")));
            Assert.Equal((256, 256), PngSize(host.PathOf("Save/Textures/TexMaskaSljokice" + i + "_2.png")));
        }
        // The painted, glittered Index nail's files differ from a blank nail's; blank nails' files are alike.
        foreach (string tex in new[] { "TexCrtanje", "TexMaskaSljokice" })
        {
            byte[] blank = File.ReadAllBytes(host.PathOf("Save/Textures/" + tex + "1_2.png"));
            Assert.NotEqual(blank, File.ReadAllBytes(host.PathOf("Save/Textures/" + tex + "2_2.png")));
            Assert.Equal(blank, File.ReadAllBytes(host.PathOf("Save/Textures/" + tex + "3_2.png")));
        }
        Assert.Equal((200, 150), PngSize(host.PathOf("thumbScreenShoot2.png")));
        Assert.Equal(new[] { "3", "2", "0", "1" }, SavedItems(host).Select(e => e.Attribute("indexName").Value));
        // After saves 2 and 3 the SaveIndex pref holds 4.
        Assert.Contains("SaveIndex\tint\t4", Prefs(host));
    }

    [Fact]
    public void LoadMenuListsTheSavesNewestFirstWithTheirDatesAndLoadsTheThumbnails()
    {
        // A blank design is saved as 2, saved again as 3 after 65 frames, then the load list is
        // opened and the date texts of its first two items are printed.
        var host = new Host().Run(With(With(SaveBlank, "frames 65", "button BtnSave", "frames 10"), With(ToLoadList, "state",
            "text ButtonEmpty(Clone)/Image/Text#1", "text ButtonEmpty(Clone)/Image/Text#2")));

        Assert.Equal("", host.Errors);
        Assert.Equal("Load", host.State()["menu"]);
        Assert.Equal("3,2,0,1", host.State()["saves"]);
        var dates = SavedItems(host).Select(e => e.Attribute("date").Value).ToList();
        // The two saves, 65 frames apart, are expected to carry different dates, so matching each
        // text to its own date also checks the list order.
        Assert.NotEqual(dates[0], dates[1]);
        Assert.Contains("text ButtonEmpty(Clone)/Image/Text#1=" + dates[0] + " font=RegularFont", host.Output);
        Assert.Contains("text ButtonEmpty(Clone)/Image/Text#2=" + dates[1] + " font=RegularFont", host.Output);
        // Each item in view asks WWW for its thumbnail: the saves' files are read; the presets have none.
        string log = File.ReadAllText(host.PathOf("Player.log"));
        // The expected bool is true only for presets 0 and 1: the log names their thumbnail paths
        // as not opened, and never those of saves 2 and 3.
        foreach (string n in new[] { "0", "1", "2", "3" })
            Assert.Equal(n == "0" || n == "1", log.Contains("Couldn't open file " + host.PathOf("thumbScreenShoot" + n + ".png")));
    }

    [Fact]
    public void LoadBringsBackASavedDesignAfterARestartAndAPresetFromTheGamesFiles()
    {
        // First run: the painted design is recorded with state, then given a square shape and
        // saved as 2, and saved keeps its 25 nail values.
        var host = new Host().Run(With(PaintIndex, "state", "send Foot02 SetShape Square", "button BtnSave", "frames 10"));
        string saved = Nails(host.State());

        // The same Host runs again as a restart: a state at start, save 2 loaded and read, saved
        // as 3, then back to the load list for Load#4 and a last state.
        host.Run("state", "button BtnLoad", "frames 60", "button Load#2", "frames 20", "state", "button BtnNext2", "frames 40",
            "button BtnSave", "frames 10", "button BtnMainMenu", "frames 40", "button BtnLoad", "frames 60", "button Load#4",
            "frames 20", "state");

        Assert.Equal("", host.Errors);
        // The restart's first state has nail 2 unpainted, so nothing shows before a load.
        Assert.Equal("0", host.State(0)["nail2.painted"]);
        Assert.Equal("BuildMode2 2", Of(host.State(1), "menu", "skin"));
        Assert.Equal(saved, Nails(host.State(1)));
        // Nail 2's five values from the first run: the rgb 255,215,0 of the polish, glitter, one
        // sticker and one rhinestone.
        Assert.Contains("4825 255,215,0 1201 1 1", saved);
        // Saved again, the loaded stickers and rhinestones are where and as large as first saved.
        IEnumerable<XElement> Saved(Host h, int n) => XElement.Load(h.PathOf("Save/XML/SakaSave" + n + ".xml")).Elements("nokatItem").ElementAt(1).Elements();
        // Collects every item's position, scale and mesh attributes in document order as
        // name="value" text, so equal strings mean the same digits and not merely close floats.
        string Place(IEnumerable<XElement> items) => string.Join(";", items.SelectMany(e => e.Attributes())
            .Where(a => a.Name.LocalName.StartsWith("localPosition") || a.Name.LocalName.StartsWith("localScale") || a.Name == "mesh"));
        Assert.Equal(Place(Saved(host, 2)), Place(Saved(host, 3)));
        // The string cast gives null instead of throwing when the attribute is missing, so a lost
        // shape fails as a mismatch.
        Assert.Equal("Square", (string)XElement.Load(host.PathOf("Save/XML/SakaSave3.xml")).Attribute("noktiShape"));
        // So too where the culture writes a decimal comma.
        var comma = new Host { Culture = "de_DE.UTF-8" }.Run(With(PaintIndex, "button BtnSave", "frames 10", "button BtnMainMenu", "frames 40",
            "button BtnLoad", "frames 60", "button Load#2", "frames 20", "button BtnNext2", "frames 40", "button BtnSave", "frames 10"));
        // A fresh Host under the de_DE culture saves, reloads save 2 and saves it as 3; the
        // attributes must match text for text.
        Assert.Equal(Place(Saved(comma, 2)), Place(Saved(comma, 3)));
        // Preset 0 (Resources/XML/SakaSave0, blank StreamingAssets textures) replaces the loaded nails.
        Assert.Equal("1", host.State(2)["skin"]);
        // Preset 0 gives nails 1 to 5 a sticker and a rhinestone, a sticker, a rhinestone,
        // nothing, and two rhinestones, all unpainted.
        Assert.Equal("0 - 0 1 1 0 - 0 1 0 0 - 0 0 1 0 - 0 0 0 0 - 0 0 2", Nails(host.State(2)));
    }

    [Fact]
    public void DeleteWithYesRemovesTheSavesFilesAndItemAndNoKeepsThem()
    {
        // Save 2 is made, the load list opened, and Delete#2 asked and answered No.
        var host = new Host().Run(With(SaveBlank.Concat(ToLoadList).ToArray(), "button Delete#2", "frames 30", "text PopUpYesNo/textPitanje",
            "button BtnNo", "frames 40", "state"));

        Assert.Equal("", host.Errors);
        Assert.Contains("text PopUpYesNo/textPitanje=Do you want to delete the save? font=RegularFont", host.Output);
        Assert.Equal("2,0,1", host.State()["saves"]);
        // No keeps both the list entry and all 12 files of save 2.
        Assert.All(SaveFiles("2"), f => Assert.True(File.Exists(host.PathOf(f)), f));

        // Second run: Delete#1 on the newest save, 2, is answered Yes, then the third item's text
        // is asked for.
        host.Run("button BtnLoad", "frames 60", "button Delete#1", "frames 30", "button BtnYes", "frames 60", "state",
            "text ButtonEmpty(Clone)/Image/Text#3");

        Assert.Equal("0,1", host.State()["saves"]);
        Assert.All(SaveFiles("2"), f => Assert.False(File.Exists(host.PathOf(f)), f));
        Assert.Equal(new[] { "0", "1" }, SavedItems(host).Select(e => e.Attribute("indexName").Value));
        // With only presets 0 and 1 left the list has two items, so the request for Text#3 is the
        // single expected error.
        Assert.Equal("host: text ButtonEmpty(Clone)/Image/Text#3: no text object named ButtonEmpty(Clone)/Image/Text#3", host.Errors.Trim());

        // Five frames after the list opens the newest save's thumbnail is being read, holding one of the two read slots.
        // Deleted then, twice, the slots are given back: the last save's thumbnail still loads.
        string[] deleteWhileReading = { "button BtnLoad", "frames 5", "button Delete#1", "button BtnYes", "frames 60" };
        // Saves 2, 3 and 4 are made 65 frames apart; each deleteWhileReading pass removes the
        // newest with Delete#1, first 4 and then 3, and the load menu is left and opened again
        // between the passes.
        var reading = new Host().Run(With(With(SaveBlank, "frames 65", "button BtnSave", "frames 65", "button BtnSave", "frames 65",
            "button BtnMainMenu", "frames 40"), With(With(deleteWhileReading, "button BtnLoadExit", "frames 40"), With(deleteWhileReading,
            "frames 60", "state", "image ThumbMask/ThumbLoad#1"))));

        Assert.Equal("", reading.Errors);
        Assert.Equal("2,0,1", reading.State()["saves"]);
        // The thumbnail left to load still shows, at 150x150.
        Assert.Contains("image ThumbMask/ThumbLoad#1= size=150x150", reading.Output);
    }

    [Fact]
    public void FirstTapOnAPricedPolishShowsItsPriceTheSecondBuysItAndItStaysBought()
    {
        // In the colour module ButtonEmpty#3 is tapped twice with a state after each tap, then 40
        // frames pass; the first price flag is printed before and after.
        var host = new Host().Run(With(ToEdit, "button ModulsColor", FirstPrice, "button ButtonEmpty(Clone)#3", "state",
            "button ButtonEmpty(Clone)#3", "state", "frames 40", "state", FirstPrice));

        Assert.Equal("", host.Errors);
        Assert.Contains(FirstPrice + "=150 font=RegularFont", host.Output);
        // First tap: no coins spent and the colour unchanged. Second tap: 150 spent and the new
        // colour applied, while shown counts down from 1000, reading 985 at once and 850 after 40
        // frames.
        Assert.Equal("1000 1000 255,0,0,255", Of(host.State(0), "money", "shown", "color"));
        Assert.Equal("850 985 0,0,255,255", Of(host.State(1), "money", "shown", "color"));
        Assert.Equal("850", host.State(2)["shown"]);
        Assert.Equal(1, Count(host.Output, "[Audio] SoundBuy"));
        Assert.Contains(FirstPrice + "=300 font=RegularFont", host.Output);   // lak03's flag is hidden
        // The purchase is stored as lak03 set to 1, together with the new balance.
        Assert.Contains("lak03\tint\t1", Prefs(host));
        Assert.Contains("myMoney\tint\t850", Prefs(host));

        // After the restart the bought polish applies on its first tap, with no charge and no
        // SoundBuy.
        host.Run(With(ToEdit, "button ModulsColor", FirstPrice, "button ButtonEmpty(Clone)#3", "state"));

        Assert.Equal("", host.Errors);
        Assert.Contains(FirstPrice + "=300 font=RegularFont", host.Output);
        Assert.Equal("850 0,0,255,255", Of(host.State(), "money", "color"));
        Assert.DoesNotContain("SoundBuy", host.Output);
    }

    [Fact]
    public void CoinsJustEnoughBuyButTooFewShowTheNoMoneyPopUpAndThenTheInAppMenu()
    {
        var host = new Host();
        // Seeded before the first run: not a first start, and exactly the 150 coins lak03 costs.
        host.SetPref("isFirstStartPlayer", "int", "1");
        host.SetPref("myMoney", "int", "150");
        // Buys lak03 with its two taps, then taps ButtonEmpty#4 twice with nothing left; states
        // follow at once, after 175 frames and after 10 more, and after the InApp menu is closed
        // one tap on #4 is read 60 and then 190 frames later.
        host.Run(With(ToEdit, "button ModulsColor", "button ButtonEmpty(Clone)#3", "button ButtonEmpty(Clone)#3", "frames 40",
            "button ButtonEmpty(Clone)#4", "button ButtonEmpty(Clone)#4", "state", "frames 175", "state", "frames 10", "state",
            "button BtnInAppClose", "frames 40", "button ButtonEmpty(Clone)#4", "frames 60", "state", "frames 130", "state"));

        Assert.Equal("", host.Errors);
        // The buy brings the balance to 0, and the alert opens over the edit menu.
        Assert.Equal("0 0 0,0,255,255 BuildMode2", Of(host.State(0), "money", "shown", "color", "menu"));
        Assert.Equal("No more money! No more money!", host.State(0)["popup"] + " " + host.State(1)["popup"]);
        // Still up at 175 frames, the alert is gone by 185 and the InApp menu is open, with the
        // popup read as "-".
        Assert.Equal("InApp - 0", Of(host.State(2), "menu", "popup", "money"));
        // The next alert shows its full time too, and again leads to the InApp menu.
        Assert.Equal("BuildMode2 No more money!", Of(host.State(3), "menu", "popup"));
        Assert.Equal("InApp -", Of(host.State(4), "menu", "popup"));
        // Only the lak03 purchase plays SoundBuy, and lak04 is never stored.
        Assert.Equal(1, Count(host.Output, "[Audio] SoundBuy"));
        Assert.DoesNotContain(Prefs(host), l => l.StartsWith("lak04"));
        Assert.Contains("myMoney\tint\t0", Prefs(host));
    }

    [Fact]
    public void TappingAnotherPricedItemMovesTheFlagAndPatternsAndRhinestonesBuyOnTheSecondTap()
    {
        // Patterns: #4 shows its flag, #3 takes the flag, #4 only shows its flag again, and the
        // next #4 buys. Rhinestones: #3 tapped twice buys.
        var host = new Host().Run(With(ToEdit, "button ModulsPatern", "button ButtonEmpty(Clone)#4", "button ButtonEmpty(Clone)#3",
            "button ButtonEmpty(Clone)#4", "state", "button ButtonEmpty(Clone)#4", "frames 40", "state",
            "button ModulsRhinestone", "button ButtonEmpty(Clone)#3", "state", "button ButtonEmpty(Clone)#3", "frames 40", "state"));

        Assert.Equal("", host.Errors);
        // 1000 before any buy, 700 after patern04 at 300, still 700 after the first rhinestone
        // tap, and 500 after cirkon03 at 200.
        Assert.Equal(new[] { 1000, 700, 700, 500 }, Enumerable.Range(0, 4).Select(i => host.Int("money", i)));
        Assert.Equal(2, Count(host.Output, "[Audio] SoundBuy"));
        Assert.Contains("patern04\tint\t1", Prefs(host));
        Assert.Contains("cirkon03\tint\t1", Prefs(host));
        // patern03 was tapped once, so it showed its flag but was never bought.
        Assert.DoesNotContain(Prefs(host), l => l.StartsWith("patern03"));
    }

    [Fact]
    public void ANewPlayerHas1000CoinsAndCoinsAreKeptAcrossStarts()
    {
        // A state before anything, then stiker03 bought with two taps and read 40 frames later.
        var host = new Host().Run(With(With(new[] { "state" }, ToEdit), "button ModulsSticker", "button ButtonEmpty(Clone)#3",
            "button ButtonEmpty(Clone)#3", "frames 40", "state"));

        Assert.Equal("", host.Errors);
        Assert.Equal("1000 1000", Of(host.State(0), "money", "shown"));
        // stiker03 costs 100, and by 40 frames shown has caught up with money.
        Assert.Equal("900 900", Of(host.State(), "money", "shown"));
        Assert.Contains("stiker03\tint\t1", Prefs(host));

        // A restart keeps the 900 coins.
        host.Run("state");

        Assert.Equal("", host.Errors);
        Assert.Equal("900 900", Of(host.State(), "money", "shown"));
    }

    /// <summary>
    /// Stores the last reward time as now minus the hours, written in invariant-culture text; the
    /// hours may be fractional.
    /// </summary>
    static void LastReward(Host host, double hoursAgo) =>
        host.SetPref("LastDailyRewards", "string", DateTime.Now.AddHours(-hoursAgo).ToString(CultureInfo.InvariantCulture));

    [Fact]
    public void ADayAfterTheLastRewardTheDailyMenuOpensAndClaimAddsTheDaysCoins()
    {
        var host = new Host();
        LastReward(host, 25);
        // At 25 hours the daily menu opens; Claim#2 is tried before Claim#1.
        host.Run("state", "button Claim#2", "state", "button Claim#1", "frames 40", "state");

        Assert.Equal("", host.Errors);
        Assert.Equal("DailyAwards dailyAwards 1000", Of(host.State(0), "menu", "escape", "money"));
        Assert.Contains("[Audio] SoundPopout", host.Output);
        // The next notification is scheduled 86400 seconds, one day, ahead.
        Assert.Contains("[Android] SendNotification(DAILY AWARDS, 86400, 1112332)", host.Output);
        Assert.Equal("DailyAwards 1000", Of(host.State(1), "menu", "money"));   // day 2's Claim is off
        // Claiming day 1 adds 30 coins, 1000 to 1030, and returns to the main menu.
        Assert.Equal("MainMenu exit 1030 1030", Of(host.State(2), "menu", "escape", "money", "shown"));
        Assert.Contains("[Audio] SoundAddMoney", host.Output);
        Assert.Contains("DailyRewadsLevel\tint\t1", Prefs(host));
        string last = Prefs(host).Single(l => l.StartsWith("LastDailyRewards\t")).Split('\t')[2];
        // The claim rewrote LastDailyRewards to the present; the five-minute window allows for the
        // test's run time.
        Assert.True(DateTime.Now - DateTime.Parse(last, CultureInfo.InvariantCulture) < TimeSpan.FromMinutes(5), last);
    }

    [Fact]
    public void TheRewardLevelGoesUpWithinTwoDaysStartsAgainAfterDayFiveOrAMissedDayAndWaitsForADay()
    {
        var host = new Host();
        // Taps every Claim button so that whichever day is open gets claimed, with a state before
        // and after.
        string[] claimAll = { "state", "button Claim#1", "button Claim#2", "button Claim#3", "button Claim#4", "button Claim#5",
            "frames 40", "state" };
        // (hours since the last reward, level before, level after, coins won)
        foreach (var (hours, before, after, coins) in new[] { (47.0, 1, 2, 60), (25.0, 5, 1, 30), (49.0, 3, 1, 30) })
        {
            // 47 hours keeps the streak and level 1 becomes 2, paying 60; 25 hours after level 5
            // starts again at 1, paying 30; 49 hours is a missed day and also restarts at 1,
            // paying 30.
            LastReward(host, hours);
            host.SetPref("DailyRewadsLevel", "int", before.ToString());
            host.Run(claimAll);

            Assert.Equal("", host.Errors);
            Assert.Equal("DailyAwards", host.State(0)["menu"]);
            // The same Host keeps its coins between rounds, so the gain is the last state's money
            // minus the first state's.
            Assert.Equal(coins, host.Int("money") - host.Int("money", 0));
            Assert.Contains("DailyRewadsLevel\tint\t" + after, Prefs(host));
        }

        // At 23 hours no reward is due: the main menu opens, no notification is sent, and the
        // level stays at the 1 left by the last round.
        LastReward(host, 23);
        host.Run("state");

        Assert.Equal("", host.Errors);
        Assert.Equal("MainMenu", host.State()["menu"]);
        Assert.DoesNotContain("SendNotification", host.Output);
        Assert.Contains("DailyRewadsLevel\tint\t1", Prefs(host));
    }
}

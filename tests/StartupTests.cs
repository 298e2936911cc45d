/*
 * Checks a fresh Host's first start for the main menu, 1000 coins, the two preset saves, English
 * text and sound on; a second start, after myMoney is changed in the prefs, must read 1234 and
 * keep the saves.
 */
using System.Xml.Linq;
using Xunit;

namespace ToeNail.Tests;

public class StartupTests
{
    [Fact]
    public void FirstStartMakesTheSavesAndCoinsAndASecondStartReadsThemBack()
    {
        var host = new Host().Run("state", "text newDesign", "text BtnSound/Text");

        Assert.Equal("", host.Errors);
        var state = host.State();
        Assert.Equal("MainMenu", state["menu"]);
        Assert.Equal("exit", state["escape"]);
        Assert.Equal("1000", state["money"]);
        Assert.Equal("1000", state["shown"]);
        Assert.Equal("0,1", state["saves"]);
        Assert.Equal("_eng", state["language"]);
        Assert.Equal("on", state["sound"]);
        for (int i = 1; i <= 5; i++) Assert.Equal("0", state["nail" + i + ".painted"]);
        Assert.Contains("text newDesign=NEW DESIGN font=RegularFont", host.Output);
        Assert.Contains("text BtnSound/Text=SOUND ON", host.Output);
        Assert.True(Directory.Exists(host.PathOf("Save/Textures")));
        var saved = XElement.Load(host.PathOf("Save/XML/SavedItems.xml")).Elements("saveItem").Select(e => e.Attribute("indexName").Value);
        Assert.Equal(new[] { "0", "1" }, saved);

        // Overwriting the pref before the restart shows that the coins are read from prefs rather
        // than granted again.
        host.SetPref("myMoney", "int", "1234");
        host.Run("state");

        Assert.Equal("1234", host.State()["money"]);
        Assert.Equal("0,1", host.State()["saves"]);
        Assert.Equal("", host.Errors);
    }
}

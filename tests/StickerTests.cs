/*
 * Plays scripts that place, select, drag, turn, zoom, copy and remove stickers and rhinestones on
 * one toe, copy a design to another toe, and set the nail shape. Play starts a fresh Host with a
 * shared prefix, and each Save sends SaveDesignFunc to write the next SakaSave file. Saved, F, At
 * and Turned read those files with invariant-culture parsing, comparing positions within 0.0001
 * and scales within 0.00001, while Cells reads nail 2's sticker cells from a state block.
 */
using System.Globalization;
using System.Xml.Linq;
using Xunit;

namespace ToeNail.Tests;

// Stickers and rhinestones on a chosen toe (Index: its nail is centred at 400,300; a new sticker lands at 400,326,
// 41 px wide; the commands sit around the chosen one: rotation -120,+120, zoom +120,+120, remove +120,-120,
// copy -120,-120), copying a design from toe to toe, and the nail shape. Positions, scales and turns are read from
// the design the game saves (Save/XML/SakaSave<N>.xml, N from 2); cells, meshes, colours and shapes from `state`.
public class StickerTests
{
    /// <summary>
    /// New design, edit menu and the Index toe chosen; 125 frames pass after the toe tap before any
    /// module button is used.
    /// </summary>
    static readonly string[] Edit = { "button BtnNewDesign", "button BtnNext1", "tapon SceneCamera Leg_Toe_Index01_R", "frames 125" };
    static readonly string[] StickerMode = Edit.Append("button ModulsSticker").ToArray();
    /// <summary>
    /// Each Save writes the next design file, so the first in a script is read as 2 and the second
    /// as 3.
    /// </summary>
    const string Save = "send Foot02 SaveDesignFunc";
    /// <summary>
    /// The three cells differ only in their third value: 0, 0.125 and 0.25.
    /// </summary>
    const string Cell0 = "0.125,0.125,0,0.875", Cell1 = "0.125,0.125,0.125,0.875", Cell2 = "0.125,0.125,0.25,0.875";

    /// <summary>
    /// Every call starts a new Host, so each test begins from a first start.
    /// </summary>
    static Host Play(string[] start, params string[] commands) => new Host().Run(start.Concat(commands).ToArray());

    // The saved items ("stikerItem" or "cirkonItem") of a nail (1-5) in the design saved as number `save`.
    static List<XElement> Saved(Host host, int save, int nail, string item = "stikerItem") =>
        XElement.Load(host.PathOf("Save/XML/SakaSave" + save + ".xml")).Elements("nokatItem").ElementAt(nail - 1).Elements(item).ToList();

    /// <summary>
    /// Invariant culture reads the "." these files are expected to hold; a missing attribute
    /// throws.
    /// </summary>
    static float F(XElement e, string name) => float.Parse(e.Attribute(name).Value, CultureInfo.InvariantCulture);

    /// <summary>
    /// Every sticker and rhinestone in these tests is checked at the default z of -0.007.
    /// </summary>
    static void At(XElement e, double x, double y, double z = -0.007)
    {
        Assert.Equal(x, F(e, "localPositionX"), 0.0001);
        Assert.Equal(y, F(e, "localPositionY"), 0.0001);
        Assert.Equal(z, F(e, "localPositionZ"), 0.0001);
    }

    /// <summary>
    /// Checks one scale on X, Y and Z within 0.00001 and a turn about Z only, with X and Y rotation
    /// staying 0.
    /// </summary>
    static void Turned(XElement e, double scale, double turn)
    {
        foreach (string axis in new[] { "X", "Y", "Z" }) Assert.Equal(scale, F(e, "localScale" + axis), 0.00001);
        Assert.Equal(0, F(e, "localRotationX"), 0.001);
        Assert.Equal(0, F(e, "localRotationY"), 0.001);
        Assert.Equal(turn, F(e, "localRotationZ"), 0.001);
    }

    // The atlas cells of nail 2's stickers in the state block `index`, in order.
    static string[] Cells(Host host, int index) =>
        Enumerable.Range(1, 9).Select(k => host.State(index).GetValueOrDefault("nail2.sticker" + k)).TakeWhile(c => c != null).ToArray();

    [Fact]
    public void PlaceStickerPutsThePickedCellOnTheNailAndTheNextBesideIt()
    {
        // Cell1 is placed, then Cell0 beside it; 561,206 is the second one's remove command, 400 +
        // 41 + 120 across and 326 - 120 up.
        var host = Play(StickerMode, "button ButtonEmpty(Clone)#2", "button BtnPlaceSticker", "state", "items",
            "button ButtonEmpty(Clone)#1", "button BtnPlaceSticker", "state", "items", Save, "frames 5",
            "tap 561 206", "frames 10", "state", "items");     // the new one's remove command

        Assert.Equal("1", host.State(0)["nail2.stickers"]);
        Assert.Equal(new[] { Cell1 }, Cells(host, 0));
        Assert.Equal("2", host.State(1)["nail2.stickers"]);
        Assert.Equal(new[] { Cell1, Cell0 }, Cells(host, 1));
        var saved = Saved(host, 2, 2);
        // The first sits at 0.04975 on y, and the second 0.0796 to its right.
        At(saved[0], 0, 0.04975);
        At(saved[1], 0.0796, 0.04975);
        // The remove left only the first.
        Assert.Equal(new[] { Cell1 }, Cells(host, 2));
        Assert.Equal("0", host.State()["nail1.stickers"]);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void ATapSelectsAStickerAndATapOnTheBareNailSendsTheCommandsAway()
    {
        // The first placement uses the default cell and the second Cell1 beside it; 400,326
        // selects the first, and 520,206 (400 + 120, 326 - 120) removes it.
        var host = Play(StickerMode, "button BtnPlaceSticker", "button ButtonEmpty(Clone)#2", "button BtnPlaceSticker",
            "tap 400 326", "frames 10", "tap 520 206", "frames 10", "state", "items",     // select the first, remove it
            "tap 380 270", "frames 10", "tap 561 206", "frames 10", "state", "items");    // bare nail, then where the second's remove was

        // Cell1 survives the tap at 561,206 because the tap on the bare nail at 380,270 had
        // already sent the commands away.
        Assert.Equal(new[] { Cell1 }, Cells(host, 0));
        Assert.Equal(new[] { Cell1 }, Cells(host, 1));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void ADragFromTheSelectedStickerMovesItAlongTheNail()
    {
        // Drags from the sticker's 400,326 to 380,290 over 4 frames, then taps where its remove
        // command went with it.
        var host = Play(StickerMode, "button BtnPlaceSticker", "drag 400 326 380 290 4", "frames 10", Save, "frames 5",
            "tap 500 196", "frames 10", "state", "items");     // the commands came along: its remove command

        var saved = Saved(host, 2, 2).Single();
        // The drag moves it from 0,0.04975 to -0.0383,0.03085 and leaves the default scale 0.08
        // and the turn unchanged.
        At(saved, -0.0383, 0.03085);
        Turned(saved, 0.08, 0);
        Assert.Equal("0", host.State()["nail2.stickers"]);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void RotationTurnsAStickerAboutItsAxisAndZoomKeepsItWithinBounds()
    {
        // 280,446 and 520,446 are the rotation and zoom commands, 120 left and right of 400 and
        // 120 below 326; dragging zoom 100 px left enlarges, and 200 px right shrinks.
        var host = Play(StickerMode, "button BtnPlaceSticker",
            "drag 280 446 320 446 4", "frames 10", "drag 520 446 420 446 10", "frames 10", Save, "frames 5",     // turn, enlarge to the top
            "drag 520 446 720 446 20", "frames 10", "drag 400 326 380 290 4", "frames 10", Save, "frames 5");    // shrink to the bottom, move

        var turned = Saved(host, 2, 2).Single();
        At(turned, 0, 0.04975);
        // Sticker scale is held between 0.040008 and 0.112927, starting from the default 0.08.
        Turned(turned, 0.112927, 280.4505);
        var moved = Saved(host, 3, 2).Single();
        At(moved, -0.0383, 0.03085);
        Turned(moved, 0.040008, 280.4505);     // LastRotation keeps the turn through the move
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void CopyRemoveNextAndPreviousWorkOnTheSelectedSticker()
    {
        // Turned, zoomed down by a 40 px drag and copied, then one removed; Cell1 and Cell2 are
        // placed after, with ButtonEmpty#3 tapped twice because a priced item's first tap only
        // shows its price, as the shop tests show.
        var host = Play(StickerMode, "button BtnPlaceSticker", "drag 280 446 320 446 4", "frames 10", "drag 520 446 560 446 4",
            "frames 10", "tapon UiCamera StikerCopy", "frames 10", "state", "items", Save, "frames 5",
            "tapon UiCamera StikerRemove", "frames 10",
            "button ButtonEmpty(Clone)#2", "button BtnPlaceSticker",
            "button ButtonEmpty(Clone)#3", "button ButtonEmpty(Clone)#3", "button BtnPlaceSticker", "frames 10", "state", "items",
            "tapon UiCamera StikerNext", "frames 10", "tapon UiCamera StikerNext", "frames 10",
            "tapon UiCamera StikerRemove", "frames 10", "state", "items",
            "tapon UiCamera StikerPrev", "frames 10", "tapon UiCamera StikerRemove", "frames 10", "state", "items",
            "tapon UiCamera StikerNext", "frames 10", "tapon UiCamera StikerRemove", "frames 10", "state", "items");

        Assert.Equal(new[] { Cell0, Cell0 }, Cells(host, 0));
        var saved = Saved(host, 2, 2);
        // The copy keeps scale and turn, and its offset of 0.06403 is smaller than the 0.0796
        // beside a default-size sticker.
        Turned(saved[0], 0.05486, 280.4505);
        Turned(saved[1], 0.05486, 280.4505);
        At(saved[0], 0, 0.04975);
        At(saved[1], 0.06403, 0.04975);
        Assert.Equal(new[] { Cell0, Cell1, Cell2 }, Cells(host, 1));
        Assert.Equal(new[] { Cell0, Cell2 }, Cells(host, 2));     // next, next: round to the first, then the second
        Assert.Equal(new[] { Cell0 }, Cells(host, 3));            // removing it chose the one before; previous: round to the last
        Assert.Equal("0", host.State(4)["nail2.stickers"]);      // next with one stays on it
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void RhinestonesArePlacedZoomedAndCopiedWithTheirMeshColourAndBounds()
    {
        // Cirkon02 from ButtonEmpty#2 is placed twice; 400,300 selects the first, and its zoom
        // command at 520,420 is dragged 150 px left to enlarge, then 270 px right to shrink before
        // copying.
        var host = Play(Edit, "button ModulsRhinestone", "button ButtonEmpty(Clone)#2", "button BtnPlaceRhinestone",
            "button BtnPlaceRhinestone", "state", "items", "tap 400 300", "frames 10",
            "drag 520 420 370 420 15", "frames 10", Save, "frames 5",      // enlarge the first to the top
            "drag 520 420 790 420 27", "frames 10", "tapon UiCamera StikerCopy", "frames 10", "state", "items", Save, "frames 5");

        const string Pink = "Cirkon02,255,105,180,255";
        Assert.Equal("2", host.State(0)["nail2.rhinestones"]);
        Assert.Equal(Pink, host.State(0)["nail2.rhinestone1"]);
        Assert.Equal(Pink, host.State(0)["nail2.rhinestone2"]);
        Assert.Equal("0", host.State(0)["nail2.stickers"]);
        var big = Saved(host, 2, 2, "cirkonItem");
        // The first stays at the nail centre 0,0, and the second sits 0.02985 to its right at the
        // default scale 0.03.
        At(big[0], 0, 0);
        Turned(big[0], 0.059777, 0);
        At(big[1], 0.02985, 0);
        Turned(big[1], 0.03, 0);
        Assert.Equal("3", host.State(1)["nail2.rhinestones"]);
        Assert.Equal(Pink, host.State(1)["nail2.rhinestone3"]);
        var small = Saved(host, 3, 2, "cirkonItem");
        // Rhinestone scale runs from 0.017542 to 0.059777; the copy keeps the small scale and
        // lands 0.017577 to the left.
        Turned(small[0], 0.017542, 0);
        Turned(small[2], 0.017542, 0);
        At(small[2], -0.017577, 0);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void CopyingADesignGivesTheOtherToeItsOwnCopyAndToeTapsWaitTillItCloses()
    {
        // Sticker, rhinestone and glitter polish go on Index; after zooming out comes Copy with
        // dugme_2 then dugme_4, a Ring toe tap while the panel is open, then paste, the Ring toe
        // chosen and painted at 370,280.
        var host = Play(StickerMode, "button BtnPlaceSticker", "button ModulsRhinestone", "button BtnPlaceRhinestone",
            "button ModulsColor", "button ButtonEmpty(Clone)#2", "tap 400 300",     // glitter polish
            "button BtnZoomOut", "frames 65", "tapon UiCamera Copy", "tapon UiCamera Copy dugme_2", "tapon UiCamera Copy dugme_4",
            "tapon SceneCamera Leg_Toe_Ring01_R", "frames 10", "state", "items",
            "tapon UiCamera Copy paste", "tapon SceneCamera Leg_Toe_Ring01_R", "frames 125", "tap 370 280", "frames 5", "state", "items",
            Save, "frames 5");

        var copied = host.State(0);
        // The Ring toe tap during copying chose no toe.
        Assert.Equal("0", copied["toe"]);
        Assert.NotEqual("0", copied["nail2.painted"]);
        Assert.NotEqual("0", copied["nail2.glitter"]);
        foreach (string key in new[] { "painted", "rgb", "glitter", "stickers", "rhinestones", "sticker1", "rhinestone1" })
            Assert.Equal(copied["nail2." + key], copied["nail4." + key]);
        Assert.Equal("1", copied["nail4.stickers"]);
        Assert.Equal("1", copied["nail4.rhinestones"]);
        var painted = host.State(1);
        Assert.Equal("4", painted["toe"]);
        Assert.Equal(copied["nail2.painted"], painted["nail2.painted"]);
        Assert.Equal(copied["nail2.glitter"], painted["nail2.glitter"]);
        // Painting nail 4 after the copy raises only nail 4's values, so the two nails share no
        // paint.
        Assert.True(host.Int("nail4.painted") > host.Int("nail2.painted"));
        Assert.True(host.Int("nail4.glitter") > host.Int("nail2.glitter"));
        foreach (string item in new[] { "stikerItem", "cirkonItem" })
        {
            // Numeric attributes compare as floats within 0.00001, and the rest compare as text.
            XElement from = Saved(host, 2, 2, item).Single(), to = Saved(host, 2, 4, item).Single();
            foreach (XAttribute a in from.Attributes())     // the same look, place, scale and turn
                if (float.TryParse(a.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) Assert.Equal(value, F(to, a.Name.LocalName), 0.00001);
                else Assert.Equal(a.Value, to.Attribute(a.Name).Value);
        }
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void SetShapeShowsThatShapeUnderEveryToeAndIsSaved()
    {
        // Square is set, saved and set again, then Round is set; each state shows all five nails.
        var host = Play(Edit, "send Foot02 SetShape Square", "state", "items", Save, "frames 5",
            "send Foot02 SetShape Square", "state", "items", "send Foot02 SetShape Round", "state", "items");

        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal("Square", host.State(0)["nail" + i + ".shape"]);
            Assert.Equal("Square", host.State(1)["nail" + i + ".shape"]);
            Assert.Equal("Round", host.State(2)["nail" + i + ".shape"]);
        }
        Assert.Equal("Square", XElement.Load(host.PathOf("Save/XML/SakaSave2.xml")).Attribute("noktiShape").Value);
        Assert.Single(File.ReadAllLines(host.PathOf("Player.log")), l => l.Contains("Isti oblik nokta"));     // same shape: nothing done
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void FreePlaceSearchTriesRightLeftAndBelowThenFallsBackOnTheFirstPlace()
    {
        // The Thumb toe, nail 1, gets five default stickers in a row.
        var host = Play(new[] { "button BtnNewDesign", "button BtnNext1", "tapon SceneCamera Leg_Toe_Thumb01_R", "frames 125", "button ModulsSticker" },
            Enumerable.Repeat("button BtnPlaceSticker", 5).Append(Save).Append("frames 5").ToArray());

        var saved = Saved(host, 2, 1);
        Assert.Equal(5, saved.Count);
        At(saved[0], 0, 0.04975);
        At(saved[1], 0.0796, 0.04975);
        At(saved[2], -0.0796, 0.04975);
        // The spot below is one 0.0796 step under the first, 0.04975 - 0.0796 = -0.02985, the same
        // step used to the right and left.
        At(saved[3], 0, -0.02985);
        At(saved[4], 0, 0.04975);     // the thumb's nail is full: back on the first
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void InPaintModeADragFromAStickerPaintsAndLeavesTheStickerInPlace()
    {
        // Placed in sticker mode, then the colour module is chosen before dragging from the
        // sticker.
        var host = Play(StickerMode, "button BtnPlaceSticker", "button ModulsColor", "drag 400 326 380 290 4", "frames 10", "state", "items", Save, "frames 5");

        Assert.True(host.Int("nail2.painted") > 0);
        Assert.Equal("1", host.State()["nail2.stickers"]);
        // The sticker stays where it was placed.
        At(Saved(host, 2, 2).Single(), 0, 0.04975);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void CopyingADesignReplacesTheOtherToesItemsAndCopiesNothingOntoItself()
    {
        // Toe 2's two stickers are copied onto toe 4, then dugme_2 is tapped twice; next come
        // paste, the sticker at 400,326 selected and removed twice, and bare toe 2 copied onto toe
        // 4.
        var host = Play(StickerMode, "button BtnPlaceSticker", "button BtnPlaceSticker",
            "tapon UiCamera Copy", "tapon UiCamera Copy dugme_2", "tapon UiCamera Copy dugme_4", "state", "items",
            "tapon UiCamera Copy dugme_2", "tapon UiCamera Copy dugme_2", "state", "items", "tapon UiCamera Copy paste",
            "tap 400 326", "frames 10", "tapon UiCamera StikerRemove", "frames 10", "tapon UiCamera StikerRemove", "frames 10",
            "tapon UiCamera Copy", "tapon UiCamera Copy dugme_2", "tapon UiCamera Copy dugme_4", "state", "items");

        // Toe 4 receives both of toe 2's stickers.
        Assert.Equal("2", host.State(0)["nail4.stickers"]);
        Assert.Equal("2", host.State(1)["nail2.stickers"]);     // toe 2 onto itself: kept as it was
        Assert.Equal("2", host.State(1)["nail4.stickers"]);
        Assert.Equal("0", host.State(2)["nail2.stickers"]);
        Assert.Equal("0", host.State(2)["nail4.stickers"]);     // the bare toe 2 copied over toe 4's two
        Assert.Equal("", host.Errors);
    }
}

/*
 * Takes the host into the edit menu, chooses toes by tapping their meshes through SceneCamera, and
 * paints with taps and drags at screen coordinates. Each state block gives per-nail counts
 * (nail<i>.painted, rgb, glitter, stickers, rhinestones), the chosen toe, the undo depth and
 * whether the undo button shows. The counts are cumulative, so a change is read as the difference
 * between two blocks. A tap at 400 300 on the zoomed Index nail paints 4825 texels, and many
 * expected values are multiples of that dot.
 */
using Xunit;

namespace ToeNail.Tests;

// Issue 5: choose a toe, paint its nail with each brush, polishes and glitter, patterns, undo, reset.
public class PaintingTests
{
    // New design, Next into the edit menu, choose the Index toe (nail2) and wait out the camera's two seconds.
    static readonly string[] IndexChosen = { "button BtnNewDesign", "button BtnNext1", "tapon SceneCamera Leg_Toe_Index01_R", "frames 125" };

    /// <summary>
    /// Edit prepends the IndexChosen steps, so state block 0 is the first one the test itself asks
    /// for.
    /// </summary>
    static Host Edit(params string[] commands) => new Host().Run(IndexChosen.Concat(commands).ToArray());

    static void Unpainted(Dictionary<string, string> state, params int[] nails)
    {
        // The painted count must be exactly zero on each listed nail.
        foreach (int i in nails) Assert.Equal("0", state["nail" + i + ".painted"]);
    }

    /// <summary>
    /// Each error line is one failed host command, with empty lines dropped.
    /// </summary>
    static string[] ErrorLines(Host host) => host.Errors.Split('\n', StringSplitOptions.RemoveEmptyEntries);

    [Fact]
    public void TappingAToeZoomsOntoItAndZoomOutGoesBackToTheOverview()
    {
        var host = new Host().Run("button BtnNewDesign", "button BtnNext1", "state", "text BtnReset/Text",
            "tapon SceneCamera Leg_Toe_Index01_R", "state", "text BtnReset/Text",
            "frames 100", "tapon SceneCamera Leg_Toe_Index02_R/Mesh/Nail", "state",      // still moving: no paint
            "frames 25", "tap 400 300", "state",                                        // arrived: the nail is mid-screen
            "tapon SceneCamera Leg_Toe_Thumb01_R", "frames 130", "state",              // another toe: nothing
            "button BtnZoomOut", "state", "text BtnReset/Text", "frames 65", "tap 558 326", "state");

        Assert.Equal("", host.Errors);
        // Block 0 comes after Next1 with no toe chosen, and the reset text reads Reset All.
        Assert.Equal("0", host.State(0)["toe"]);
        // Tapping a toe chooses it at once, before the camera has moved.
        Assert.Equal("2", host.State(1)["toe"]);
        Assert.Contains("text BtnReset/Text=Reset font=RegularFont", host.Output);
        // The nail tapped after 100 frames gets no paint, because the camera is still on its way.
        Unpainted(host.State(2), 1, 2, 3, 4, 5);
        Assert.Equal("4825", host.State(3)["nail2.painted"]);
        // While zoomed in, tapping another toe neither changes the choice nor paints.
        Assert.Equal("2", host.State(4)["toe"]);
        Unpainted(host.State(4), 1);
        Assert.Equal("4825", host.State(4)["nail2.painted"]);
        Assert.Equal("0", host.State(5)["toe"]);
        // Reset All is shown twice: before any toe is chosen and again after zooming out.
        Assert.Equal(2, host.Output.Split("text BtnReset/Text=Reset All font=RegularFont").Length - 1);
        Assert.Equal("1", host.State(6)["toe"]);                                     // the overview's Thumb place
    }

    [Fact]
    public void ATapPaintsADotAndADragAStrokeInThePolishColourOnTheChosenNailOnly()
    {
        var host = Edit("state", "tap 400 300", "state", "drag 360 270 440 270 10", "state");

        Assert.Equal("", host.Errors);
        // The undo button is hidden until the first stroke.
        Assert.Equal("False", host.State(0)["undoButton"]);
        var dot = host.State(1);
        Assert.Equal("4825", dot["nail2.painted"]);
        Assert.Equal("255,0,0", dot["nail2.rgb"]);
        Assert.Equal("True", dot["undoButton"]);
        Unpainted(dot, 1, 3, 4, 5);
        var stroke = host.State(2);
        // The stroke adds to the dot: 42531 texels in all, 37706 more than the dot's 4825, still
        // on nail2 only.
        Assert.Equal("42531", stroke["nail2.painted"]);
        Assert.Equal("255,0,0", stroke["nail2.rgb"]);
        Unpainted(stroke, 1, 3, 4, 5);
    }

    [Fact]
    public void NoPaintWithoutAToeInStickerModeOutsideTheNailOrOnAnotherToesNail()
    {
        var host = new Host().Run("button BtnNewDesign", "button BtnNext1",
            "drag 455 278 395 292 5", "state",                                          // overview: from toe to toe
            "tapon SceneCamera Leg_Toe_Index01_R", "frames 125",
            "button ModulsSticker", "tap 400 300", "state",
            "button ModulsBrush", "tap 470 300", "drag 460 250 470 350 10", "state",
            "tapon SceneCamera Leg_Toe_Thumb02_R/Mesh/Nail", "state", "tap 400 300", "state");

        Assert.Equal("", host.Errors);
        // Block 0 is printed after the overview drag, before any toe has been tapped.
        Assert.Equal("0", host.State(0)["toe"]);                                     // a drag selects no toe
        // Blocks 0 to 3 cover four cases with no paint: a drag on the overview, a tap in sticker
        // mode, a tap and a drag outside the nail, and tapping the thumb's nail while the Index
        // toe is chosen.
        for (int s = 0; s < 4; s++)
        {
            Unpainted(host.State(s), 1, 2, 3, 4, 5);
            Assert.Equal("1", host.State(s)["undo"]);
            Assert.Equal("False", host.State(s)["undoButton"]);
            Assert.Equal("0", host.State(s)["nail2.stickers"]);
        }
        // Tapping the other toe's nail in block 3 keeps toe 2 chosen.
        Assert.Equal("2", host.State(3)["toe"]);
        Assert.Equal("4825", host.State(4)["nail2.painted"]);                        // the guards are not all there is
    }

    [Fact]
    public void EachBrushOfTheBrushScrollPaintsItsOwnSize()
    {
        // Each entry gives the paint command, the expected brush kind and its size; texture
        // brushes have no size to check.
        var paint = new[] { ("drag 360 340 440 340 10", "parametric", "40"), ("drag 360 318 440 318 10", "parametric", "21"),
            ("drag 360 300 440 300 10", "parametric", "7"), ("tap 375 270", "spray", "100"),
            ("tap 425 275", "texture", null), ("tap 425 257", "texture", null), ("tap 440 287", "texture", null) };
        var commands = new List<string> { "button ModulsBrush" };
        for (int k = 0; k < paint.Length; k++)
            commands.AddRange(new[] { "button ButtonEmpty(Clone)#" + (k + 1), "state", paint[k].Item1, "state" });
        var host = Edit(commands.ToArray());

        Assert.Equal("", host.Errors);
        int before = 0;
        var added = new List<int>();
        for (int k = 0; k < paint.Length; k++)
        {
            Assert.Equal(paint[k].Item2, host.State(2 * k)["brush"]);
            if (paint[k].Item3 != null) Assert.Equal(paint[k].Item3, host.State(2 * k)["size"]);
            int after = host.Int("nail2.painted", 2 * k + 1);
            // Only newly covered texels count, so these differences depend on where earlier
            // strokes landed.
            added.Add(after - before);
            before = after;
        }
        // Round 40/21/7 strokes, the spray (radius 100), the brush texture at 64, 32, 16 texels (63, 31, 15 drawn).
        Assert.Equal(new[] { 37706, 18568, 5587, 28665, 63 * 63, 31 * 31, 15 * 15 }, added);
        Unpainted(host.State(), 1, 3, 4, 5);
    }

    [Fact]
    public void AFreePolishSetsTheBrushColourAndGlitterPolishFillsTheGlitterMask()
    {
        var host = Edit("button ImgGlitter", "button ModulsColor", "button ButtonEmpty(Clone)#2", "button ImgGlitter", "state",
            "tap 400 300", "state", "button ButtonEmpty(Clone)#1", "button ImgGlitter", "state", "tap 405 300", "state");

        // The glitter image's visibility, as the host reports a press on it: hidden, shown, hidden.
        Assert.Equal(new[] { "host: button ImgGlitter: no active object ImgGlitter", "host: ImgGlitter is not a button",
            "host: button ImgGlitter: no active object ImgGlitter" }, ErrorLines(host));
        // Polish 2 gives a gold brush with glitter.
        Assert.Equal("255,215,0,255", host.State(0)["color"]);
        Assert.Equal("glitter", host.State(0)["lak"]);
        Assert.Equal("4825", host.State(1)["nail2.painted"]);
        Assert.Equal("255,215,0", host.State(1)["nail2.rgb"]);
        Assert.Equal("1201", host.State(1)["nail2.glitter"]);                        // the mask is half the size
        Assert.Equal("255,0,0,255", host.State(2)["color"]);
        Assert.Equal("regular", host.State(2)["lak"]);
        // The red dot, five pixels to the right, clears the glitter under it, from 1201 to 525.
        Assert.Equal("525", host.State(3)["nail2.glitter"]);                         // cleared under the red dot
        Assert.Equal("255,78,0", host.State(3)["nail2.rgb"]);
    }

    [Fact]
    public void PlacingAPatternCoversTheNailInThePolishColour()
    {
        var host = Edit("button ModulsPatern", "button ButtonEmpty(Clone)#2", "button BtnPlacePatern", "frames 3", "state");

        Assert.Equal("", host.Errors);
        var state = host.State();
        // The pattern counts every texel: 512 × 512 = 262144.
        Assert.Equal((512 * 512).ToString(), state["nail2.painted"]);
        Assert.Equal("255,0,0", state["nail2.rgb"]);
        // Placing the pattern is one undo step on top of the base entry, so the depth is 2.
        Assert.Equal("2", state["undo"]);
        Assert.Equal("True", state["undoButton"]);
        Unpainted(state, 1, 3, 4, 5);
    }

    [Fact]
    public void AGlitterPatternFillsTheWholeMaskAndUndoTakesPaintAndMaskBack()
    {
        var host = Edit("button ModulsColor", "button ButtonEmpty(Clone)#2", "button ModulsPatern", "button BtnPlacePatern",
            "frames 3", "state", "button BtnUndo", "state",
            "button ModulsColor", "button ButtonEmpty(Clone)#1", "tap 400 300", "button ButtonEmpty(Clone)#2", "tap 410 300", "state",
            "button BtnUndo", "state");

        Assert.Equal("", host.Errors);
        Assert.Equal("255,215,0", host.State(0)["nail2.rgb"]);
        // A glitter pattern fills the whole mask, 256 × 256; the mask has half the sides of the
        // 512 paint count.
        Assert.Equal((256 * 256).ToString(), host.State(0)["nail2.glitter"]);
        // One undo takes back both the paint and the glitter mask.
        Assert.Equal("0", host.State(1)["nail2.painted"]);
        Assert.Equal("0", host.State(1)["nail2.glitter"]);
        Assert.Equal("1201", host.State(2)["nail2.glitter"]);                        // gold dot over the red one
        // Undoing the gold dot restores the red dot and clears all glitter.
        Assert.Equal("4825", host.State(3)["nail2.painted"]);
        Assert.Equal("255,0,0", host.State(3)["nail2.rgb"]);
        Assert.Equal("0", host.State(3)["nail2.glitter"]);
    }

    [Fact]
    public void UndoStepsBackStrokeByStrokeAndKeepsAtMostFiveSteps()
    {
        var host = Edit("drag 365 275 390 275 5", "state", "tap 388 325", "state", "button BtnUndo", "state", "button BtnUndo", "state",
            "tap 365 275", "tap 388 275", "tap 411 275", "tap 434 275", "tap 365 325", "tap 388 325", "state",
            "button BtnUndo", "button BtnUndo", "button BtnUndo", "button BtnUndo", "state");

        Assert.Equal("", host.Errors);
        string first = host.State(0)["nail2.painted"];
        // The five-pixel drag alone paints 16249 texels.
        Assert.Equal("16249", first);
        // The dot adds 4825: 16249 + 4825 = 21074.
        Assert.Equal("21074", host.State(1)["nail2.painted"]);
        Assert.Equal(first, host.State(2)["nail2.painted"]);
        Assert.Equal("2", host.State(2)["undo"]);
        Assert.Equal("True", host.State(2)["undoButton"]);
        Assert.Equal("0", host.State(3)["nail2.painted"]);
        Assert.Equal("1", host.State(3)["undo"]);
        Assert.Equal("False", host.State(3)["undoButton"]);
        // The dots are 23 pixels apart, so they do not overlap.
        Assert.Equal((6 * 4825).ToString(), host.State(4)["nail2.painted"]);        // six dots
        // Six strokes leave depth 5, because the undo history is capped.
        Assert.Equal("5", host.State(4)["undo"]);
        // Four undos bring the depth from 5 to 1 and the dots from six to two; the undo button
        // hides at depth 1.
        Assert.Equal((2 * 4825).ToString(), host.State(5)["nail2.painted"]);        // back to the second dot, no further
        Assert.Equal("1", host.State(5)["undo"]);
        Assert.Equal("False", host.State(5)["undoButton"]);
    }

    [Fact]
    public void EachToeKeepsItsOwnPaintAndStartsItsOwnUndo()
    {
        var host = Edit("tap 400 300", "button BtnZoomOut", "frames 65", "tapon SceneCamera Leg_Toe_Thumb01_R", "frames 125", "state",
            "tap 400 300", "button BtnZoomOut", "frames 65", "tapon SceneCamera Leg_Toe_Index01_R", "frames 125", "state",
            "tap 420 330", "state");

        Assert.Equal("", host.Errors);
        // Choosing the thumb starts a new undo history, with depth 1 and the button hidden, even
        // though the Index nail is painted.
        Assert.Equal("1", host.State(0)["toe"]);
        Assert.Equal("1", host.State(0)["undo"]);
        Assert.Equal("False", host.State(0)["undoButton"]);
        Assert.Equal("4825", host.State(0)["nail2.painted"]);
        Unpainted(host.State(0), 1);
        // Going back to the Index toe keeps both nails' dots.
        Assert.Equal("4825", host.State(1)["nail1.painted"]);
        Assert.Equal("4825", host.State(1)["nail2.painted"]);
        Assert.Equal("4825", host.State(2)["nail1.painted"]);
        // The second Index dot does not overlap the first: 2 × 4825.
        Assert.Equal("9650", host.State(2)["nail2.painted"]);
        Unpainted(host.State(2), 3, 4, 5);
    }

    [Fact]
    public void ResetClearsTheChosenNailAndResetAllTheWholeFootAfterYes()
    {
        // The Index nail gets a dot, a sticker and a rhinestone; the thumb gets a dot and a
        // rhinestone.
        var host = Edit("tap 400 300", "button ModulsSticker", "button BtnPlaceSticker", "button ModulsRhinestone", "button BtnPlaceRhinestone",
            "button BtnZoomOut", "frames 65", "tapon SceneCamera Leg_Toe_Thumb01_R", "frames 125",
            "button ModulsBrush", "tap 400 300", "button ModulsRhinestone", "button BtnPlaceRhinestone", "state",
            "button BtnReset", "text PopUpYesNo/textPitanje", "button BtnNo", "frames 40", "state",
            "button BtnReset", "button BtnYes", "frames 40", "state",
            "button BtnZoomOut", "frames 65", "button BtnReset", "text PopUpYesNo/textPitanje", "button BtnNo", "frames 40", "state",
            "button BtnReset", "button BtnYes", "frames 40", "state");

        Assert.Equal("", host.Errors);
        var before = host.State(0);
        Assert.Equal(("4825", "1", "1"), (before["nail2.painted"], before["nail2.stickers"], before["nail2.rhinestones"]));
        Assert.Equal(("4825", "0", "1"), (before["nail1.painted"], before["nail1.stickers"], before["nail1.rhinestones"]));
        Assert.Contains("text PopUpYesNo/textPitanje=Do you want to remove the design from the nail?", host.Output);
        Assert.Contains("text PopUpYesNo/textPitanje=Do you want to remove the design from the whole foot?", host.Output);
        // Blocks 1 and 3 come after a No and must equal blocks 0 and 2 on every listed key.
        foreach (int s in new[] { 1, 3 })
            foreach (string key in new[] { "nail1.painted", "nail1.rhinestones", "nail2.painted", "nail2.stickers", "nail2.rhinestones" })
                Assert.Equal(host.State(s - 1)[key], host.State(s)[key]);            // No changes nothing
        var one = host.State(2);
        // Yes while the thumb is chosen clears only nail1.
        Assert.Equal(("0", "0", "0"), (one["nail1.painted"], one["nail1.stickers"], one["nail1.rhinestones"]));
        Assert.Equal(("4825", "1", "1"), (one["nail2.painted"], one["nail2.stickers"], one["nail2.rhinestones"]));
        // After the reset the undo button is hidden again.
        Assert.Equal("False", one["undoButton"]);
        var all = host.State(4);
        // Yes after zooming out clears paint, glitter, stickers and rhinestones on all five nails.
        for (int i = 1; i <= 5; i++)
            Assert.Equal(("0", "0", "0", "0"), (all["nail" + i + ".painted"], all["nail" + i + ".glitter"], all["nail" + i + ".stickers"], all["nail" + i + ".rhinestones"]));
    }
}

// Level 7: the throne room. A fixture scene with what the path needs (the remote and cog machine, the
// glass and scepter, the side door's dials and lamps, the pipe, the crystal, the arrow puzzle), the
// path to the throne, and the rules of the remote's sliders, the cog slots and the arrows.
using System.Linq;
using UnityEngine;
using Xunit;

public class Level7Tests
{
    /// <summary>
    /// The throne area is kept static so the play test can tap it after Enter has returned.
    /// </summary>
    static GameObject throne;

    static Level7 Enter()
    {
        return Fixture.Enter<Level7>(7, s =>
        {
            foreach (int b in new[] { 1, 2, 3 }) s.CloseupButton(b);
            // Cogs 1 to 3 lie in the main view. The fourth cog only comes from slot 2 of the
            // remote closeup, which starts filled.
            foreach (string item in new[] { "Remote", "Cog1", "Cog2", "Cog3", "Mask" }) s.Pickable(s.main.transform, "pick" + item, "Room7" + item);
            s.Closeup<Closeup7_1>(1, 0, c =>
            {
                s.Pick(c, c.scipter, "Room7Scipter").isEnabled = false;
                throne = s.Area(c, "throne");
                throne.SetActive(false);
            });
            s.Closeup<Closeup7_2>(2, 0, c =>
            {
                // Each row has 16 lights. The sliders start at x -1.713, the point where Slide
                // counts zero lights.
                c.lights1 = Lights(c, 16);
                c.lights2 = Lights(c, 16);
                c.slider1.transform.position = new Vector3(-1.713f, -3, 0);
                c.slider2.transform.position = new Vector3(-1.713f, -5, 0);
                c.remoteLights = new[] { Fixture.Child(c.gameObject, "light1"), Fixture.Child(c.gameObject, "light2") };
                c.cogs = Enumerable.Range(0, 4).Select(i => Fixture.Child(c.gameObject, "slotCog" + i)).ToArray();
                c.cogSprites = Enumerable.Range(1, 4).Select(i => Resources.Load<Sprite>("Level7/cog" + i)).ToArray();
                for (int i = 0; i < 4; i++) { c.cogs[i].AddComponent<SpriteRenderer>(); c.cogs[i].SetActive(i == 2); s.Tap(c, "slot" + i); }
            });
            s.Closeup<Closeup7_3>(3, 0, c => s.Tap(c, "door"));
            s.Closeup<Closeup7_4>(4, 3, c =>
            {
                // The circles start at 0 and 270 degrees. The play test turns each one 80 degrees.
                s.On<Rotator>(c, c.circle1, r => r.targetAngle = r.currentAngle = 0);
                s.On<Rotator>(c, c.circle2, r => r.targetAngle = r.currentAngle = 270);
                c.lampholdersList = Enumerable.Range(1, 4).Select(h =>
                {
                    GameObject holder = Fixture.Child(c.gameObject, "holder" + h);
                    // Each holder has five lamps, with only the first one shown.
                    for (int i = 0; i < 5; i++) Fixture.Child(holder, "lamp").SetActive(i == 0);
                    s.Area(c, "lamp" + h);
                    return holder;
                }).ToList();
            });
            s.Closeup<Closeup7_5>(5, 3, c => s.Tap(c, "pipes"));
            s.Closeup<Closeup7_6>(6, 5, c =>
            {
                c.crystal.name = "crystalPipe";
                s.Pick(c, c.crystal, "Room7Crystal").isEnabled = false;
                c.mask.SetActive(false);
                s.Area(c, "pipe");
            });
            s.Closeup<Closeup7_7>(7, 1, c =>
            {
                // Seven places with the gap in the middle (index 3): three arrows on each side.
                c.elements = new[] { c.arrow1, c.arrow2, c.arrow3, null, c.arrow4, c.arrow5, c.arrow6 }.ToList();
                for (int b = 1; b <= 7; b++) s.Tap(c, "b" + b);
                s.Tap(c, "reset");
            });
        });
    }

    static PuzzleLight[] Lights(Closeup c, int n)
    {
        return Enumerable.Range(0, n).Select(i => { var l = Fixture.Child(c.gameObject, "light").AddComponent<PuzzleLight>(); Player.Fill(l); return l; }).ToArray();
    }

    static void Taps(string name, int n) { for (int i = 0; i < n; i++) Fixture.Tap(name, 0.2f); }

    /// <summary>Drags a remote slider until that many lights are on.</summary>
    static void Slide(string name, int lights)
    {
        GameObject slider = Fixture.Find(name);
        // Target x is -1.713 + lights / 16 * 3.913. For example, 8 lights give -1.713 + 1.9565 =
        // 0.2435, and the drag covers the distance from the slider's current x to that target.
        Fixture.Drag(slider, new Vector3(-1.713f + lights / 16f * 3.913f - slider.transform.position.x, 0, 0));
    }

    static void SolveRemote()
    {
        Fixture.Tap("pickRemote");
        Fixture.Tap("closeupBtn2");
        Fixture.Select("Room7Remote");
        Player.Run(1);
        // The steps of the remote: each count goes to whichever slider currentSlider names at that
        // moment.
        foreach (int n in new[] { 3, 6, 9, 13, 16, 16 }) Slide(Closeup7_2.instance.currentSlider == 1 ? "slider1" : "slider2", n);
    }

    static void Place(string cog, int slot) { Fixture.Use(cog, "slot" + slot); }

    [Fact]
    public void PlaysToTheThrone()
    {
        Enter();
        foreach (int n in new[] { 1, 2, 3 }) Fixture.Tap("pickCog" + n);
        SolveRemote();
        Fixture.Tap("slot2");
        // Cog order for the slots in the play test. The cog test fills slots 1 to 3 in a different
        // order before it checks the glass.
        Place("Room7Cog3", 0); Place("Room7Cog4", 1); Place("Room7Cog2", 2); Place("Room7Cog1", 3);
        Player.Run(6);
        Fixture.Tap(Closeup7_1.instance.scipter);
        Fixture.Back();
        Fixture.Tap("pickMask");
        Fixture.Tap("closeupBtn3");
        Fixture.Tap("door");
        Fixture.Turn(Fixture.Find("circle1"), 80, 1);
        Fixture.Turn(Fixture.Find("circle2"), 80, 1);
        Player.Run(1);
        // Taps on each lamp holder, four down to one.
        Taps("lamp1", 4); Taps("lamp2", 3); Taps("lamp3", 2); Taps("lamp4", 1);
        Player.Run(3);
        Fixture.Tap("door");
        Fixture.Tap("pipes");
        Fixture.Select("Room7Mask");
        Fixture.Select("Room7Scipter");
        Fixture.Tap("pipe");
        Fixture.Tap(Closeup7_6.instance.crystal);
        Fixture.Back(); Fixture.Back(); Fixture.Back();
        Fixture.Tap("closeupBtn1");
        Fixture.Select("Room7Crystal");
        Fixture.Tap(throne, 7);
        Fixture.Tap(throne);
        // The arrow order that solves the puzzle in closeup 7.
        foreach (int b in new[] { 3, 5, 6, 4, 2, 1, 3, 5, 7, 6, 4, 2, 3, 5, 4 }) Fixture.Tap("b" + b, 0.2f);
        Player.Run(5);
        Fixture.Tap(throne);
        Assert.Equal(7, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ASliderPastItsStepCountStartsTheRemoteOver()
    {
        Enter();
        Fixture.Tap("pickRemote");
        Fixture.Tap("closeupBtn2");
        Fixture.Select("Room7Remote");
        Player.Run(1);
        Closeup7_2 c = Closeup7_2.instance;
        // Eight lights on slider2 at the first step start the remote over: lightsNum goes back to
        // zeros and slider1 is current again. With 3 and 6 the first step passes, giving
        // currentStep 1 and lightsNum {0, 3, 6}.
        Slide("slider1", 3);
        Slide("slider2", 8);
        Assert.Equal(new[] { 0, 0, 0 }, c.lightsNum);
        Assert.Equal(1, c.currentSlider);
        Slide("slider1", 3);
        Slide("slider2", 6);
        Assert.Equal(1, c.currentStep);
        Assert.Equal(new[] { 0, 3, 6 }, c.lightsNum);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void OnlyCogsGoInTheSlotsAndAFullSlotGivesItsCogBack()
    {
        Enter();
        SolveRemote();
        Inventory.instance.CollectItem("Room7Mask", new Vector2(), true);
        foreach (int n in new[] { 1, 2, 3 }) Inventory.instance.CollectItem("Room7Cog" + n, new Vector2(), true);
        Closeup7_2 c = Closeup7_2.instance;
        // A tap on the filled slot 2 returns Room7Cog4. The mask placed in that slot leaves it
        // empty.
        Fixture.Tap("slot2");
        Assert.NotNull(Fixture.Item("Room7Cog4"));
        Place("Room7Mask", 2);
        Assert.False(c.cogs[2].activeSelf);
        Place("Room7Cog2", 0);
        // A tap on a filled slot gives its cog back to the inventory.
        Fixture.Tap("slot0");
        Assert.NotNull(Fixture.Item("Room7Cog2"));
        Place("Room7Cog3", 0); Place("Room7Cog1", 1); Place("Room7Cog2", 2); Place("Room7Cog4", 3);
        Player.Run(2);
        // With all four slots filled in this order, the level's glass is hidden after two seconds.
        Assert.False(((Level7)Level.instance).glass.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ArrowsMoveOnlyForwardIntoTheGapAndResetPutsThemBack()
    {
        Enter();
        Level.instance.OpenCloseup(7);
        Closeup7_7 c = Closeup7_7.instance;
        // After these taps the gap has moved to index 2, arrow4 is at index 3 and arrow3 is at
        // index 4.
        Fixture.Tap("b1", 0.2f);
        Fixture.Tap("b5", 0.2f);
        Fixture.Tap("b4", 0.2f);
        Fixture.Tap("b3", 0.2f);
        Assert.Equal(new[] { c.arrow1, c.arrow2, null, c.arrow4, c.arrow3, c.arrow5, c.arrow6 }, c.elements);
        Fixture.Tap("reset", 0.2f);
        Assert.Equal(new[] { c.arrow1, c.arrow2, c.arrow3, null, c.arrow4, c.arrow5, c.arrow6 }, c.elements);
        // Reset puts arrow4 back at x -3.35 + 4 * 1.13 = 1.17, the position for index 4.
        Assert.Equal(-3.35f + 4 * 1.13f, c.arrow4.transform.position.x, 3);
        Assert.Empty(Player.errors);
    }
}

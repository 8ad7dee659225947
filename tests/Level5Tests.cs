// Level 5 (the clock room): a fixture scene with the closeups of the level, the path from the locks
// through the clock to the circle lock and the exit door, and the rules of the circle lock.
// Scene data chosen here: the lock taps "lock1"/"lock2" in closeup 4, the ladder spot "wall" and the
// "clock" tap in closeup 10, the glass cutter in the main view's suitcase, the diamond behind its clock
// doors, and the clock crop (the glass circle cut out) as the Level5Circle the circle lock takes.
using UnityEngine;
using Xunit;

public class Level5Tests
{
    /// <summary>
    /// Closeups and sliders that Enter keeps so the tests can read them and drag them.
    /// </summary>
    Closeup5_1 clock;
    Closeup5_3 clockFace;
    Closeup5_5 locks;
    Closeup5_7 doorView;
    Closeup5_8 exit;
    Closeup5_9 circleLock;
    Slider hider, circleLeft, circleRight;

    Level5 Enter()
    {
        return Fixture.Enter<Level5>(5, s =>
        {
            // The clock raised, its glow and the placed ladder all start hidden. The play test
            // shows them only after the matching actions.
            foreach (GameObject go in new[] { s.level.clockUp, s.level.clockGlow, s.level.ladderPlaced }) go.SetActive(false);
            s.Pick(null, s.level.ladder, "Level5Ladder");
            Behind(s, s.level.sutcaseCap, "glassCutter", "Level5GlassCutter");
            Behind(s, s.level.clockDoors, "diamond", "Level5Diamond");
            // The clock crop is the item Level5Circle. It starts hidden, and the play test picks
            // it up only after the glass has been cut.
            s.Pick(null, s.level.clockCrop, "Level5Circle").gameObject.SetActive(false);
            clock = s.Closeup<Closeup5_1>(1, 0, c => { s.Tap(c, "clockUp").SetActive(false); c.clockGlow.SetActive(false); });
            s.Closeup<Closeup>(2);
            clockFace = s.Closeup<Closeup5_3>(3, 0, c =>
            {
                c.clockOn.SetActive(false);
                s.Tap(c, "controls").SetActive(false);
                s.Part<UseTarget>(c, "glass", u => u.id = "Level5GlassCutterDiamond");
            });
            s.Closeup<Closeup5_4>(4, 0, c => { s.Area(c, "lock1"); s.Area(c, "lock2"); });
            locks = s.Closeup<Closeup5_5>(5, 0, c => { c.lock1Open.SetActive(false); c.lock2Open.SetActive(false); });
            s.Closeup<Closeup>(6);
            doorView = s.Closeup<Closeup5_7>(7);
            exit = s.Closeup<Closeup5_8>(8, 0, c => s.Tap(c, "door"));
            circleLock = s.Closeup<Closeup5_9>(9, 8, c =>
            {
                c.elipseHider.SetActive(false);
                c.button.SetActive(false);
                // The door use target is placed under the closeup's areas object, which is where
                // Door looks it up.
                s.Part<UseTarget>(Fixture.Areas(c).transform, "door", u => { u.main = c; u.id = "Level5Circle"; });
                // Hider on row y -2 snaps at 4 or 2; circleLeft on row -4 snaps at -0.75 or -2.75;
                // circleRight on row -6 snaps at 0.8 or 2.8.
                hider = Slide(s, c, "hider", -2, 4, -2);
                circleLeft = Slide(s, c, "circleLeft", -4, -0.75f, -2);
                circleRight = Slide(s, c, "circleRight", -6, 0.8f, 2);
                c.circleLeft = circleLeft.gameObject;
                c.circleRight = circleRight.gameObject;
            });
            s.Closeup<Closeup5_10>(10, 0, c => { s.Area(c, "clock"); s.Part<UseTarget>(c, "wall", u => u.id = "Level5Ladder"); });
            foreach (int id in new[] { 3, 4, 8, 10 }) s.CloseupButton(id);
        });
    }

    // An item to pick up in the main view, lying behind a cover that takes the taps while it is shown.
    static void Behind(LevelScene<Level5> s, GameObject cover, string name, string itemId)
    {
        // Registers the cover as a tap target under its parent, then places the pickable at the
        // cover's x and y with z set to 1.
        s.Tap(cover.transform.parent.gameObject, cover.name);
        Vector3 p = cover.transform.position;
        s.Pickable(s.main.transform, name, itemId).transform.position = new Vector3(p.x, p.y, 1);
    }

    // A horizontal slider on its own row at y that snaps at x (where the lock pops a circle) or x + travel.
    static Slider Slide(LevelScene<Level5> s, Closeup c, string name, float y, float x, float travel)
    {
        return s.Part<Slider>(c, name, b =>
        {
            // Only the hider starts at its snap point x; the two circles start at x 0.
            b.transform.position = new Vector3(name == "hider" ? x : 0, y, 0);
            b.direction = Slider.SliderType.Horizontal;
            // Min and Max keep the range ordered when travel is negative. For the hider, x 4 and
            // travel -2 give xMin 2 and xMax 4.
            b.xMin = System.Math.Min(x, x + travel);
            b.xMax = System.Math.Max(x, x + travel);
            b.snap = true;
            b.snapPositions = new[] { x, x + travel };
        });
    }

    static void Pull(Slider slider, float dx)
    {
        Fixture.Drag(slider.gameObject, new Vector3(dx, 0, 0), 30);
    }

    static GameObject Door(Closeup c)
    {
        // Finds the use target named door that Enter placed under the closeup's areas object.
        return Fixture.Areas(c).transform.FindChild("door").gameObject;
    }

    [Fact]
    public void PlaysFromTheLocksThroughTheClockToTheExit()
    {
        Level5 level = Enter();
        // While the suitcase cap is still shown, a tap on the glass cutter gives nothing.
        Fixture.Tap("glassCutter");
        Assert.Null(Fixture.Item("Level5GlassCutter"));
        Fixture.Tap("closeupBtn4");
        // Lock 1 alone opens only its own latch, and the cap stays shown. After lock 2 the cap is
        // gone.
        Fixture.Tap("lock1");
        Assert.Equal(4, level.currentCloseupId);
        Assert.True(locks.lock1Open.activeSelf);
        Assert.False(locks.lock2Open.activeSelf);
        Assert.True(level.sutcaseCap.activeSelf);
        Fixture.Back();
        Fixture.Tap("closeupBtn4");
        Fixture.Tap("lock2");
        Assert.False(level.sutcaseCap.activeSelf);
        Fixture.Back();
        Fixture.Tap("glassCutter");
        Fixture.Tap(level.ladder);

        Fixture.Tap("closeupBtn10");
        Fixture.Use("Level5Ladder", "wall");
        Assert.True(level.ladderPlaced.activeSelf);
        // A tap on the clock with the ladder placed returns to closeup 0 with the clock raised and
        // the main view's clockDown hidden.
        Fixture.Tap("clock");
        Assert.Equal(0, level.currentCloseupId);
        Assert.True(clock.clockUp.activeSelf);
        Assert.False(level.clockDown.activeSelf);
        Fixture.Tap(clock.clockUp);
        Assert.True(clock.clockGlow.activeSelf);
        Assert.True(level.clockGlow.activeSelf);
        Fixture.Back();
        Fixture.Tap("closeupBtn10");
        // Closeup 10 no longer opens once the clock is raised: currentCloseupId stays -1.
        Assert.Equal(-1, level.currentCloseupId);

        // The diamond lies behind the clock doors, so a tap does nothing until the controls in
        // closeup 3 hide those doors.
        Fixture.Tap("diamond");
        Assert.Null(Fixture.Item("Level5Diamond"));
        Fixture.Tap("closeupBtn3");
        Assert.True(clockFace.clockOn.activeSelf);
        Fixture.Tap(clockFace.controls);
        Assert.False(level.clockDoors.activeSelf);
        Fixture.Back();
        Fixture.Tap("diamond");
        // Selecting the diamond and then the glass cutter yields Level5GlassCutterDiamond, which
        // is used on the glass.
        Fixture.Select("Level5Diamond");
        Fixture.Select("Level5GlassCutter");
        Fixture.Tap("closeupBtn3");
        Fixture.Use("Level5GlassCutterDiamond", "glass");
        Fixture.Back();
        Fixture.Tap(level.clockCrop);
        Assert.Null(Fixture.Item("Level5GlassCutterDiamond"));
        Assert.NotNull(Fixture.Item("Level5Circle"));

        Fixture.Tap("closeupBtn8");
        Fixture.Tap("door");
        Assert.Equal(8, level.currentCloseupId);
        // Fitting the circle shows the lock's elipseHider and hides the circle piece in closeup 7,
        // in closeup 8 and in the main view.
        Fixture.Use("Level5Circle", "door");
        Assert.True(circleLock.elipseHider.activeSelf);
        Assert.False(doorView.circlePiece.activeSelf);
        Assert.False(exit.circlePiece.activeSelf);
        Assert.False(level.circlePiece.activeSelf);

        // The lock takes the sliders in order: first the hider, then a one-second wait, then
        // circleLeft and circleRight.
        Pull(hider, -2);
        Player.Run(1);
        Pull(circleLeft, -2);
        Pull(circleRight, 2);
        Fixture.Tap("door");
        Assert.Equal(7, level.currentCloseupId);
        Player.Run(3);
        // After three seconds the exit door has moved to x -4.5, and the next door tap ends the
        // level with record 5.
        Assert.Equal(-4.5f, exit.exitDoor.transform.position.x, 3);
        Fixture.Tap("door");
        Assert.Equal(5, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void CircleLockOpensOnlyInOrder()
    {
        Level5 level = Enter();
        Inventory.instance.CollectItem("Level5Circle");
        level.OpenCloseup(9);
        Player.Run(1);
        Fixture.Use("Level5Circle", "door");
        // Fitting the circle does not show the door by itself; it appears only after the sliders
        // have been pulled in order.
        Assert.False(Door(circleLock).activeSelf);

        Vector3 left = circleLeft.transform.position;
        // Pulled before the hider, circleLeft stays where it is. The hider pull shows the button.
        Pull(circleLeft, -2);
        Assert.Equal(left, circleLeft.transform.position);
        Pull(hider, -2);
        Assert.True(circleLock.button.activeSelf);
        Player.Run(1);
        // circleRight alone does not open the door; circleLeft pulled after it does.
        Pull(circleRight, 2);
        Assert.False(Door(circleLock).activeSelf);
        Pull(circleLeft, -2);
        Assert.True(Door(circleLock).activeSelf);
        Assert.Empty(Player.errors);
    }
}

// Level 5 (the clock room): a fixture scene with the closeups the way out needs, the path through the
// circle lock to the exit door, and the rules of the lock view, the clock and the circle lock, with
// Level5's other actions sent as the scene's bindings would send them.
using UnityEngine;
using Xunit;

public class Level5Tests
{
    Closeup5_1 clock;
    Closeup5_3 clockFace;
    Closeup5_5 locks;
    Closeup5_7 shelf;
    Closeup5_8 exit;
    Closeup5_9 circleLock;
    Slider hider, circleLeft, circleRight;

    Level5 Enter()
    {
        return Fixture.Enter<Level5>(5, s =>
        {
            foreach (GameObject go in new[] { s.level.clockUp, s.level.clockGlow, s.level.clockCrop, s.level.ladderPlaced }) go.SetActive(false);
            clock = s.Closeup<Closeup5_1>(1, 0, c => { c.clockUp.SetActive(false); c.clockGlow.SetActive(false); });
            s.Closeup<Closeup>(2);
            clockFace = s.Closeup<Closeup5_3>(3, 1, c => { c.clockOn.SetActive(false); c.controls.SetActive(false); });
            s.Closeup<Closeup>(4);
            locks = s.Closeup<Closeup5_5>(5, 0, c => { c.lock1Open.SetActive(false); c.lock2Open.SetActive(false); });
            s.Closeup<Closeup>(6);
            shelf = s.Closeup<Closeup5_7>(7, 0, c => s.Pickable(c, "circleItem", "Level5Circle"));
            exit = s.Closeup<Closeup5_8>(8, 0, c => s.Tap(c, "door"));
            circleLock = s.Closeup<Closeup5_9>(9, 8, c =>
            {
                c.elipseHider.SetActive(false);
                c.button.SetActive(false);
                s.Part<UseTarget>(Fixture.Areas(c).transform, "door", u => { u.main = c; u.id = "Level5Circle"; });
                hider = Slide(s, c, "hider", -2, 4, -2);
                circleLeft = Slide(s, c, "circleLeft", -4, -0.75f, -2);
                circleRight = Slide(s, c, "circleRight", -6, 0.8f, 2);
                c.circleLeft = circleLeft.gameObject;
                c.circleRight = circleRight.gameObject;
            });
            s.Closeup<Closeup>(10);
            foreach (int id in new[] { 7, 8 }) s.CloseupButton(id);
        });
    }

    // A horizontal slider on its own row at y that snaps at x (where the lock pops a circle) or x + travel.
    static Slider Slide(LevelScene<Level5> s, Closeup c, string name, float y, float x, float travel)
    {
        return s.Part<Slider>(c, name, b =>
        {
            b.transform.position = new Vector3(name == "hider" ? x : 0, y, 0);
            b.direction = Slider.SliderType.Horizontal;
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
        return Fixture.Areas(c).transform.FindChild("door").gameObject;
    }

    [Fact]
    public void PlaysThroughTheCircleLockToTheExit()
    {
        Level5 level = Enter();
        Fixture.Tap("closeupBtn7");
        Fixture.Tap("circleItem");
        Fixture.Back();

        Fixture.Tap("closeupBtn8");
        Fixture.Tap("door");
        Assert.Equal(8, level.currentCloseupId);
        Fixture.Use("Level5Circle", "door");
        Assert.True(circleLock.elipseHider.activeSelf);
        Assert.False(shelf.circlePiece.activeSelf);
        Assert.False(exit.circlePiece.activeSelf);
        Assert.False(level.circlePiece.activeSelf);

        Pull(hider, -2);
        Player.Run(1);
        Pull(circleLeft, -2);
        Pull(circleRight, 2);
        Fixture.Tap("door");
        Assert.Equal(7, level.currentCloseupId);
        Player.Run(3);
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
        Assert.False(Door(circleLock).activeSelf);

        Vector3 left = circleLeft.transform.position;
        Pull(circleLeft, -2);
        Assert.Equal(left, circleLeft.transform.position);
        Pull(hider, -2);
        Assert.True(circleLock.button.activeSelf);
        Player.Run(1);
        Pull(circleRight, 2);
        Assert.False(Door(circleLock).activeSelf);
        Pull(circleLeft, -2);
        Assert.True(Door(circleLock).activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void LocksShowOpenedInTheLockView()
    {
        Level5 level = Enter();
        level.CloseupAction("lock1");
        Player.Run(0.5f);
        Assert.Equal(4, level.currentCloseupId);
        Assert.True(locks.lock1Open.activeSelf);
        Assert.False(locks.lock2Open.activeSelf);
        Fixture.Back();
        level.CloseupAction("lock2");
        Player.Run(0.5f);
        Assert.True(locks.lock1Open.activeSelf);
        Assert.True(locks.lock2Open.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ClockLiftsThenLightsUpInEveryView()
    {
        Level5 level = Enter();
        level.CloseupAction("liftClock");
        Player.Run(0.5f);
        Assert.Equal(0, level.currentCloseupId);
        Assert.False(clock.clockDown.activeSelf);
        Assert.True(clock.clockUp.activeSelf);
        Assert.True(level.clockUp.activeSelf);
        Assert.False(level.clockDown.activeSelf);
        Fixture.Back();
        level.OpenCloseup(10);
        Assert.Equal(-1, level.currentCloseupId);

        level.CloseupAction("activateClock");
        Player.Run(1);
        Assert.Equal(0, level.currentCloseupId);
        Assert.True(clock.clockGlow.activeSelf);
        Assert.True(level.clockGlow.activeSelf);
        Assert.True(clockFace.clockOn.activeSelf);
        Assert.True(clockFace.controls.activeSelf);
        level.CloseupAction("clockOpened");
        level.CloseupAction("glassRemoved");
        Assert.False(level.clockDoors.activeSelf);
        Assert.True(level.clockCrop.activeSelf);
        Assert.Empty(Player.errors);
    }
}

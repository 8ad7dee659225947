// Level 13 (the oil room): a fixture scene with the closeups the way out needs, the path to the
// exploded door, and the rules of the ring lock, the pipes and the timing locks.
using System.Linq;
using UnityEngine;
using Xunit;

public class Level13Tests
{
    /// <summary>
    /// Closeups and parts kept from Enter, so the tests can reach them directly.
    /// </summary>
    Closeup13_1 tank;
    Closeup13_2 valve;
    Closeup13_3 panel;
    Closeup13_4 pipes;
    Closeup13_5 timing;
    Closeup13_9 rings;
    RotatingPipe pipeA, pipeB, pipeC;
    GameObject btnTap;

    Level13 Enter()
    {
        return Fixture.Enter<Level13>(13, s =>
        {
            // The match target on the tank starts disabled. The path lights the match here at the
            // end.
            tank = s.Closeup<Closeup13_1>(1, 0, c =>
            {
                c.matchTapArea = s.Part<UseTarget>(c, "matchTapArea", u => { u.id = "Room13Match"; u.isEnabled = false; });
                s.Area(c, "hydrantTap");
                s.Area(c, "oilTankTap");
            });
            valve = s.Closeup<Closeup13_2>(2, 1, c =>
                c.wheel = s.Part<Rotator>(c, "wheel", r => { r.targetAngle = r.currentAngle = r.minAngle = r.maxAngle = 0; }).gameObject);
            panel = s.Closeup<Closeup13_3>(3, 0, c =>
            {
                // Six red, six yellow and six green lights. The pipe and timing tests read lights
                // by index.
                c.redLights = Lights(c, 6);
                c.yellowLights = Lights(c, 6);
                c.greenLights = Lights(c, 6);
                s.Area(c, "pipesTap");
                // "1", "2" and "4" are the taps that open the timing locks. The timing test taps
                // them and sets the lock state directly to reach the fourth.
                s.Tap(c, "1");
                s.Tap(c, "2");
                s.Tap(c, "4");
            });
            pipes = s.Closeup<Closeup13_4>(4, 3, c =>
            {
                Transform segment = Child(c.pipes, "segment");
                // A serves both combinations (right at 0 for 1, at 270 for 2); B only 1 (at 180); C only 2 (at 270).
                pipeA = Pipe(s, segment, "pipeA", true, true, 0, 270);
                pipeB = Pipe(s, segment, "pipeB", true, false, 180, 0);
                pipeC = Pipe(s, segment, "pipeC", false, true, 0, 270);
            });
            timing = s.Closeup<Closeup13_5>(5, 3, c =>
            {
                // The arrow's start x of -0.5 is where the timing test expects it to stay when the
                // lock does not respond.
                c.arrow.transform.position = new Vector3(-0.5f, -0.635f, 0);
                Child(c.lockSliders, "slider1");
                Child(c.lockSliders, "slider2");
                // btnTap is kept so the timing test can tap it directly and check whether it is
                // shown.
                btnTap = s.Area(c, "btnTap");
            });
            s.Closeup<Closeup13_6>(6, 0, c => s.Area(c, "doorTap"));
            s.Closeup<Closeup13_7>(7, 6);
            s.Closeup<Closeup13_8>(8);
            rings = s.Closeup<Closeup13_9>(9, 0, c =>
            {
                // Each ring needs one turn to bring its colour to the first three places.
                c.rotator1 = Ring(s, c, "rotator1", "teal", "teal", "yellow", "teal");
                c.rotator2 = Ring(s, c, "rotator2", "red", "red", "teal", "red");
                c.rotator3 = Ring(s, c, "rotator3", "yellow", "yellow", "red", "yellow");
                // The middle rotator and the rings use 3D colliders rather than 2D ones.
                c.middleRotator.AddComponent<BoxCollider>();
                c.middleRotator.AddComponent<MiddleRotator>();
            });
            foreach (var item in new[] { "Room13Barrel", "Room13Hose", "Room13Fitil", "Room13Match" })
                s.Pickable(s.main.transform, item, item);
            foreach (int id in new[] { 1, 3, 6, 9 }) s.CloseupButton(id);
        });
    }

    static Transform Child(GameObject parent, string name)
    {
        // Every child made here sits at local (0, 1.05, 0). The timing test expects a reset slider
        // back at y = 1.05, since the parent sits at the origin.
        Transform t = Fixture.Child(parent, name).transform;
        t.localPosition = new Vector3(0, 1.05f, 0);
        return t;
    }

    static GameObject[] Lights(Component c, int n)
    {
        // n children all named "light", in order, so a test can refer to a light by its index.
        return Enumerable.Range(0, n).Select(i => Child(c.gameObject, "light").gameObject).ToArray();
    }

    static RotatingPipe Pipe(LevelScene<Level13> s, Transform segment, string name, bool in1, bool in2, int angle1, int angle2)
    {
        return s.Part<RotatingPipe>(segment, name, p =>
        {
            p.isPartOfCombo1 = in1;
            p.isPartOfCombo2 = in2;
            p.correctAngle1 = angle1;
            p.correctAngle2 = angle2;
            p.gameObject.AddComponent<BoxCollider2D>();
        });
    }

    static GameObject Ring(LevelScene<Level13> s, Closeup c, string name, params string[] segments)
    {
        return s.Part<LockRotator>(c, name, r =>
        {
            r.gameObject.AddComponent<BoxCollider>();
            // The colour segments are children in the order given, and Colours reads them back in
            // that order.
            foreach (string colour in segments) Child(r.gameObject, colour);
        }).gameObject;
    }

    static string[] Colours(GameObject ring)
    {
        // Child names in sibling order. After one turn the ring test expects teal,teal,yellow,teal
        // to read teal,teal,teal,yellow: each turn moves the colours one place along.
        return Enumerable.Range(0, ring.transform.childCount).Select(i => ring.transform.GetChild(i).name).ToArray();
    }

    [Fact]
    public void PlaysToTheExplodedDoor()
    {
        Level13 level = Enter();
        // Tapping each pickable collects the four items the path uses.
        foreach (var item in new[] { "Room13Barrel", "Room13Hose", "Room13Fitil", "Room13Match" }) Fixture.Tap(item);

        Fixture.Tap("closeupBtn9");
        // One tap on each ring is enough to solve them, which frees the valve wheel.
        foreach (var ring in new[] { rings.rotator1, rings.rotator2, rings.rotator3 }) Fixture.Tap(ring);
        Fixture.Back();

        Fixture.Tap("closeupBtn1");
        Fixture.Use("Room13Barrel", "oilTankTap");
        Fixture.Use("Room13Hose", "oilTankTap");
        Fixture.Tap("hydrantTap");
        // The freed wheel turns to -180, which fills the barrel.
        Fixture.Tap(valve.wheel);
        Assert.Equal(-180f, valve.wheel.GetComponent<Rotator>().currentAngle);
        Assert.True(tank.barrelFull.activeSelf);
        Fixture.Back();
        Fixture.Tap("oilTankTap");
        Assert.NotNull(Fixture.Item("Room13BarrelFull"));
        Fixture.Back();

        Fixture.Tap("closeupBtn6");
        Fixture.Use("Room13BarrelFull", "doorTap");
        Fixture.Use("Room13Fitil", "doorTap");
        Fixture.Back();
        Fixture.Tap("closeupBtn1");
        // The match goes at the tank after the barrel and fuse are at the door. After three
        // seconds the test expects closeup 5.
        Fixture.Use("Room13Match", "matchTapArea");
        Player.Run(3f);
        Assert.Equal(5, level.currentCloseupId);
        Fixture.Tap("doorTap");
        Assert.Equal(13, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void RingsTurnOneAtATimeAndOpenThePumpAllInColour()
    {
        Level13 level = Enter();
        level.OpenCloseup(9);
        Player.Run(0.5f);
        GameObject ring1 = rings.rotator1, ring2 = rings.rotator2;
        // Ring 1 is tapped without a wait, so ring 2's tap lands while ring 1 is still turning;
        // ring 2 must stay unchanged.
        Player.Tap(ring1);
        Fixture.Tap(ring2);
        Assert.Equal(new[] { "teal", "teal", "teal", "yellow" }, Colours(ring1));
        Assert.Equal(new[] { "red", "red", "teal", "red" }, Colours(ring2));
        Fixture.Tap(ring1);
        Assert.Equal(new[] { "yellow", "teal", "teal", "teal" }, Colours(ring1));
        // Two turns take ring 1 to 180 degrees.
        Assert.Equal(180f, ring1.transform.localEulerAngles.z, 1);

        // The middle rotator puts ring 1 back to its start order and angle.
        Fixture.Tap(rings.middleRotator);
        Assert.Equal(new[] { "teal", "teal", "yellow", "teal" }, Colours(ring1));
        Assert.Equal(0f, ring1.transform.localEulerAngles.z, 1);
        Fixture.Tap(ring1);
        Fixture.Tap(ring2);
        // Rings 1 and 2 are right, but ring 3 is not yet, so the rings can still be tapped and the
        // wheel is still locked.
        Assert.True(ring1.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0f, valve.wheel.GetComponent<Rotator>().minAngle);
        Fixture.Tap(rings.rotator3);
        // With all three rings right, their colliders are off and the wheel can turn to -180.
        Assert.False(ring1.GetComponent<BoxCollider>().enabled);
        Assert.Equal(-180f, valve.wheel.GetComponent<Rotator>().minAngle);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void PipesCompleteOnceOneCombinationIsWhole()
    {
        Level13 level = Enter();
        Fixture.Tap("closeupBtn3");
        Fixture.Tap("pipesTap");
        Assert.True(pipeA.isRotatedCorrectly1);
        // A goes from 0 to 270: it leaves combination 1 and joins combination 2.
        Fixture.Tap(pipeA, 1.5f);
        Assert.Equal(270f, pipeA.transform.localEulerAngles.z, 1);
        Assert.False(pipeA.isRotatedCorrectly1);
        Assert.True(pipeA.isRotatedCorrectly2);
        Fixture.Tap(pipeB, 1.5f);
        // B's two taps take it from 0 to 180, right for combination 1. But A has left that
        // combination, so nothing is complete yet.
        Fixture.Tap(pipeB, 1.5f);
        Assert.True(pipeB.isRotatedCorrectly1);
        Assert.False(level.pipesPuzzleComplete);

        // C goes to 270. With A and C both at 270, combination 2 is whole and the puzzle
        // completes.
        Fixture.Tap(pipeC, 1.5f);
        Assert.True(level.pipesPuzzleComplete);
        Assert.True(panel.pipesComplete.activeSelf);
        Assert.False(Fixture.Areas(panel).transform.FindChild("pipesTap").gameObject.activeSelf);
        Assert.True(panel.yellowLights[0].activeSelf);
        Assert.True(panel.redLights[1].activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TimingLockWaitsForPipesResetsOnOvershootAndOpensTheNext()
    {
        Level13 level = Enter();
        Fixture.Tap("closeupBtn3");
        // Before the pipes are done the first lock only shows its off light, and its button does
        // not move the arrow.
        Fixture.Tap("1");
        Assert.True(timing.offLight.activeSelf);
        Fixture.Tap(btnTap);
        Assert.Equal(-0.5f, timing.arrow.transform.position.x, 3);
        Fixture.Back();

        level.CloseupAction("pipesPuzzleComplete");
        Fixture.Tap("2");
        Assert.True(timing.redLight.activeSelf);
        // The second lock shows red and hides its button while the first lock is unsolved.
        Assert.False(btnTap.activeSelf);
        Fixture.Back();
        Fixture.Tap("1");
        Assert.True(timing.yellowLight.activeSelf);

        GameObject slider1 = timing.lockSliders.transform.GetChild(0).gameObject;
        // Four quick presses overshoot the green area, so slider 1 drops back to 1.05 and the
        // state stays 0.
        for (int i = 0; i < 4; i++) Fixture.Tap(btnTap, 0.05f);
        Player.Run(1f);
        Assert.Equal(1.05f, slider1.transform.position.y, 3);
        Assert.Equal(0, level.timingPuzzleState);

        Fixture.Tap(btnTap, 0.05f);
        // Two presses, the second followed by a 1.5 s wait, land on green and open the first lock.
        // This lights green on both the lock and the panel, and yellow for the next lock.
        Fixture.Tap(btnTap, 1.5f);
        Player.Run(1f);
        Assert.Equal(1, level.timingPuzzleState);
        Assert.True(timing.greenLight.activeSelf);
        Assert.True(panel.greenLights[0].activeSelf);
        Assert.True(panel.yellowLights[1].activeSelf);
        Fixture.Back();
        Fixture.Tap("2");
        Assert.True(timing.yellowLight.activeSelf);
        Assert.True(btnTap.activeSelf);

        // The fourth lock resets too when the arrow overshoots its green area.
        level.timingPuzzleState = 3;
        Fixture.Back();
        Fixture.Tap("4");
        for (int i = 0; i < 4; i++) Fixture.Tap(btnTap, 0.05f);
        Player.Run(1f);
        Assert.Equal(1.05f, slider1.transform.position.y, 3);
        Assert.Empty(Player.errors);
    }
}

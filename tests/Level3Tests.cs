// Level 3 (the mine train): a fixture scene with the closeups the way out needs, the path to the
// train's door, and the rules of the wire and sign puzzles the path rests on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test enters level 3 afresh; Enter refills the fields below with the closeups and parts the
/// tests assert on.
/// </summary>
public class Level3Tests
{
    Closeup3_1 train;
    Closeup3_5 wires;
    Closeup3_6 signs;
    GameObject trainDoor, sideDoor, tubeItem, vinkelItem;

    Level3 Enter()
    {
        // Boots the fixture at 2 before Enter builds level 3.
        Fixture.BootAt(2);
        return Fixture.Enter<Level3>(3, s =>
        {
            train = s.Closeup<Closeup3_1>(1, 0, c =>
            {
                c.ropeMaterial = new Material();
                c.ropeTapArea = s.Part<UseTarget>(c, "ropeTapArea", u => u.id = "Level3Rope");
                s.Part<UseTarget>(c, "wheelTapArea", u => u.id = "Level3Wheel");
                s.Tap(c, "train");
                trainDoor = s.Area(c, "door");
            });
            // Closeups 2, 3 and 4 are built without a callback; their parts are added after they
            // exist.
            Closeup3_2 tube = s.Closeup<Closeup3_2>(2);
            s.Tap(tube, "puzzle");
            s.Part<UseTarget>(tube, "tubeTapArea", u => u.id = "Level3Tube");
            Closeup3_3 shelf = s.Closeup<Closeup3_3>(3);
            tubeItem = s.Pickable(shelf, "tubeItem", "Level3Tube").gameObject;
            vinkelItem = s.Pickable(shelf, "vinkelItem", "Level3Vinkel").gameObject;
            Closeup3_4 fire = s.Closeup<Closeup3_4>(4, 1);
            s.Tap(fire, "puzzle");
            s.Part<UseTarget>(fire, "fireTapArea", u => u.id = "Level3Coal");
            s.Part<Interactable>(fire, "coalTapArea");
            // Four wires with taps btn1 to btn4, and five sign rows with taps row1 to row5.
            wires = s.Closeup<Closeup3_5>(5, 4, c => c.wires = Row(s, c, "wire", "btn", 4));
            signs = s.Closeup<Closeup3_6>(6, 2, c => c.signs = Row(s, c, "sign", "row", 5));
            s.Closeup<Closeup3_7>(7, 0, c =>
            {
                sideDoor = s.Area(c, "door");
                c.rope = s.Pickable(c, "ropeItem", "Level3Rope");
                c.wheel = s.Pickable(c, "wheelItem", "Level3Wheel");
                // Rope and wheel start disabled; the play taps them only after the vinkel turn.
                c.rope.isEnabled = c.wheel.isEnabled = false;
            });
            s.Closeup<Closeup3_8>(8, 7, c =>
            {
                s.Part<UseTarget>(c, "vinkelTapArea", u => u.id = "Level3Vinkel");
                c.vinkel.SetActive(false);
                // The vinkel rotator turns from 0 down to -180 and snaps at 0, -90 and -180; the
                // play turns it the full -180.
                s.Part<Rotator>(c.vinkel.transform, "vinkela", r =>
                {
                    r.main = c;
                    r.targetAngle = r.currentAngle = 0;
                    r.minAngle = -180;
                    r.maxAngle = 0;
                    r.snap = true;
                    r.snapAngles = new float[] { 0, -90, -180 };
                });
            });
            // Closeup buttons exist only for ids 1, 2, 3 and 7.
            foreach (int id in new[] { 1, 2, 3, 7 }) s.CloseupButton(id);
        });
    }

    // n objects the puzzle shows (all on at the start) and n tap objects named tap1..tapN.
    static GameObject[] Row(LevelScene<Level3> s, Closeup c, string name, string tap, int n)
    {
        // i starts at 1, so names run from tap1 and name1. Each tap object is added before its
        // shown object, and only the shown objects are returned.
        return Enumerable.Range(1, n).Select(i =>
        {
            s.Tap(c, tap + i);
            return Fixture.Child(c.gameObject, name + i);
        }).ToArray();
    }

    /// <summary>
    /// How many times the play taps each sign row: row1 four times, row2 twice, row3 three times,
    /// row4 four times and row5 twice.
    /// </summary>
    static readonly int[] SignTaps = { 4, 2, 3, 4, 2 };

    [Fact]
    public void PlaysToTheTrainDoor()
    {
        Level3 level = Enter();
        Fixture.Tap("closeupBtn3");
        Fixture.Tap(vinkelItem);
        Fixture.Tap(tubeItem);
        Fixture.Back();

        Fixture.Tap("closeupBtn7");
        Fixture.Tap(sideDoor);
        Fixture.Use("Level3Vinkel", "vinkelTapArea");
        Fixture.Turn(Fixture.Find("vinkela"), -180);
        Player.Run(1.5f);
        // The vinkel turn opens the side door and moves to closeup 6 within 1.5 seconds.
        Assert.Equal(6, level.currentCloseupId);
        Assert.True(level.sideDoor.activeSelf);
        Fixture.Tap("ropeItem");
        Fixture.Tap("wheelItem");
        Fixture.Back();

        Fixture.Tap("closeupBtn2");
        Fixture.Use("Level3Tube", "tubeTapArea");
        Fixture.Tap("puzzle");
        for (int row = 0; row < 5; row++)
            for (int k = 0; k < SignTaps[row]; k++) Fixture.Tap("row" + (row + 1), 0.3f);
        Player.Run(2.5f);
        Assert.True(train.railsDone);

        Fixture.Tap("train");
        Fixture.Tap("puzzle");
        // From all wires on, btn4 and then btn1 solve the wires, and the train has lights.
        Fixture.Tap("btn4");
        Fixture.Tap("btn1");
        Player.Run(1.5f);
        Assert.True(train.hasLights);

        Fixture.Tap("train");
        // The coal is taken first and fed to the fire. The wheel must go on before the rope, as
        // the last test shows that the rope alone is refused.
        Fixture.Tap("coalTapArea");
        Fixture.Use("Level3Coal", "fireTapArea");
        Player.Run(1.5f);
        Fixture.Use("Level3Wheel", "wheelTapArea");
        Fixture.Use("Level3Rope", "ropeTapArea");
        Fixture.Tap("train");
        Player.Run(5.5f);
        Fixture.Tap(trainDoor);
        Assert.Equal(3, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void WiresGoOutOnlyTogether()
    {
        Level3 level = Enter();
        level.OpenCloseup(5);
        Fixture.Tap("btn2");
        // From all on, btn2 leaves only wire 4 lit; btn1 then relights wire 1.
        Assert.Equal(new[] { false, false, false, true }, wires.wires.Select(w => w.activeSelf));
        Fixture.Tap("btn1");
        Assert.Equal(new[] { true, false, false, true }, wires.wires.Select(w => w.activeSelf));
        Fixture.Tap("btn4");
        Fixture.Tap("btn3");
        Assert.Equal(new[] { true, true, false, false }, wires.wires.Select(w => w.activeSelf));
        Assert.False(level.lightsOn);
        // From wires 1 and 2 lit, btn1 completes the puzzle and the lights come on. A later btn3
        // leaves every wire dark, and the completion stays.
        Fixture.Tap("btn1", 0.1f);
        Assert.True(wires.puzzleComplete);
        Assert.True(level.lightsOn);
        Fixture.Tap("btn3", 0.1f);
        Assert.All(wires.wires, w => Assert.False(w.activeSelf));
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void SignRowsMoveOnlyOnceActivatedAndWrap()
    {
        Level3 level = Enter();
        level.OpenCloseup(6);
        GameObject row1 = signs.signs[0];
        Fixture.Tap("row1");
        // Before ActivateMe, a tap leaves row1 at y 2.64. After activation, three taps bring it to
        // 0 and a fourth to 1.32.
        Assert.Equal(2 * 1.32f, row1.transform.position.y, 3);
        signs.ActivateMe();
        for (int k = 0; k < 3; k++) Fixture.Tap("row1", 0.3f);
        Assert.Equal(0f, row1.transform.position.y, 3);
        Fixture.Tap("row1", 0.3f);
        Assert.Equal(1.32f, row1.transform.position.y, 3);
        Assert.False(level.railsMoved);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TrainNeedsEverythingAndRopeNeedsWheel()
    {
        Level3 level = Enter();
        level.OpenCloseup(1);
        Player.Run(0.5f);
        Fixture.Tap("train");
        // Tapping the train before everything is in place ends on closeup 3.
        Assert.Equal(3, level.currentCloseupId);
        level.OpenCloseup(1);
        Inventory.instance.CollectItem("Level3Rope");
        Player.Run(1);
        Fixture.Use("Level3Rope", "ropeTapArea");
        // Without the wheel, the rope is refused and stays in the inventory.
        Assert.False(train.hasRope);
        Assert.NotNull(Fixture.Item("Level3Rope"));
        Assert.Empty(Player.errors);
    }
}

// Level 15 (the train hall): a fixture scene with the eleven closeups the way out needs, the path to
// the train leaving through the melted gate, and the rules of the steam machine and the wheel.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test calls Enter, which rebuilds the scene and refills the fields below, so the fields
/// always hold the objects of the latest Enter.
/// </summary>
public class Level15Tests
{
    /// <summary>
    /// Closeups and parts kept while Enter builds the scene, so tests can tap parts that have no
    /// unique name and read state after play.
    /// </summary>
    Closeup15_5 machine;
    Closeup15_7 briefcase;
    Closeup15_8 chest;
    Closeup15_11 train;
    SwitchRotator[] rotators;
    PuzzleRing[] rings;
    Switch[] switches;
    SymbolToggle[] symbols;

    /// <summary>
    /// Builds level 15 through the fixture. Each Closeup call takes an id, a second number and a
    /// setup callback that adds the children and fields that closeup reads. Closeup buttons are
    /// added only for ids 1, 3, 6, 9, 10 and 11, so the other closeups are reached through tap
    /// areas or through direct calls in the tests.
    /// </summary>
    Level15 Enter()
    {
        return Fixture.Enter<Level15>(15, s =>
        {
            s.Closeup<Closeup15_1>(1, 0, c =>
            {
                // Both pickups start disabled; the play taps them only after every light switch in
                // closeup 2 has been tapped.
                s.Pick(c, c.hammer, "Room15Hammer").isEnabled = false;
                s.Pick(c, c.cutter, "Room15Cutter").isEnabled = false;
                s.Area(c, "puzzleTap");
            });
            s.Closeup<Closeup15_2>(2, 1, c =>
            {
                // Index 0 is the off sprite and index 1 the on sprite, in the order Sprites loads
                // them.
                c.lightSprites = Sprites();
                // Sixteen light renderers; the switch pairs below index into this array.
                c.renderers = Kids<SpriteRenderer>(c, 16);
                c.sideLights = Kids<SpriteRenderer>(c, 4).Select(r => r.gameObject).ToArray();
                // Each switch swaps a wrong light of the top half with one of the bottom half.
                rotators = new[] { new[] { 0, 8 }, new[] { 2, 10 }, new[] { 5, 12 }, new[] { 7, 14 } }.Select(p => s.Part<SwitchRotator>(c, "switch" + p[0], r =>
                {
                    r.main = c;
                    // rendererIndexes is the pair itself, for example {5, 12}, and the part's name
                    // takes the pair's first index, giving switch0, switch2, switch5 and switch7.
                    r.rendererIndexes = p;
                    // The collider gives the part a shape to be tapped on; the rings and the
                    // symbols add one as well.
                    r.gameObject.AddComponent<BoxCollider2D>();
                })).ToArray();
            });
            s.Closeup<Closeup15_3>(3, 0, c =>
            {
                // Kids names the three barrier children Transform0 to Transform2.
                c.barriers = Kids<Transform>(c, 3).Select(t => t.gameObject).ToArray();
                foreach (var n in new[] { "puzzleTap", "machineTap" }) s.Area(c, n);
            });
            // The two rings sit under c.rings, turned 72 and 144 degrees about z and named ring72
            // and ring144; the taps in the tests start from these angles.
            s.Closeup<Closeup15_4>(4, 3, c => rings = new[] { 72, 144 }.Select(a => s.Part<PuzzleRing>(c.rings.transform, "ring" + a, r =>
            {
                r.main = c;
                r.transform.localEulerAngles = new Vector3(0, 0, a);
                r.gameObject.AddComponent<BoxCollider2D>();
            })).ToArray());
            machine = s.Closeup<Closeup15_5>(5, 3, c =>
            {
                // Two pressure arrows; the steam test reads their value fields.
                c.arrows = Kids<PressureArrow>(c, 2);
                // Four switches named switch0 to switch3. The tests tap only the first three, and
                // the steam test expects the fourth to be disabled once the machine completes.
                c.switches = switches = Enumerable.Range(0, 4).Select(i => s.Part<Switch>(c, "switch" + i, w =>
                {
                    w.parent = c;
                    w.sprites = Sprites();
                    w.gameObject.AddComponent<SpriteRenderer>();
                })).ToArray();
                // The bar turns between -40 and 40 and starts at 0; the tests turn it by 40, its
                // upper bound.
                c.handleBar = s.Part<Rotator>(c, "handleBar", r => { r.minValue = -40; r.maxValue = 40; r.targetAngle = r.currentAngle = 0; });
                s.Area(c, "plugTap");
            });
            s.Closeup<Closeup15_6>(6, 0, c =>
            {
                // The turret starts disabled; the play taps laserGun only after the chest code has
                // been entered.
                s.Pick(c, c.laserGun, "Room15Turret").isEnabled = false;
                foreach (var n in new[] { "controlsTap", "chestTap" }) s.Area(c, n);
            });
            briefcase = s.Closeup<Closeup15_7>(7, 6, c =>
            {
                // Each pair is a briefcase object and the inventory id it gives. All three start
                // disabled, and the play taps them only after cutting and tapping the cover.
                foreach (var (go, id) in new[] { (c.powderCup, "Room15CupPowder"), (c.brush, "Room15Brush"), (c.magnifier, "Room15Magnifier") })
                    s.Pick(c, go, id).isEnabled = false;
                // The lever can only slide down. yMax is its starting y and yMin is two units
                // lower, which matches the two-unit downward drag in the play. It starts disabled,
                // and the steam test expects it to be enabled once the machine completes.
                s.On<Slider>(c, c.barrierLever, l => { l.isEnabled = false; l.yMin = (l.yMax = l.transform.position.y) - 2; });
                s.Area(c, "briefCaseCover");
            });
            chest = s.Closeup<Closeup15_8>(8, 6, c =>
            {
                // Three text boxes for the code; the play enters three digits, 6, 2 and 7, through
                // the tap objects key0 to key9 under puzzleTaps.
                c.textBoxes = Kids<Text>(c, 3);
                for (int d = 0; d < 10; d++) s.Tap(c.puzzleTaps, "key" + d);
            });
            s.Closeup<Closeup15_9>(9, 0, c => s.Area(c, "turretTap"));
            s.Closeup<Closeup15_10>(10, 0, c =>
            {
                // The symbols start hidden.
                c.symbols.SetActive(false);
                symbols = Enumerable.Range(0, 4).Select(i => s.Part<SymbolToggle>(c.symbols.transform, "symbol" + i, t =>
                {
                    t.main = c;
                    t.gameObject.AddComponent<BoxCollider2D>();
                })).ToArray();
                // Four light columns with two children each; the arrays Kids returns here are not
                // kept.
                foreach (var col in Kids<Transform>(c.lights.transform, 4)) Kids<Transform>(col, 2);
                s.Area(c, "padlockTap");
                // contactsTap starts inactive; the play taps it only after the padlock and symbol
                // steps.
                s.Area(c, "contactsTap").SetActive(false);
            });
            train = s.Closeup<Closeup15_11>(11, 0, c =>
                s.On<Rotator>(c, c.wheel, r => { r.isEnabled = false; r.targetAngle = r.currentAngle = 0; }));
            // The steam cap lies in the main view, outside any closeup.
            s.Pickable(s.main.transform, "steamCap", "Room15SteamCap");
            foreach (int id in new[] { 1, 3, 6, 9, 10, 11 }) s.CloseupButton(id);
        });
    }

    /// <summary>
    /// Loads a new pair of sprites on each call, ordered off then on.
    /// </summary>
    static Sprite[] Sprites() => new[] { Resources.Load<Sprite>("off"), Resources.Load<Sprite>("on") };

    /// <summary>
    /// Makes n children named by the type name plus an index, for example SpriteRenderer0 to
    /// SpriteRenderer15 when n is 16. For Transform it returns the child's own transform, because a
    /// GameObject already has one and AddComponent cannot add a second. The double cast is needed
    /// because C# will not cast Transform straight to T.
    /// </summary>
    static T[] Kids<T>(Component parent, int n) where T : Component
    {
        return Enumerable.Range(0, n).Select(i =>
        {
            var go = Fixture.Child(parent.gameObject, typeof(T).Name + i);
            return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
        }).ToArray();
    }

    [Fact]
    public void PlaysToTheTrainLeavingThroughTheMeltedGate()
    {
        Level15 level = Enter();
        Fixture.Tap("closeupBtn1");
        Fixture.Tap("puzzleTap");
        foreach (var r in rotators) Fixture.Tap(r);
        // currentCloseupId must be 0 right after the fourth switch, with no wait in between.
        Assert.Equal(0, level.currentCloseupId);
        foreach (var n in new[] { "hammer", "cutter" }) Fixture.Tap(n);
        Fixture.Back();

        Fixture.Tap("closeupBtn10");
        Fixture.Use("Room15Hammer", "padlockTap");
        for (int i = 0; i < 3; i++) Fixture.Tap("padlockTap");
        // Symbols 0 and 1 are tapped once each, and symbols 2 and 3 twice each, before the
        // contacts are tapped.
        foreach (int i in new[] { 0, 1, 2, 2, 3, 3 }) Fixture.Tap(symbols[i]);
        Fixture.Tap("contactsTap", 5);
        Assert.Equal(-1, level.currentCloseupId);

        Fixture.Tap("closeupBtn6");
        Fixture.Tap("controlsTap");
        Fixture.Use("Room15Cutter", "briefCaseCover");
        foreach (var n in new[] { "briefCaseCover", "powderCup", "brush", "magnifier" }) Fixture.Tap(n);
        // Selecting the brush and then the powder cup yields the Room15BrushPowder item that the
        // chest step uses, although neither selection picks it up directly.
        Fixture.Select("Room15Brush");
        Fixture.Select("Room15CupPowder");
        Fixture.Back();
        Fixture.Tap("chestTap");
        Fixture.Use("Room15BrushPowder", "key0");
        Assert.True(chest.powder.activeSelf);
        // After key0 is dusted, the three digit keys fill the three text boxes.
        foreach (var k in new[] { "key6", "key2", "key7" }) Fixture.Tap(k);
        Player.Run(1);
        Fixture.Tap("laserGun");
        Fixture.Back();

        Fixture.Tap("closeupBtn9");
        Fixture.Use("Room15Turret", "turretTap");
        Fixture.Use("Room15Magnifier", "turretTap");
        Fixture.Tap("turretTap", 4);
        // After the turret and the magnifier are used and the area is tapped, the laser must be
        // active and arcing, and the train's door cover must be hidden.
        Assert.True(level.laser.useArc && level.laser.gameObject.activeSelf && !train.doorCover.activeSelf);

        Fixture.Tap("steamCap");
        Fixture.Tap("closeupBtn3");
        Fixture.Tap("puzzleTap");
        Fixture.Tap(rings[0]);
        Fixture.Tap(rings[1]);
        Fixture.Tap(rings[1], 3);
        Fixture.Tap("machineTap");
        Fixture.Use("Room15SteamCap", "plugTap");
        foreach (int i in new[] { 0, 1, 2 }) Fixture.Tap(switches[i]);
        // Turning the bar to its upper bound of 40 and running 3 has to end on closeup 2.
        Fixture.Turn(machine.handleBar.gameObject, 40);
        Player.Run(3);
        Assert.Equal(2, level.currentCloseupId);
        Fixture.Back();

        Fixture.Tap("closeupBtn6");
        Fixture.Tap("controlsTap");
        // The drag of -2 takes the lever from yMax to yMin, its full travel.
        Fixture.Drag(briefcase.barrierLever, new Vector3(0, -2, 0));
        Player.Run(5);
        Fixture.Back();
        Fixture.Tap("closeupBtn11");
        // -400 is more than a full turn, well past the half turn the wheel test shows is enough.
        Fixture.Turn(train.wheel, -400);
        Player.Run(9);
        // The saved record equals this level's number once the train has left.
        Assert.Equal(15, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void RingsThatStopAHairBelowZeroStillOpenTheMachine()
    {
        Level15 level = Enter();
        rings[0].transform.localEulerAngles = new Vector3(0, 0, 71.6f);
        level.OpenCloseup(4);
        Fixture.Tap(rings[0]);
        Fixture.Tap(rings[1]);
        Fixture.Tap(rings[1], 2);
        Assert.Equal(2, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void SteamMachineWantsBothPressuresInRangeAndCompletesOnce()
    {
        Level15 level = Enter();
        Fixture.Tap("steamCap");
        // Sends the rings' completion action directly, so this test does not have to solve the
        // rings.
        level.CloseupAction("ringsPuzzlecomplete");
        Player.Run(2.5f);
        Fixture.Tap("machineTap");
        foreach (int i in new[] { 0, 1, 2 }) Fixture.Tap(switches[i]);
        // Three switches set the first arrow to 28 and leave the second at 0. Fitting the cap then
        // brings the second arrow to 21. Both values lie outside 23 to 27, so the machine is not
        // yet complete.
        Assert.Equal((28f, 0f), (machine.arrows[0].value, machine.arrows[1].value));
        Fixture.Use("Room15SteamCap", "plugTap");
        Assert.Equal((28f, 21f), (machine.arrows[0].value, machine.arrows[1].value));
        Assert.Equal(4, level.currentCloseupId);

        int arrivals = 0;
        // Counts OpenCloseup events for id 3 while the bar turns, to show that completion opens
        // that closeup exactly once over five seconds of play.
        EventManager.OnLevelEvent += (t, l, id) => arrivals += t == EventManager.LevelEventType.OpenCloseup && (int)id == 3 ? 1 : 0;
        Fixture.Turn(machine.handleBar.gameObject, 40);
        Player.Run(5);
        // After the 40-degree turn both arrows must lie within 23 to 27.
        Assert.All(machine.arrows, a => Assert.InRange(a.value, 23, 27));
        Assert.Equal(1, arrivals);
        Assert.False(switches[3].isEnabled || machine.handleBar.isEnabled);
        Assert.True(briefcase.barrierLever.GetComponent<Slider>().isEnabled);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void WheelWaitsForBarrierAndGateThenStartsTheTrainPastHalfATurn()
    {
        Level15 level = Enter();
        Rotator wheel = train.wheel.GetComponent<Rotator>();
        // Lowering the barrier alone is not enough: the -400 turn below must leave the wheel at 0.
        level.CloseupAction("lowerBarrier");
        Player.Run(5);
        level.OpenCloseup(11);
        Fixture.Turn(train.wheel, -400);
        Assert.Equal(0f, wheel.currentAngle);
        level.CloseupAction("startMeltingDoor");
        Player.Run(3);
        Fixture.Tap("closeupBtn11");
        // -120 is less than half a turn, so the wheel stays enabled and the back button stays
        // visible. A further -200 brings the total to -320, past -180, which starts the train,
        // disables the wheel and hides the back button.
        Fixture.Turn(train.wheel, -120);
        Assert.True(wheel.isEnabled && LevelUI.instance.backButton.activeSelf);
        Fixture.Turn(train.wheel, -200);
        Assert.False(wheel.isEnabled || LevelUI.instance.backButton.activeSelf);
        Assert.Empty(Player.errors);
    }
}

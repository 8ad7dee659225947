// Level 12 (the forge): a fixture scene with what the way out needs (the pressure handles, the gear
// ring, the box lock's sliders, the lava, the press and the exit's cog lock), the path to the exit,
// and the rules of the handles, the gears, the sliders, the press, the cog lock and the random lights.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Level12Tests
{
    /// <summary>
    /// Indices of the four gears on the ring around gear 0, in the order of their start angles 0,
    /// 60, 180 and 240 and of targetPositions.
    /// </summary>
    static readonly int[] ring = { 15, 17, 12, 16 };

    static Level12 Enter()
    {
        return Fixture.Enter<Level12>(12, s =>
        {
            // Three blank lights in the main view, all off at the start. The random light test
            // expects one or two of them to be on at any time.
            s.level.lights = Fixture.Blanks(s.main.transform, "light", 3);
            foreach (GameObject l in s.level.lights) l.SetActive(false);
            foreach (int b in new[] { 1, 3, 4, 6, 8 }) s.CloseupButton(b);
            // The three pickables in the main view give the items "Room12BucketNoPicker",
            // "Room12Picker" and "Room12Belt".
            foreach (string n in new[] { "BucketNoPicker", "Picker", "Belt" }) s.Pickable(s.main.transform, n, "Room12" + n);
            s.Closeup<Closeup12_1>(1, 0, c => Taps(s, c, "exitTap", "mainCamTap"));
            s.Closeup<Closeup12_2>(2, 1, c =>
            {
                Taps(s, c, "cogTap", "buttonTap");
                for (int i = 0; i < 3; i++) Fixture.Child(c.cogs, "cog");
                // The cover starts at x = 2.2. The cog lock test expects it back over the button
                // after the cogs reset.
                c.buttonCover.transform.position = new Vector3(2.2f, 0, 0);
                c.rodStartPosition = new Vector3[2];
                c.buttons = Enumerable.Range(1, 3).Select(i => s.Part<Slider>(c, "button" + i, b =>
                {
                    b.doUpdate = false; // it turns its cog only while held
                    b.direction = Slider.SliderType.Horizontal;
                    // Each button slider can travel one unit to the right of where it starts.
                    b.xMax = (b.xMin = b.transform.position.x) + 1;
                }).gameObject).ToArray();
            });
            s.Closeup<Closeup12_3>(3, 0, c => Taps(s, c, "lavaTap"));
            s.Closeup<Closeup12_4>(4, 0, c =>
            {
                Taps(s, c, "puzzleTap", "beltTap", "lavaBucket", "moldTap", "switch");
                // The rotators and the belt get a one-frame animation loaded from Resources, so
                // that they have something to play.
                foreach (GameObject g in new[] { c.bigRotator, c.smallRotator, c.belt })
                    g.AddComponent<SpriteAnim>().AnimationSets = new[] { new AnimSpriteSet { Anim_Sprites = new[] { Resources.Load<Sprite>("Level12/frame") } } };
                c.belt.SetActive(false);
                Interactable key = c.key.AddComponent<Interactable>();
                // The key starts disabled. The press test expects it to be enabled only after a
                // working press run.
                key.interactableType = Interactable.InteractableType.Pickable; key.id = "Room12Cog"; key.enabled = false;
            });
            // Gear 0 in the middle, the four that count round it; two turns bring each to a target.
            s.Closeup<Closeup12_5>(5, 4, c =>
            {
                c.gears = Enumerable.Range(0, 18).Select(i => s.Part<Gear12>(c, "gear" + i, g =>
                {
                    g.main = c;
                    int k = Array.IndexOf(ring, i);
                    // Gear 0 sits in the centre, and the four ring gears sit at radius 1.2 at the
                    // angles listed in ring order. Every other gear is parked out of the way at
                    // (10 + i, 9).
                    g.transform.localPosition = i == 0 ? Vector3.zero : k >= 0 ? At(new[] { 0, 60, 180, 240 }[k]) : new Vector3(10 + i, 9, 0);
                    // Only the centre and the ring gears get colliders, so only they can be found
                    // and tapped.
                    if (i == 0 || k >= 0) g.gameObject.AddComponent<BoxCollider2D>();
                })).ToArray();
                // Each turn moves the ring gears 60 degrees anticlockwise. For example, gear 15
                // goes from 0 to 120 degrees and gear 16 from 240 to 360, which is 0, so two turns
                // bring every ring gear to its target.
                c.targetPositions = new[] { At(120), At(180), At(300), At(0) };
            });
            s.Closeup<Closeup12_6>(6, 0, c =>
            {
                Taps(s, c, "puzzleTap", "boxTap");
                for (int i = 0; i < 4; i++) Fixture.Child(c.boxes, "box");
                // The hint and the cog mold start hidden. The path picks them up after opening the
                // boxes and solving the sliders.
                c.hint = s.Pickable(c, "hint", "Room12HintCircles").gameObject;
                c.cogMold = s.Pickable(c, "moldPick", "Room12CogMold").gameObject;
                c.hint.SetActive(false);
                c.cogMold.SetActive(false);
            });
            s.Closeup<Closeup12_7>(7, 6, c =>
            {
                for (int i = 0; i < 16; i++)
                    s.Part<LockSlider>(c.sliders.transform, "slider" + i, l => { l.main = c; l.id = i / 2; l.gameObject.AddComponent<BoxCollider2D>(); });
            });
            s.Closeup<Closeup12_8>(8, 0, c => { Taps(s, c, "pressureTap"); c.smoke = Fixture.Blanks(c, "smoke", 4); });
            s.Closeup<Closeup12_9>(9, 8, c =>
            {
                c.smoke = Fixture.Blanks(c, "smoke", 4);
                // Three handles, "handle0" to "handle2", each starting at angle 0.
                c.rotators = Enumerable.Range(0, 3).Select(i => s.Part<Rotator>(c.handles.transform, "handle" + i, r => { r.main = c; r.targetAngle = r.currentAngle = 0; })).ToArray();
            });
        });
    }

    static void Taps(LevelScene<Level12> s, Closeup c, params string[] names)
    {
        foreach (string n in names) s.Area(c, n);
    }

    static Vector3 At(float degrees)
    {
        // The angle is measured in degrees, anticlockwise from +x, on a circle of radius 1.2. For
        // example, At(60) is about (0.6, 1.039, 0).
        double a = degrees * Math.PI / 180;
        return new Vector3(1.2f * (float)Math.Cos(a), 1.2f * (float)Math.Sin(a), 0);
    }

    /// <summary>The tappable object of that name that is on screen now.</summary>
    static GameObject Find(string name)
    {
        // FindObjectsOfTypeAll also returns inactive objects, so only colliders that are enabled
        // and active in the hierarchy count. Where several share a name, the last one is used. If
        // none matches, Last throws.
        return Resources.FindObjectsOfTypeAll<BoxCollider2D>().Last(b => b.name == name && b.enabled && b.gameObject.activeInHierarchy).gameObject;
    }

    static void Tap(string name, float wait = 1f) { Fixture.Tap(Find(name), wait); }

    static void Use(string item, string tap) { Fixture.Select(item); Tap(tap); }

    static void Hold(string name, float seconds)
    {
        // The press lands on the object's screen point and is held for the given time, which moves
        // a button slider only while it is held.
        Player.Press(Player.ScreenPoint(Find(name)));
        Player.Run(seconds);
        Player.Release();
    }

    static void Handles(params float[] turns)
    {
        // Handle i is turned by turns[i]; the two seconds that follow let the handles and the
        // smoke settle.
        for (int i = 0; i < turns.Length; i++) Fixture.Turn(Find("handle" + i), turns[i]);
        Player.Run(2);
    }

    /// <summary>
    /// Puts items straight into the inventory, without picking them up in the scene.
    /// </summary>
    static void Collect(params string[] items) { foreach (string i in items) Inventory.instance.CollectItem(i, new Vector2(), true); }

    [Fact]
    public void PlaysThroughTheForgeToTheExit()
    {
        Enter();
        Tap("BucketNoPicker"); Tap("Picker"); Tap("Belt");
        // Selecting the bucket and then the picker gives Room12BucketEmpty, which the next steps
        // fill at the lava.
        Fixture.Select("Room12BucketNoPicker");
        Fixture.Select("Room12Picker");
        Tap("closeupBtn3");
        Use("Room12BucketEmpty", "lavaTap");
        Fixture.Back();
        Tap("closeupBtn6");
        // Four box taps, 0.7 s apart, open the boxes and show the hint.
        for (int i = 0; i < 4; i++) Tap("boxTap", 0.7f);
        Tap("hint");
        Tap("puzzleTap");
        // Tapping the sliders in order opens each matching pair in turn (0 with 1, 2 with 3, and
        // so on).
        for (int i = 0; i < 16; i++) Tap("slider" + i, 0.6f);
        Player.Run(2);
        Tap("moldPick");
        Fixture.Back();
        Tap("closeupBtn8");
        Tap("pressureTap");
        // These handle turns open the pressure. The handle test shows that -5 on the third handle
        // is not enough.
        Handles(100, -100, -30);
        Tap("puzzleTap");
        Tap("gear0");
        // The three-second wait lets the second gear turn finish. Together the two turns solve the
        // gears.
        Tap("gear0", 3);
        Use("Room12Belt", "beltTap");
        Use("Room12BucketFull", "lavaBucket");
        Use("Room12CogMold", "moldTap");
        // The switch waits seven seconds for the press run, after which the key can be picked up.
        Tap("switch", 7);
        Tap("key");
        Fixture.Back();
        Tap("closeupBtn1");
        Tap("exitTap");
        Use("Room12Cog", "cogTap");
        // The three hold times turn the three cogs of the exit lock.
        Hold("button1", 1f); Hold("button2", 0.9f); Hold("button3", 0.5f);
        Tap("buttonTap");
        Tap("exitTap");
        Assert.Equal(12, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheHandlesOpenThePressureOnlyAllWithinTwentyDegrees()
    {
        Level12 level = Enter();
        Tap("closeupBtn8");
        Tap("pressureTap");
        Handles(100, -100, -5);
        // After these turns only the fourth smoke shows, and the closeup stays on 8.
        Assert.Equal(new[] { false, false, false, true }, Closeup12_8.instance.smoke.Select(g => g.activeSelf));
        Assert.Equal(8, level.currentCloseupId);
        // A further -10 on the third handle, -15 in all, opens the pressure. The test expects
        // closeup 3 after that.
        Fixture.Turn(Find("handle2"), -10);
        Player.Run(2);
        Assert.Equal(3, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void EachRandomLightGoesOutTwoSecondsAfterItLastCameOn()
    {
        Level12 level = Enter();
        // Three seconds let the first lights come on.
        Player.Run(3);
        for (int f = 0; f < 10 * 60; f++)
        {
            Player.Frame();
            Assert.True(level.currentLight.activeSelf);
            // The current light is on in every frame, and one or two lights are lit at once,
            // because each stays on for two seconds after it last came on.
            Assert.InRange(level.lights.Count(l => l.activeSelf), 1, 2);
        }
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void GearsTurnRoundTheTappedOneAndASecondTapWaitsForTheFirst()
    {
        Level12 level = Enter();
        level.OpenCloseup(5);
        Tap("gear0", 0.2f);
        // The second tap comes 0.2 s into the first turn, so it is ignored. Only one 60-degree
        // step happens, which takes gear 15 from 0 to 60 degrees.
        Tap("gear0", 2);
        Assert.True(Vector3.Distance(At(60), Closeup12_5.instance.gears[15].transform.localPosition) < 0.01f);
        Assert.Equal(4, level.currentCloseupId);
        // The next tap makes the second step, which finishes the puzzle; the test expects closeup
        // 3 after it.
        Tap("gear0", 3);
        Assert.Equal(3, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ThePressSwitchSpringsBackUntilSteamBeltLavaAndMoldAreIn()
    {
        Level12 level = Enter();
        Collect("Room12Belt", "Room12BucketFull", "Room12CogMold");
        level.OpenCloseup(4);
        Use("Room12Belt", "beltTap");
        // Before the gears are solved the belt is not accepted, so it is still in the inventory.
        Assert.NotNull(Fixture.Item("Room12Belt"));
        Use("Room12BucketFull", "lavaBucket");
        Use("Room12CogMold", "moldTap");
        level.CloseupAction("GearsPuzzleComplete");
        Use("Room12Belt", "beltTap");
        // Steam is still missing, so the switch springs back and the key stays disabled.
        Tap("switch", 4);
        Assert.False(Closeup12_4.instance.key.GetComponent<Interactable>().enabled);
        level.CloseupAction("pressurePuzzleComplete");
        Tap("switch", 4);
        Assert.True(Closeup12_4.instance.key.GetComponent<Interactable>().enabled);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void LockSlidersStayOpenOnlyInMatchingPairs()
    {
        Level12 level = Enter();
        level.OpenCloseup(7);
        GameObject[] sliders = new[] { "slider0", "slider1", "slider2", "slider4" }.Select(Fixture.Find).ToArray();
        float[] y = sliders.Select(g => g.transform.position.y).ToArray();
        // Slider 0 is tapped, then slider 2 with a different id, and slider 4 follows without a
        // wait. After 1.5 s all three must be back at their start heights.
        Tap("slider0"); Tap("slider2", 0.2f);
        Player.Tap(sliders[3]);
        Player.Run(1.5f);
        Assert.All(new[] { 0, 2, 3 }, i => Assert.Equal(y[i], sliders[i].transform.position.y, 3));
        Tap("slider0"); Tap("slider1");
        // Sliders 0 and 1 share id 0, so slider 0 stays 0.7 above where it started.
        Assert.Equal(y[0] + 0.7f, sliders[0].transform.position.y, 3);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheCogLockTurnsOnlyWithTheCogInAndResetsWhenACogRollsOut()
    {
        Level12 level = Enter();
        Collect("Room12Cog");
        level.OpenCloseup(2);
        Player.Run(1);
        Transform cog1 = Closeup12_2.instance.cogs.transform.GetChild(0);
        Hold("button1", 1f);
        // Without the cog in the lock, holding the button leaves the cog at 0 degrees.
        Assert.Equal(0, cog1.eulerAngles.z, 3);
        Use("Room12Cog", "cogTap");
        Hold("button1", 1f);
        // With the cog in, one second of holding turns the cog somewhere between 150 and 200
        // degrees.
        Assert.InRange(cog1.eulerAngles.z, 150, 200);
        Player.Run(3.5f);
        // After 3.5 s without the full combination the cog is back at 0, which the test name calls
        // a cog rolling out.
        Assert.Equal(0, cog1.eulerAngles.z, 3);
        Hold("button1", 1f); Hold("button2", 0.9f); Hold("button3", 0.5f);
        // The button is looked up before the wait, because it may no longer be found once the
        // cover is back.
        GameObject button = Find("buttonTap");
        Player.Run(3);
        Player.Tap(button);
        Player.Run(1);
        Assert.Equal(1, level.currentCloseupId); // the cover is back over the button
        Assert.Empty(Player.errors);
    }
}

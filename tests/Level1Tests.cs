using UnityEngine;
using Xunit;

public class Level1Tests
{
    // The scene's objects the player touches. Tutorial.cs names the item ids; which view holds each pickup is the fixture's choice.
    GameObject gear, handleItem, panelDoor, door1, puzzle2, slider6, gearRound, wheelBroken, wheelTapArea, slider5, dial, voltage,
        metalSlider, lever, handleTapArea, handle, door4;

    Level1 Enter()
    {
        return Fixture.Enter<Level1>(1, s =>
        {
            s.level.electricityEffects = new GameObject[0];
            gear = s.Pickable(s.main.transform, "gearSmall", "Level1Gear").gameObject;
            s.Closeup<Closeup1_1>(1, 0, c =>
            {
                c.panels = Blanks(c, 5);
                handleItem = s.Pickable(c, "handle", "Level1Handle").gameObject;
                panelDoor = s.Part<Interactable>(c, "panelDoor").gameObject;
                door1 = Area(s, c, "door");
            });
            s.Closeup<Closeup1_2>(2, 0, c => { c.panels = Blanks(c, 5); puzzle2 = Area(s, c, "puzzle"); });
            s.Closeup<Closeup1_3>(3, 0, c =>
            {
                metalSlider = Slide(s, c, "metalSlider", Slider.SliderType.Vertical, -1, false).gameObject;
                c.metalSlider = metalSlider;
                c.lever = Slide(s, c, "lever", Slider.SliderType.Horizontal, 1, false);
                lever = c.lever.gameObject;
            });
            s.Closeup<Closeup1_4>(4, 0, c =>
            {
                c.doorParts = new GameObject[0];
                handleTapArea = c.handleTapArea = s.Part<UseTarget>(c, "handleTapArea", u => u.id = "Level1HandleGear").gameObject;
                handle = c.handle = s.Part<Rotator>(c, "rotateHandle", r => r.maxValue = 1800).gameObject;
                handle.SetActive(false);
                door4 = Area(s, c, "door");
            });
            s.Closeup<Closeup1_5>(5, 1, c =>
            {
                wheelBroken = c.wheelBroken = s.Part<Interactable>(c, "wheelBroken").gameObject;
                wheelTapArea = c.wheelTapArea = s.Part<UseTarget>(c, "wheelTapArea", u => u.id = "Level1RoundGear").gameObject;
                slider5 = c.slider = Slide(s, c, "slider", Slider.SliderType.Horizontal, 1, true).gameObject;
                dial = c.dial = s.Part<Rotator>(c, "dial", r =>
                {
                    r.targetAngle = r.currentAngle = 0;
                    r.minAngle = -20;
                    r.snap = true;
                    r.snapAngles = new float[1];
                }).gameObject;
                dial.transform.position = slider5.transform.position - Vector3.up;
                voltage = c.voltage;
            });
            s.Closeup<Closeup1_6>(6, 2, c =>
            {
                c.gear = s.Pickable(c, "gearRound", "Level1RoundGear");
                gearRound = c.gear.gameObject;
                slider6 = s.Part<Slider>(c, "slider", sl =>
                {
                    sl.direction = Slider.SliderType.Horizontal;
                    sl.xMin = sl.transform.position.x - 1;
                    sl.xMax = sl.xMin + 2;
                }).gameObject;
                new GameObject("doorLeft").transform.SetParent(c.transform);
                new GameObject("doorRight").transform.SetParent(c.transform);
            });
            for (int i = 1; i <= 4; i++) s.CloseupButton(i);
        });
    }

    internal static GameObject[] Blanks(Component parent, int n)
    {
        var list = new GameObject[n];
        for (int i = 0; i < n; i++) { list[i] = new GameObject("panel" + i); list[i].transform.SetParent(parent.transform); }
        return list;
    }

    internal static GameObject Area<T>(LevelScene<T> s, Closeup c, string name) where T : Level
    {
        return s.Tap(c.transform.FindChild("TapAreas").gameObject, name);
    }

    // A slider at its start: it runs the travel from there along its axis and snaps to either end.
    internal static Slider Slide<T>(LevelScene<T> s, Closeup c, string name, Slider.SliderType type, float travel, bool on) where T : Level
    {
        return s.Part<Slider>(c, name, sl =>
        {
            Vector3 p = sl.transform.position;
            float a = type == Slider.SliderType.Horizontal ? p.x : p.y;
            sl.direction = type;
            sl.xMin = sl.yMin = System.Math.Min(a, a + travel);
            sl.xMax = sl.yMax = System.Math.Max(a, a + travel);
            sl.snap = true;
            sl.snapPositions = new[] { a, a + travel };
            sl.isEnabled = on;
        });
    }

    // Drags the object by a world offset and holds it there a moment before letting go.
    internal static void Drag(GameObject go, float x, float y = 0)
    {
        Vector3 a = Player.ScreenPoint(go);
        Player.Press(a);
        Player.Move(Camera.main.WorldToScreenPoint(Camera.main.ScreenToWorldPoint(a) - new Vector3(-x, -y, 0)));
        Player.Run(0.5f);
        Player.Release();
        Player.Run(1);
    }

    internal static void Tap(GameObject go) { Player.Tap(go); Player.Run(1); }

    // Turns a dial by pressing on it and circling the pointer round its centre (positive: counter-clockwise).
    internal static void Turn(GameObject go, float degrees)
    {
        Vector3 c = Player.ScreenPoint(go);
        Player.Press(c);
        int n = (int)System.Math.Ceiling(Mathf.Abs(degrees) / 10);
        for (int i = 0; i <= n; i++)
        {
            float a = degrees * i / n * Mathf.Deg2Rad;
            Player.Move(new Vector3(c.x + Mathf.Cos(a) * 60, c.y + Mathf.Sin(a) * 60, c.z));
        }
        Player.Release();
        Player.Run(0.5f);
    }

    // The player reads the tutorial's box to its end and taps it.
    static void Read()
    {
        Player.Run(5);
        Fixture.Click(Tutorial.instance.infoBox);
    }

    [Fact]
    public void PlaysToTheEndWithTheTutorial()
    {
        Level1 level = Enter();
        Tutorial t = Tutorial.instance;
        Read();
        Read();
        Assert.Equal(2, t.state);
        Fixture.Tap("closeupBtn1");
        Assert.Equal(3, t.state);
        Tap(handleItem);
        Fixture.Back();
        Assert.Equal(5, t.state);
        Read();
        Tap(gear);
        Fixture.Select("Level1Handle");
        Assert.Equal(7, t.state);
        Fixture.Select("Level1Gear");
        Assert.NotNull(Fixture.Item("Level1HandleGear"));
        Assert.Equal(8, t.state);
        Read();

        Fixture.Tap("closeupBtn2");
        Tap(puzzle2);
        Assert.Equal(10, t.state);
        Drag(slider6, -1);
        Drag(slider6, 2);
        Tap(gearRound);
        Assert.False(level.panelClosed.activeSelf);
        Fixture.Back();
        Fixture.Back();

        Fixture.Tap("closeupBtn1");
        Tap(panelDoor);
        Tap(door1);
        Drag(slider5, 1);
        Tap(wheelBroken);
        Assert.Equal(11, t.state);
        Fixture.Select("Level1RoundGear");
        Tap(wheelTapArea);
        Assert.Equal(13, t.state);
        Read();
        Drag(slider5, -1);
        Turn(dial, 90);
        Player.Run(2);
        Assert.Equal(-1, level.currentCloseupId);
        Assert.False(level.light.activeSelf);

        Fixture.Tap("closeupBtn3");
        Drag(metalSlider, 0, -1);
        Drag(lever, 1);
        Assert.Equal(-1, level.currentCloseupId);
        Player.Run(3);
        Fixture.Tap("closeupBtn4");
        Fixture.Select("Level1HandleGear");
        Tap(handleTapArea);
        Turn(handle, -720);
        Tap(door4);
        Assert.Equal(1, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheDialTurnsThePowerOffOnlyWithTheGearInAndOnlyOnce()
    {
        Level1 level = Enter();
        level.OpenCloseup(5);
        Turn(dial, 90);
        Assert.Equal(0f, dial.GetComponent<Rotator>().targetAngle);
        Inventory.instance.CollectItem("Level1RoundGear", default, true);
        Drag(slider5, 1);
        Tap(wheelBroken);
        Fixture.Select("Level1RoundGear");
        Tap(wheelTapArea);
        Turn(dial, 90);
        Assert.True(level.light.activeSelf);
        Drag(slider5, -1);
        Turn(dial, 90);
        Player.Run(0.6f);
        // Done once, the needle swings down to -180 and is not pulled back to the dial each frame.
        Assert.Equal(180, voltage.transform.eulerAngles.z, 1);
        Assert.False(level.light.activeSelf);
        Player.Run(1);
        Assert.Equal(-1, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheGearIsFreedOnlyWithBothDoorsDown()
    {
        Enter().OpenCloseup(6);
        Drag(slider6, -1);
        Tap(gearRound);
        Assert.Null(Fixture.Item("Level1RoundGear"));
        Assert.Equal(2, Closeup1_6.instance.panelState);
        Drag(slider6, 2);
        Tap(gearRound);
        Assert.NotNull(Fixture.Item("Level1RoundGear"));
        Assert.Equal(4, Closeup1_6.instance.panelState);
    }

    [Fact]
    public void TheHatchOpensAfterTheLeverAndAFullTurnOfTheHandle()
    {
        Level1 level = Enter();
        level.CloseupAction("leverPulled");
        Player.Run(2);
        Fixture.Tap("closeupBtn4");
        Assert.Equal(-1, level.currentCloseupId);
        Fixture.Tap("closeupBtn4");
        Assert.Equal(3, level.currentCloseupId);
        Inventory.instance.CollectItem("Level1HandleGear", default, true);
        Fixture.Select("Level1HandleGear");
        Tap(handleTapArea);
        Turn(handle, -360);
        Tap(door4);
        Assert.False(Game.levelDone);
        Turn(handle, -720);
        Tap(door4);
        Assert.True(Game.levelDone);
        Assert.Empty(Player.errors);
    }
}

/*
 * Builds level 1 as a fixture scene with six closeups and checks two things: the tutorial-led play
 * to the end, and the rules of the dial, the gear doors and the hatch handle. Enter sets up each
 * closeup's parts and keeps the objects the player touches in fields. The tests drive those fields
 * with taps, drags, turns and item selections, and Read moves the tutorial box on between steps.
 * The play asserts the tutorial state after key steps, so its steps must stay in that order.
 */
using UnityEngine;
using Xunit;

public class Level1Tests
{
    // The scene's objects the player touches. Tutorial.cs names the item ids; which view holds each pickup is the fixture's choice.
    GameObject gear, handleItem, panelDoor, door1, puzzle2, slider6, gearRound, wheelBroken, wheelTapArea, slider5, dial, voltage,
        metalSlider, lever, handleTapArea, handle, door4;

    Level1 Enter()
    {
        // Empties electricityEffects before the closeups are built. The gear pickup lies in the
        // main view, and closeup buttons exist only for ids 1 to 4.
        return Fixture.Enter<Level1>(1, s =>
        {
            s.level.electricityEffects = new GameObject[0];
            gear = s.Pickable(s.main.transform, "gearSmall", "Level1Gear").gameObject;
            s.Closeup<Closeup1_1>(1, 0, c =>
            {
                c.panels = Fixture.Blanks(c, "panel", 5);
                handleItem = s.Pickable(c, "handle", "Level1Handle").gameObject;
                panelDoor = s.Part<Interactable>(c, "panelDoor").gameObject;
                door1 = s.Area(c, "door");
            });
            s.Closeup<Closeup1_2>(2, 0, c => { c.panels = Fixture.Blanks(c, "panel", 5); puzzle2 = s.Area(c, "puzzle"); });
            s.Closeup<Closeup1_3>(3, 0, c =>
            {
                // The tests drag the metal slider one unit down and the lever one unit right.
                metalSlider = s.Slide(c, "metalSlider", Slider.SliderType.Vertical, -1, false).gameObject;
                c.metalSlider = metalSlider;
                c.lever = s.Slide(c, "lever", Slider.SliderType.Horizontal, 1, false);
                lever = c.lever.gameObject;
            });
            s.Closeup<Closeup1_4>(4, 0, c =>
            {
                c.doorParts = new GameObject[0];
                // The tap area accepts only Level1HandleGear; the handle starts inactive.
                handleTapArea = c.handleTapArea = s.Part<UseTarget>(c, "handleTapArea", u => u.id = "Level1HandleGear").gameObject;
                // The hatch test shows that a turn of -360 does not open the door, while a further
                // -720 does.
                handle = c.handle = s.Part<Rotator>(c, "rotateHandle", r => r.maxValue = 1800).gameObject;
                handle.SetActive(false);
                door4 = s.Area(c, "door");
            });
            s.Closeup<Closeup1_5>(5, 1, c =>
            {
                wheelBroken = c.wheelBroken = s.Part<Interactable>(c, "wheelBroken").gameObject;
                wheelTapArea = c.wheelTapArea = s.Part<UseTarget>(c, "wheelTapArea", u => u.id = "Level1RoundGear").gameObject;
                slider5 = c.slider = s.Slide(c, "slider", Slider.SliderType.Horizontal, 1, true).gameObject;
                dial = c.dial = s.Part<Rotator>(c, "dial", r =>
                {
                    r.targetAngle = r.currentAngle = 0;
                    r.minAngle = -20;
                    r.snap = true;
                    // snapAngles is a one-element array holding 0, so the dial has a single snap
                    // point at 0. The dial test expects targetAngle to stay at 0 after a 90-degree
                    // turn made without the gear.
                    r.snapAngles = new float[1];
                }).gameObject;
                // Moves the dial one unit below the slider, so the two parts do not sit at the
                // same position.
                dial.transform.position = slider5.transform.position - Vector3.up;
                // voltage is the needle the dial test reads, taken from the closeup's own field.
                voltage = c.voltage;
            });
            s.Closeup<Closeup1_6>(6, 2, c =>
            {
                c.gear = s.Pickable(c, "gearRound", "Level1RoundGear");
                gearRound = c.gear.gameObject;
                slider6 = s.Part<Slider>(c, "slider", sl =>
                {
                    sl.direction = Slider.SliderType.Horizontal;
                    // The range runs from one unit left to one unit right of the start. Starting
                    // at x = 0 it is -1 to 1, so the later drags of -1 and then +2 go from one end
                    // to the other.
                    sl.xMin = sl.transform.position.x - 1;
                    sl.xMax = sl.xMin + 2;
                }).gameObject;
                Fixture.Child(c.gameObject, "doorLeft");
                Fixture.Child(c.gameObject, "doorRight");
            });
            for (int i = 1; i <= 4; i++) s.CloseupButton(i);
        });
    }

    // The player reads the tutorial's box to its end and taps it.
    static void Read()
    {
        // Waits five seconds so the box has run through its text before the click.
        Player.Run(5);
        Fixture.Click(Tutorial.instance.infoBox);
    }

    [Fact]
    public void PlaysToTheEndWithTheTutorial()
    {
        Level1 level = Enter();
        Tutorial t = Tutorial.instance;
        // Two reads take the tutorial to state 2. Later steps move it to 3, 5, 7, 8, 10, 11 and
        // 13, and each of these is asserted.
        Read();
        Read();
        Assert.Equal(2, t.state);
        Fixture.Tap("closeupBtn1");
        Assert.Equal(3, t.state);
        Fixture.Tap(handleItem);
        Fixture.Back();
        Assert.Equal(5, t.state);
        Read();
        Fixture.Tap(gear);
        Fixture.Select("Level1Handle");
        Assert.Equal(7, t.state);
        Fixture.Select("Level1Gear");
        // Selecting the handle and then the gear makes the Level1HandleGear item, which closeup 4
        // later takes.
        Assert.NotNull(Fixture.Item("Level1HandleGear"));
        Assert.Equal(8, t.state);
        Read();

        Fixture.Tap("closeupBtn2");
        Fixture.Tap(puzzle2);
        Assert.Equal(10, t.state);
        Fixture.Drag(slider6, new Vector3(-1, 0), 1, 0.5f);
        Fixture.Drag(slider6, new Vector3(2, 0), 1, 0.5f);
        Fixture.Tap(gearRound);
        // Once both doors are down and the round gear is taken, panelClosed must be hidden.
        Assert.False(level.panelClosed.activeSelf);
        Fixture.Back();
        Fixture.Back();

        Fixture.Tap("closeupBtn1");
        Fixture.Tap(panelDoor);
        Fixture.Tap(door1);
        Fixture.Drag(slider5, new Vector3(1, 0), 1, 0.5f);
        Fixture.Tap(wheelBroken);
        Assert.Equal(11, t.state);
        Fixture.Select("Level1RoundGear");
        Fixture.Tap(wheelTapArea);
        Assert.Equal(13, t.state);
        Read();
        // With the gear in, moving the slider back left and turning the dial turns the power off:
        // the light goes out and the closeup closes after 2 seconds.
        Fixture.Drag(slider5, new Vector3(-1, 0), 1, 0.5f);
        Fixture.Turn(dial, 90);
        Player.Run(2);
        Assert.Equal(-1, level.currentCloseupId);
        Assert.False(level.light.activeSelf);

        Fixture.Tap("closeupBtn3");
        Fixture.Drag(metalSlider, new Vector3(0, -1), 1, 0.5f);
        Fixture.Drag(lever, new Vector3(1, 0), 1, 0.5f);
        // The closeup closes at once after the lever; the 3-second run before opening closeup 4
        // lets the level settle first.
        Assert.Equal(-1, level.currentCloseupId);
        Player.Run(3);
        Fixture.Tap("closeupBtn4");
        Fixture.Select("Level1HandleGear");
        Fixture.Tap(handleTapArea);
        Fixture.Turn(handle, -720);
        Fixture.Tap(door4);
        Assert.Equal(1, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheDialTurnsThePowerOffOnlyWithTheGearInAndOnlyOnce()
    {
        Level1 level = Enter();
        level.OpenCloseup(5);
        Fixture.Turn(dial, 90);
        // Without the gear the turn is ignored and targetAngle stays at 0.
        Assert.Equal(0f, dial.GetComponent<Rotator>().targetAngle);
        Inventory.instance.CollectItem("Level1RoundGear", default, true);
        Fixture.Drag(slider5, new Vector3(1, 0), 1, 0.5f);
        Fixture.Tap(wheelBroken);
        Fixture.Select("Level1RoundGear");
        Fixture.Tap(wheelTapArea);
        Fixture.Turn(dial, 90);
        // With the gear in but the slider still to the right, the dial leaves the light on.
        Assert.True(level.light.activeSelf);
        Fixture.Drag(slider5, new Vector3(-1, 0), 1, 0.5f);
        Fixture.Turn(dial, 90);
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
        Fixture.Drag(slider6, new Vector3(-1, 0), 1, 0.5f);
        Fixture.Tap(gearRound);
        Assert.Null(Fixture.Item("Level1RoundGear"));
        // With only one door down, tapping the gear gives nothing and panelState is 2; with both
        // doors down the gear is collected and panelState reaches 4.
        Assert.Equal(2, Closeup1_6.instance.panelState);
        Fixture.Drag(slider6, new Vector3(2, 0), 1, 0.5f);
        Fixture.Tap(gearRound);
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
        // After leverPulled, the first tap on closeupBtn4 leaves currentCloseupId at -1, and only
        // the second tap opens closeup 3.
        Assert.Equal(-1, level.currentCloseupId);
        Fixture.Tap("closeupBtn4");
        Assert.Equal(3, level.currentCloseupId);
        Inventory.instance.CollectItem("Level1HandleGear", default, true);
        Fixture.Select("Level1HandleGear");
        Fixture.Tap(handleTapArea);
        // A -360 turn is too little: the door tap leaves the level unfinished until the handle has
        // been turned a further -720.
        Fixture.Turn(handle, -360);
        Fixture.Tap(door4);
        Assert.False(Game.levelDone);
        Fixture.Turn(handle, -720);
        Fixture.Tap(door4);
        Assert.True(Game.levelDone);
        Assert.Empty(Player.errors);
    }
}

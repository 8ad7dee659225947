/*
 * Builds level 2 with seven closeups and checks the play to the door, along with the rules of the
 * meters, the sliders and the door start. Enter keeps the touched parts in fields. Meter sets one
 * of three meters by tapping it, turning the lever in closeup 2 that all three share, and going
 * back. The last test shows the power needs the belt, the piston and the meter puzzle together, so
 * fitting the parts first turns nothing on until the meters are solved.
 */
using UnityEngine;
using Xunit;

public class Level2Tests
{
    // The scene's objects the player touches; the belt and piston ids are the fixture's names for the scene's items.
    GameObject note, belt, piston, meter1, meter2, meter3, lever, beltTapArea, pistonTapArea, puzzle, door4, cap, button, slider02;
    /// <summary>
    /// Filled by Enter with the four horizontal sliders, slider1 to slider4 in index order.
    /// </summary>
    GameObject[] sliders = new GameObject[4];

    Level2 Enter()
    {
        return Fixture.Enter<Level2>(2, s =>
        {
            // The three pickups lie in the main view.
            note = s.Pickable(s.main.transform, "note", "Level2Note").gameObject;
            belt = s.Pickable(s.main.transform, "beltItem", "Level2Belt").gameObject;
            piston = s.Pickable(s.main.transform, "pistonItem", "Level2Piston").gameObject;
            s.Closeup<Closeup2_1>(1, 0, c =>
            {
                c.levers = Fixture.Blanks(c, "panel", 3);
                meter1 = s.Area(c, "meter1");
                meter2 = s.Area(c, "meter2");
                meter3 = s.Area(c, "meter3");
            });
            s.Closeup<Closeup2_2>(2, 1, c => lever = (c.lever = s.Part<Rotator>(c, "lever", r =>
            {
                r.snap = true;
                // The lever snaps to one of these four angles; the meters test expects -47 when
                // meter1 is reopened after being set.
                r.snapAngles = new float[] { 90, 18, -47, -92 };
            })).gameObject);
            s.Closeup<Closeup2_3>(3, 0, c =>
            {
                beltTapArea = c.beltTapArea = s.Part<UseTarget>(c, "beltTapArea", u => u.id = "Level2Belt").gameObject;
                pistonTapArea = c.pistonTapArea = s.Part<UseTarget>(c, "pistonTapArea", u => u.id = "Level2Piston").gameObject;
            });
            s.Closeup<Closeup2_4>(4, 0, c =>
            {
                puzzle = s.Area(c, "puzzle");
                door4 = s.Area(c, "door");
            });
            s.Closeup<Closeup2_5>(5, 4, c =>
            {
                c.sliders = new Slider[4];
                for (int i = 0; i < 4; i++)
                    sliders[i] = (c.sliders[i] = s.Slide(c, "slider" + (i + 1), Slider.SliderType.Horizontal, 1, true)).gameObject;
                slider02 = (c.slider2 = s.Slide(c, "slider02", Slider.SliderType.Vertical, -1, false)).gameObject;
                // The cap starts disabled; the door test shows that it opens only with the sliders
                // set right.
                cap = (c.cap = s.Part<Interactable>(c, "cap", i => i.isEnabled = false)).gameObject;
                // The button gets a SpriteRenderer, and it starts hidden.
                button = (c.button = s.Part<SpriteButton>(c, "button", b => b.gameObject.AddComponent<SpriteRenderer>())).gameObject;
                button.SetActive(false);
            });
            // Closeups 6 and 7 need no setup. Buttons exist only for closeups 1, 3 and 4, so
            // closeups 2 and 5 are reached from inside others or through OpenCloseup.
            s.Closeup<Closeup2_6>(6);
            s.Closeup<Closeup2_7>(7);
            s.CloseupButton(1);
            s.CloseupButton(3);
            s.CloseupButton(4);
        });
    }

    // Sets a meter: opens the shared lever from it, turns the lever (clockwise is negative) and goes back.
    void Meter(GameObject meter, float degrees)
    {
        Fixture.Tap(meter);
        Fixture.Turn(lever, degrees);
        Fixture.Back();
    }

    [Fact]
    public void PlaysToTheEnd()
    {
        Level2 level = Enter();
        Fixture.Tap(note);
        Fixture.Tap(belt);
        Fixture.Tap(piston);
        Fixture.Tap("closeupBtn1");
        // The three meters take -137, -72 and -182; the closeup closes 2 seconds after the third.
        Meter(meter1, -137);
        Meter(meter2, -72);
        Meter(meter3, -182);
        Player.Run(2);
        Assert.Equal(-1, level.currentCloseupId);

        Fixture.Tap("closeupBtn3");
        Fixture.Select("Level2Belt");
        Fixture.Tap(beltTapArea);
        Fixture.Select("Level2Piston");
        Fixture.Tap(pistonTapArea);
        // Fitting the belt and then the piston after the meters have been set turns the power on
        // at once.
        Assert.True(level.powerOn);
        Fixture.Back();

        Fixture.Tap("closeupBtn4");
        Fixture.Tap(puzzle);
        // Only sliders 1 and 2 move right, and slider02 goes down before the button is pressed.
        Fixture.Drag(sliders[0], new Vector3(1, 0), 1, 0.5f);
        Fixture.Drag(sliders[1], new Vector3(1, 0), 1, 0.5f);
        Fixture.Tap(cap);
        Fixture.Drag(slider02, new Vector3(0, -1), 1, 0.5f);
        Fixture.Tap(button);
        Player.Run(5);
        Assert.Equal(3, level.currentCloseupId);
        Fixture.Tap(door4);
        Assert.Equal(2, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheMetersNeedAllThreeAnglesAndThenLock()
    {
        Level2 level = Enter();
        Fixture.Tap(note);
        Fixture.Tap("closeupBtn1");
        Meter(meter1, -137);
        Meter(meter2, -72);
        // meter3 gets -137 instead of -182, so nothing moves and the note stays in the inventory.
        Meter(meter3, -137);
        Player.Run(2);
        Assert.False(Closeup2_3.instance.moving);
        Assert.NotNull(Fixture.Item("Level2Note"));
        Fixture.Tap(meter1);
        // Reopening meter1 shows the lever at -47, the snap angle that meter1's earlier -137 turn
        // landed on.
        Assert.Equal(-47f, lever.GetComponent<Rotator>().targetAngle);
        Fixture.Back();
        // -45 more takes meter3 from -137 to -182, the angle the play uses. The machine then
        // moves, the note is used up, and meter1 no longer opens the lever closeup.
        Meter(meter3, -45);
        Player.Run(2);
        Assert.True(Closeup2_3.instance.moving);
        Assert.Null(Fixture.Item("Level2Note"));
        Fixture.Tap("closeupBtn1");
        Fixture.Tap(meter1);
        Assert.Equal(0, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheDoorStartsOnlyWithTheCapOffThePowerOnAndSlider02Down()
    {
        Level2 level = Enter();
        level.OpenCloseup(5);
        // Let go at once: the slider snaps to where it was flicked, not to where it still lags.
        Fixture.Drag(sliders[3], new Vector3(1, 0), 1);
        Assert.Equal(1f, sliders[3].GetComponent<Slider>().value);
        Fixture.Drag(sliders[3], new Vector3(-1, 0), 1);
        Assert.Equal(0f, sliders[3].GetComponent<Slider>().value);
        // With sliders 1 to 3 all right, the cap stays shut and the sliders stay visible. With
        // slider 3 moved back left, the cap opens and the sliders are hidden.
        Fixture.Drag(sliders[0], new Vector3(1, 0), 1, 0.5f);
        Fixture.Drag(sliders[1], new Vector3(1, 0), 1, 0.5f);
        Fixture.Drag(sliders[2], new Vector3(1, 0), 1, 0.5f);
        Fixture.Tap(cap);
        Assert.True(sliders[0].activeSelf);
        Fixture.Drag(sliders[2], new Vector3(-1, 0), 1, 0.5f);
        Fixture.Tap(cap);
        Assert.False(sliders[0].activeSelf);
        Fixture.Tap(button);
        // Pressing the button neither before nor after slider02 comes down moves anything, because
        // the power is still off.
        Fixture.Drag(slider02, new Vector3(0, -1), 1, 0.5f);
        Fixture.Tap(button);
        Assert.False(Closeup2_5.instance.moving);

        // Belt and piston fitted before the water runs: the power comes on with the water.
        level.OpenCloseup(3);
        foreach (string part in new[] { "Belt", "Piston" })
        {
            Inventory.instance.CollectItem("Level2" + part, default, true);
            Fixture.Select("Level2" + part);
            Fixture.Tap(part == "Belt" ? beltTapArea : pistonTapArea);
        }
        // Belt and piston alone leave the power off; the meterPuzzleReady action turns it on, and
        // after that the button starts the door.
        Assert.False(level.powerOn);
        level.CloseupAction("meterPuzzleReady");
        Assert.True(level.powerOn);
        Player.Run(1);
        level.OpenCloseup(5);
        Fixture.Tap(button);
        Assert.True(Closeup2_5.instance.moving);
        Assert.Empty(Player.errors);
    }
}

// Level 8 (the observatory): a fixture scene with the main view's stars, the exit door (closeup 3),
// the telescope (closeup 4), the lights puzzle (closeup 5), the lift wheel (closeup 6) and the symbol
// lock (closeup 11), the path out through the lock, the rules of its strips, the lift after a wheel
// turned too early, and the lights puzzle left just before it reports.
using UnityEngine;
using Xunit;

public class Level8Tests
{
    Closeup8_3 exit;
    Closeup8_11 symbols;
    GameObject[] strips;
    Rotator liftWheel;

    // Taps on each strip that bring it to its place in the lock's combination.
    static readonly int[] ComboTaps = { 6, 1, 8, 7, 3, 4 };

    Level8 Enter()
    {
        return Fixture.Enter<Level8>(8, s =>
        {
            s.level.starPositions = new[] { new Vector2(-2, 2), new Vector2(2, 2) };
            s.level.fallingStar = s.Part<FallingStar>(s.main.transform, "fallingStar");
            for (int k = 1; k <= 10; k++)
                if (k != 3 && k != 4 && k != 5 && k != 6) s.Closeup<Closeup>(k);
            s.Closeup<Closeup8_5>(5, 0, c =>
            {
                c.lights = new PuzzleLight8[12];
                for (int i = 0; i < 12; i++)
                {
                    c.lights[i] = s.Tap(c, "light" + i).AddComponent<PuzzleLight8>();
                    c.lights[i].main = c; c.lights[i].id = i; c.lights[i].onState = Fixture.Child(c.lights[i].gameObject, "on");
                }
                c.greenLights = Fixture.Blanks(c, "green", 3);
                s.Area(c, "button");
            });
            s.Closeup<Closeup8_4>(4, 0, c => s.Area(c, "frontView"));
            s.Closeup<Closeup8_6>(6, 0, c =>
            {
                c.starPositions = s.level.starPositions;
                c.fallingStar = s.level.fallingStar;
                liftWheel = s.On<Rotator>(c, c.wheelBig, r => r.maxValue = 3000);
            });
            s.Pickable(s.main.transform, "lens", "Room8lens");
            exit = s.Closeup<Closeup8_3>(3, 0, c => s.Tap(c, "door"));
            symbols = s.Closeup<Closeup8_11>(11, 3, c =>
            {
                strips = new[] { c.symbols1, c.symbols2, c.symbols3, c.symbols4, c.symbols5, c.symbols6 };
                for (int i = 0; i < 6; i++)
                {
                    strips[i].transform.SetParent(c.slidersHolder.transform);
                    strips[i].transform.position = new Vector3(0, 3 - i, 0);
                    s.Tap(c.taps, "s" + (i + 1));
                }
                // The spare strip waits one field right of the strips, out of view.
                c.bufferSlider.transform.position = new Vector3(1.1f, 5, 0);
            });
            s.CloseupButton(3);
        });
    }

    static void TapStrip(int n, int times, float wait = 0.5f)
    {
        for (int k = 0; k < times; k++) Fixture.Tap("s" + n, wait);
    }

    // The strip's field: 0 at the start, one less per step left.
    int Field(int n)
    {
        return (int)Mathf.Round(strips[n - 1].transform.position.x / 1.1f);
    }

    [Fact]
    public void PlaysToTheExitDoor()
    {
        Level8 level = Enter();
        Player.Run(6);
        Assert.True(level.fallingStar.transform.localPosition.y < 2.1f);
        Fixture.Tap("closeupBtn3");
        Fixture.Tap("door");
        Assert.Equal(10, level.currentCloseupId);
        for (int n = 1; n <= 6; n++) TapStrip(n, ComboTaps[n - 1]);
        Assert.True(exit.doorUnlocked);
        Player.Run(1);
        Assert.Equal(2, level.currentCloseupId);
        Fixture.Tap("door");
        Assert.Equal(2, level.currentCloseupId);
        Player.Run(1.5f);
        Assert.Equal(new Vector3(-4.7f, -0.25f, 0), exit.exitDoor.transform.position);
        Fixture.Tap("door");
        Assert.Equal(8, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    // Mend: the wheel turned before the lens is in plays "Deny" and still turns once the lens is placed.
    [Fact]
    public void TheLiftWheelTurnsAfterADenyOnceTheLensIsPlaced()
    {
        Level8 level = Enter();
        Fixture.Tap("lens");
        level.OpenCloseup(6);
        Fixture.Turn(liftWheel.gameObject, -200);
        Assert.True(level.telescopeDown.activeSelf);
        level.CloseupAction("telescopePuzzleComplete");
        Fixture.Use("Room8lens", "frontView");
        level.OpenCloseup(6);
        Fixture.Turn(liftWheel.gameObject, -200);
        Assert.False(level.telescopeDown.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheLightsPuzzleLeftJustAfterItsLastRoundFinishesOnReturn()
    {
        Level8 level = Enter();
        level.OpenCloseup(5);
        foreach (int[] combo in new[] { new[] { 11, 5, 4, 0 }, new[] { 1, 5, 11, 9, 10 }, new[] { 3, 6, 9, 0, 4, 8 } })
        {
            Fixture.Tap("button", combo.Length * 0.9f + 0.2f);
            foreach (int l in combo) Fixture.Tap("light" + l, 0.1f);
            if (combo.Length < 6) Player.Run(1.1f);
        }
        Fixture.Back(); // within the second before the puzzle reports
        Assert.Equal(-1, level.currentCloseupId);
        level.OpenCloseup(5);
        Player.Run(1.5f);
        Assert.Equal(3, level.currentCloseupId); // the telescope, for its pipe
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void StripsWrapAfterTheLastSymbolAndOnlyTheComboUnlocks()
    {
        Level8 level = Enter();
        level.OpenCloseup(3);
        Fixture.Tap("door");
        Assert.Equal(10, level.currentCloseupId);
        TapStrip(1, 8);
        Assert.Equal(-8, Field(1));
        TapStrip(1, 1);
        Assert.Equal(0, Field(1));
        Assert.Equal(new Vector3(1.1f, 5, 0), symbols.bufferSlider.transform.position);

        // The spare strip serves one wrap at a time.
        TapStrip(1, 8);
        TapStrip(2, 8);
        Fixture.Tap("s1", 0.05f);
        Fixture.Tap("s2", 0.5f);
        Assert.Equal(0, Field(1));
        Assert.Equal(-8, Field(2));

        // All right but the last strip, one field short.
        for (int n = 1; n <= 5; n++) TapStrip(n, ((ComboTaps[n - 1] + Field(n)) % 9 + 9) % 9);
        TapStrip(6, ComboTaps[5] - 1);
        Assert.False(exit.doorUnlocked);
        TapStrip(6, 1);
        Assert.True(exit.doorUnlocked);
        Assert.Empty(Player.errors);
    }
}

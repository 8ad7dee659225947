// Level 11: the lab. A fixture scene with what the path needs (the computer's untangle game, the
// barred exit and its eight-slider lock, the blinking lights that give the code, the safe's dial),
// the path out of the door, and the rules of the untangle game, the sliders, the lights and the safe.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Level11Tests
{
    static Level11 Enter()
    {
        return Fixture.Enter<Level11>(11, s =>
        {
            // Only closeups 1 and 3 get on-screen buttons ("closeupBtn1", "closeupBtn3"); the
            // tests open the other closeups through OpenCloseup or by tapping inside a closeup.
            foreach (int b in new[] { 1, 3 }) s.CloseupButton(b);
            // The light needs its "black" and "white" children in this order, because the blink
            // test reads the white one as child 1. Both start inactive.
            var light = Fixture.Child(s.main, "light");
            foreach (string n in new[] { "black", "white" }) Fixture.Child(light, n).AddComponent<SpriteRenderer>().gameObject.SetActive(false);
            s.level.lights = new[] { light };
            s.Closeup<Closeup11_1>(1, 0, c => s.Tap(c, "puzzleTap"));
            // Closeup 2 holds the untangle game, which Untangle wires up.
            s.Closeup<Closeup11_2>(2, 1, c => Untangle(s, c));
            s.Closeup<Closeup11_3>(3, 0, c => s.Area(c, "lockTap"));
            // Closeup 4 is the lock with eight sliders. Each slider is named "slider" plus its
            // index, which is the name the Sliders helper taps. Its id, 0 to 7, is the position of
            // its bit in the blinked code.
            s.Closeup<Closeup11_4>(4, 3, c =>
            {
                for (int i = 0; i < 8; i++)
                {
                    var t = s.Tap(c, "slider" + i).AddComponent<SliderToggle>();
                    t.id = i; t.main = c; t.band = Fixture.Child(t.gameObject, "band");
                }
            });
            s.Closeup<Closeup11_5>(5, 0);
            s.Closeup<Closeup11_6>(6, 0);
            s.Closeup<Closeup11_7>(7, 6, c =>
            {
                // Eight selectors, "s0" to "s7", under the closeup's selectors object; each one
                // gets a SpriteRenderer.
                for (int i = 0; i < 8; i++) s.Tap(c.selectors, "s" + i).AddComponent<SpriteRenderer>();
                s.Place(c.rotator);
                var r = c.rotator.AddComponent<Rotator>();
                // The dial snaps, and it starts with both its target and current angle at 0.
                r.main = c; r.snap = true; r.targetAngle = r.currentAngle = 0;
                // The five stops are 45 degrees apart. The selector test turns the dial by -90 and
                // then by -45 and expects it to land on the -135 stop.
                r.snapAngles = new[] { 0f, -45f, -90f, -135f, -180f };
            });
        });
    }

    /// <summary>Four squares, a at (-3,1), b at (1,1), c at (1,-3), d at (-3,-3), joined a-c and b-d: the lines cross.</summary>
    static void Untangle(LevelScene<Level11> s, Closeup11_2 c)
    {
        // The untangle game is attached to the closeup's game object; the switches, squares and
        // connections below all point back to it.
        var g = c.game.AddComponent<UntangleGame>();
        // Four bounds for square movement. The test that pushes square d left expects it to stop
        // at x = -4.
        g.squareLimits = new[] { -4f, -4f, 3f, 4f };
        g.joystick = s.Part<Joystic2D>(c, "joystick");
        var at = new[] { new Vector2(-3, 1), new Vector2(1, 1), new Vector2(1, -3), new Vector2(-3, -3) };
        // Four switches with ids 0 to 3. Each has a two-slot sprite array and its own renderer,
        // and square i is tied to switch i.
        g.switches = Enumerable.Range(0, 4).Select(i => s.Part<Switch>(c, "switch" + i, w =>
        {
            w.id = i; w.game = g; w.sprites = new Sprite[2];
            w.gameObject.AddComponent<SpriteRenderer>();
        })).ToArray();
        // Squares "squarea" to "squared" with ids 0 to 3, placed at the corners in at. The
        // colliders make them tappable; the tests tap "squared", which is square 3.
        g.squares = Enumerable.Range(0, 4).Select(i => s.Part<Square>(g, "square" + "abcd"[i], q =>
        {
            q.id = i; q.game = g; q.relatedSwitch = g.switches[i].gameObject;
            q.innerSquare = Fixture.Child(q.gameObject, "inner");
            q.transform.position = at[i];
            q.gameObject.AddComponent<BoxCollider2D>();
        })).ToArray();
        g.connections = new[] { 0, 1 }.Select(i => s.Part<Connection>(g, "line" + i, l =>
        {
            l.object1 = g.squares[i]; l.object2 = g.squares[i + 2];
            // Each connection gets two materials and two 1x1 textures.
            l.materials = new[] { new Material(), new Material() };
            l.textures = new Texture[] { new Texture2D(1, 1, TextureFormat.RGB24, false), new Texture2D(1, 1, TextureFormat.RGB24, false) };
        })).ToArray();
    }

    /// <summary>Holds the joystick pushed one unit along dx for the given seconds.</summary>
    static void Push(float dx, float seconds = 2f)
    {
        Vector3 p = Player.ScreenPoint(Fixture.Find("joystick"));
        Player.Press(p);
        // A world unit is converted to pixels with Screen.height / (2 * orthographicSize). For
        // example, a 600-pixel screen with orthographic size 5 gives 60 pixels per unit, so dx = 1
        // moves the drag point 60 pixels right.
        Player.Move(new Vector3(p.x + dx * Screen.height / (2f * Camera.main.orthographicSize), p.y, 0));
        Player.Run(seconds);
        Player.Release();
        // The extra second after release lets the square settle before the caller asserts on it.
        Player.Run(1);
    }

    static void Sliders(params int[] ids)
    {
        // Each id is tapped once, 0.6 s apart. A repeated id taps the same slider twice, which
        // steps it back.
        foreach (int i in ids) Fixture.Tap("slider" + i, 0.6f);
    }

    [Fact]
    public void PlaysOutOfTheDoor()
    {
        Enter();
        Fixture.Tap("closeupBtn1");
        Fixture.Tap("puzzleTap");
        // Tapping square d selects it, so the joystick push that follows moves it.
        Fixture.Tap("squared");
        Push(1);
        // Eight seconds of play before the lock tap.
        Player.Run(8);
        Fixture.Tap("lockTap");
        // Sliders 1, 2, 5 and 6 match the positions of the short blinks in the code
        // 0,1,1,0,0,1,1,0 checked in the lights test.
        Sliders(1, 2, 5, 6);
        Player.Run(2);
        Fixture.Tap("lockTap");
        // Finishing the level must save record 11.
        Assert.Equal(11, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheGameGoesOnWhileLinesCrossAndALetGoSquareStaysPut()
    {
        Enter();
        Level.instance.OpenCloseup(2);
        Player.Run(1);
        UntangleGame g = Closeup11_2.instance.game.GetComponent<UntangleGame>();
        Fixture.Tap("squared");
        // Pushing left for two seconds drives square d into its bound at x = -4.
        Push(-1);
        Assert.Equal(-4f, g.squares[3].transform.position.x, 3);
        // The second tap lets the square go, so the push to the right that follows must leave it
        // at x = -4.
        Fixture.Tap("squared");
        Push(1);
        Assert.Equal(-4f, g.squares[3].transform.position.x, 3);
        // With d at (-4,-3), line b-d still meets a-c (the line x + y = -2) at about (-1.22,
        // -0.78), which lies inside a-c's span. So the lines still cross, and the game state and
        // security object show the game still running.
        Assert.True(g.connections[0].crossed);
        Assert.Equal(1, g.gameState);
        Assert.False(Closeup11_2.instance.security.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void SlidersStepBackAndForthAndOnlyTheCodeUnlocksTheDoor()
    {
        Level11 level = Enter();
        level.OpenCloseup(4);
        // Slider 3 is tapped twice, so it ends where it began. Slider 0 is an extra one that is
        // not in the code, so the exit must stay barred.
        Sliders(0, 1, 2, 5, 6, 3, 3);
        Player.Run(2);
        Assert.True(level.exitDoor.activeSelf);
        // Tapping slider 0 again steps it back, leaving exactly 1, 2, 5 and 6 and unlocking the
        // door.
        Sliders(0);
        Player.Run(2);
        Assert.False(level.exitDoor.activeSelf);
        Assert.Equal(2, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheLightsBlinkTheDoorCodeAndStartOver()
    {
        Level11 level = Enter();
        // The closeup action starts the blinking directly, without solving the light puzzle.
        level.CloseupAction("lightPuzzleComplete");
        SpriteRenderer white = level.lights[0].transform.GetChild(1).GetComponent<SpriteRenderer>();
        var lit = new List<float>();
        float since = -1;
        // 2700 frames. Each span in which the white light is both fully opaque and active is
        // recorded as one blink length.
        for (int f = 0; f < 45 * 60; f++)
        {
            Player.Frame();
            if (white.color.a == 1f && white.gameObject.activeInHierarchy) { if (since < 0) since = Time.time; }
            else if (since >= 0) { lit.Add(Time.time - since); since = -1; }
        }
        int[] code = { 0, 1, 1, 0, 0, 1, 1, 0 };
        // A blink longer than one second reads as 0 and a shorter one as 1. The first sixteen
        // blinks must be the code twice, which shows the sequence starts over.
        Assert.Equal(code.Concat(code), lit.Take(16).Select(t => t > 1f ? 0 : 1));
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TappingTheChosenSelectorAgainKeepsItForTheDial()
    {
        Enter();
        Level.instance.OpenCloseup(7);
        GameObject rotator = Closeup11_7.instance.rotator;
        Fixture.Tap("s0");
        Fixture.Turn(rotator, -90);
        // Tapping the selector that is already chosen must keep it, so the next -45 turn goes on
        // from -90.
        Fixture.Tap("s0");
        Fixture.Turn(rotator, -45);
        // Tapping s1 and then s0 must not move the dial's target away from -135.
        Fixture.Tap("s1");
        Fixture.Tap("s0");
        Assert.Equal(-135f, rotator.GetComponent<Rotator>().targetAngle);
        Assert.Empty(Player.errors);
    }
}

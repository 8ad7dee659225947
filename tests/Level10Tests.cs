// Level 10 (the cinema): a fixture scene with the stage, the container lock, the seats, the left
// door's button lock and the camera's wheel lock, the path out through the left door, and the rules
// of the three locks.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact enters level 10 through Enter, which builds the closeups and keeps the needed parts in
/// fields, then drives one lock or the way out.
/// </summary>
public class Level10Tests
{
    /// <summary>
    /// The press order for the button lock, with every button 0 to 9 exactly once and 9 first.
    /// </summary>
    static readonly int[] Order = { 9, 4, 1, 0, 6, 5, 8, 2, 7, 3 };

    /// <summary>
    /// Set by Enter's setup lambdas, so they are valid only after Enter.
    /// </summary>
    Closeup10_2 container;
    Closeup10_3 puzzle;
    Closeup10_6 buttonLock;
    GameObject clampTap, elementsTap, cameraButton;

    Level10 Enter()
    {
        return Fixture.Enter<Level10>(10, s =>
        {
            s.Closeup<Closeup10_1>(1);
            container = s.Closeup<Closeup10_2>(2, 1, c =>
            {
                c.scissors = s.Pickable(c, "scissors", "Room10Scissors").gameObject;
                c.key = s.Pickable(c, "key", "Room10Key").gameObject;
                // Three state children under puzzleStates.
                Children(c.puzzleStates, 3, "state");
            });
            puzzle = s.Closeup<Closeup10_3>(3, 2, c =>
            {
                // Scene angles the six elements start at; the taps below bring them to {60,0,-60,240,180,120}.
                c.elements = new[] { 180, 60, 0, 0, 240, 180 }.Select(a =>
                {
                    var e = Fixture.Child(c.gameObject, "element");
                    // Only the z angle is set. The turn steps below are checked against these
                    // starting values.
                    e.transform.rotation = Quaternion.Euler(0, 0, a);
                    return e;
                }).ToList();
                Children(c.cogs, 7, "cog");
                // The sprites are ordered off, then on.
                c.rotatorSprites = new[] { Resources.Load<Sprite>("off"), Resources.Load<Sprite>("on") };
                c.renderers = c.elements.Select(e => e.AddComponent<SpriteRenderer>()).ToArray();
                clampTap = s.Area(c, "clamp");
                elementsTap = s.Area(c, "elements");
            });
            s.Closeup<Closeup>(4);
            // Tapping the left door the first time opens the button lock, closeup 6 (id 5).
            s.Closeup<Closeup10_5>(5, 0, c => s.Area(c, "doorLeft"));
            buttonLock = s.Closeup<Closeup10_6>(6, 5, c =>
            {
                for (int i = 0; i < 10; i++)
                {
                    GameObject b = s.Tap(c, "b" + i);
                    // The light is the button's first child, with the renderer that Lit reads.
                    Children(b, 1, "light").GetChild(0).gameObject.AddComponent<SpriteRenderer>();
                    c.buttons.Add(b);
                }
            });
            for (int k = 7; k <= 10; k++)
                if (k == 9) s.Closeup<Closeup10_9>(k); else s.Closeup<Closeup>(k);
            s.Closeup<Closeup10_11>(11, 0, c => c.rotator = s.Part<Rotator>(c, "filmRotator"));
            // Closeup 12 returns to closeup 11, which is id 10 in the camera test.
            s.Closeup<Closeup10_12>(12, 11, c =>
            {
                // Scene angles of the small, normal and large wheel; the large one stands upright, a hair below 360.
                foreach (float a in new[] { 60f, 120f, 359.6f })
                {
                    var w = Fixture.Child(c.gameObject, "wheel");
                    w.transform.rotation = Quaternion.Euler(0, 0, a);
                    // The wheels start hidden until their parts are installed.
                    w.SetActive(false);
                    c.wheels.Add(w);
                }
                c.button.AddComponent<SpriteRenderer>();
                foreach (string n in new[] { "wheelSmall", "wheelNormal", "wheelLarge", "installBtn" }) s.Area(c, n);
                cameraButton = s.Area(c, "button");
            });
            s.CloseupButton(5);
        });
    }

    /// <summary>
    /// Adds n children with the given name and returns the parent's transform so the caller can
    /// reach a child.
    /// </summary>
    static Transform Children(GameObject parent, int n, string name)
    {
        for (int i = 0; i < n; i++) Fixture.Child(parent, name);
        return parent.transform;
    }

    // A button is pressed while its light (the child's renderer) is off.
    bool[] Lit()
    {
        return buttonLock.buttons.Select(b => b.transform.GetChild(0).GetComponent<Renderer>().enabled).ToArray();
    }

    static void Press(params int[] buttons)
    {
        foreach (int b in buttons) Fixture.Tap("b" + b, 0.1f);
    }

    [Fact]
    public void PlaysOutThroughTheLeftDoor()
    {
        Level10 level = Enter();
        Fixture.Tap("closeupBtn5");
        Fixture.Tap("doorLeft");
        Assert.Equal(5, level.currentCloseupId);
        // The full correct order opens the lock. After 1.5 seconds play is back at closeup 5 and
        // the main door is gone.
        Press(Order);
        Player.Run(1.5f);
        Assert.Equal(4, level.currentCloseupId);
        Assert.False(level.doorMain.activeSelf);
        Fixture.Tap("doorLeft");
        // The second door tap ends the level, which saves 10 as the record.
        Assert.Equal(10, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ButtonLockResetsAWrongOrderAndTakesAnUnpress()
    {
        Level10 level = Enter();
        level.OpenCloseup(6);
        Player.Run(0.5f);
        // Pressing every button in ascending order is wrong and leaves all ten lights off.
        Press(0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        Assert.All(Lit(), Assert.False);
        // A tap before the lock resets releases that button and records nothing.
        Press(3);
        Assert.Empty(Player.errors);
        Assert.True(Lit()[3]);
        Player.Run(1f);
        // After the reset every light is on again, and the lock stays open as id 5.
        Assert.All(Lit(), Assert.True);
        Assert.Equal(5, level.currentCloseupId);

        // 9 is correct as the first press, and 3 pressed twice cancels itself, so the rest of
        // Order still opens the lock.
        Press(9, 3, 3);
        Press(Order.Skip(1).ToArray());
        Player.Run(1.5f);
        Assert.Equal(4, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void TheCameraLockOpensOnceEveryWheelStandsUpright()
    {
        Level10 level = Enter();
        string[] parts = { "Room10GearLockSmall", "Room10GearLockMed", "Room10GearLockBig" };
        // The three gear parts go straight into the inventory before the camera closeup opens.
        foreach (string p in parts) Inventory.instance.CollectItem(p, default, true);
        level.OpenCloseup(12);
        Player.Run(0.5f);
        foreach (string p in parts) Fixture.Use(p, "installBtn");
        // Consistent with a 60-degree step toward 0: the wheel at 60 needs one tap and the wheel
        // at 120 two. The large wheel at 359.6 already stands upright.
        Fixture.Tap("wheelSmall");
        Fixture.Tap("wheelNormal");
        Fixture.Tap("wheelNormal");
        // The button opens the lock and returns to closeup 11 (id 10).
        Fixture.Tap(cameraButton, 2);
        Assert.Equal(10, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ClampPicksTheTurningElementsAndTheSolvedLockOpensTheContainer()
    {
        Level10 level = Enter();
        level.OpenCloseup(3);
        Player.Run(0.5f);
        // Rounding drops the float noise from reading angles back off the quaternion.
        float Z(int i) => Mathf.Round(puzzle.elements[i].transform.eulerAngles.z);

        // The clamp frees elements 0, 1, 3 and 4 next; the others keep their angles.
        Player.Tap(clampTap);
        Player.Run(1.5f);
        Player.Tap(elementsTap);
        Player.Run(1f);
        // Elements 0, 1, 3 and 4 each turned by -60: 180 to 120, 60 to 0, 0 to 300 and 240 to 180.
        // Elements 2 and 5 keep their angles.
        Assert.Equal(new float[] { 120, 0, 0, 300, 180, 180 }, Enumerable.Range(0, 6).Select(Z));
        Assert.Same(puzzle.rotatorSprites[1], puzzle.renderers[1].sprite);
        Assert.Same(puzzle.rotatorSprites[0], puzzle.renderers[0].sprite);
        Assert.True(elementsTap.activeSelf);

        // Two more turns of the clamp bring back the first set: 0, 2, 3 and 5.
        for (int i = 0; i < 2; i++)
        {
            // With the earlier tap, three clamp turns in all cycle back to the set the lock
            // started with.
            Player.Tap(clampTap);
            Player.Run(1.5f);
        }
        Player.Tap(elementsTap);
        Player.Run(0.5f);
        // Elements 0, 2, 3 and 5 each turned by -60 again (120 to 60, 0 to 300, 300 to 240, 180 to
        // 120), reaching the solved angles.
        Assert.Equal(new float[] { 60, 0, 300, 240, 180, 120 }, Enumerable.Range(0, 6).Select(Z));
        Assert.False(elementsTap.activeSelf);
        Assert.False(clampTap.activeSelf);

        Player.Run(1f);
        // After a second play returns to the container, closeup 2 (id 1), with the scissors and
        // the key enabled.
        Assert.Equal(1, level.currentCloseupId);
        Assert.True(container.scissors.GetComponent<Interactable>().isEnabled);
        Assert.True(container.key.GetComponent<Interactable>().isEnabled);
        Assert.Empty(Player.errors);
    }
}

// Level 6: the elevator hall. A fixture scene with what the path needs (knife, wires and battery, the
// screen maze and card, the light-stacking puzzle, the two elevators with nut, gauge and number
// wheels), the path to the elevator, and the rules of the maze, the stacking and the wheels.
using System.Linq;
using UnityEngine;
using Xunit;

public class Level6Tests
{
    static Level6 Enter()
    {
        return Fixture.Enter<Level6>(6, s =>
        {
            foreach (int b in new[] { 1, 4, 7, 8 }) s.CloseupButton(b);
            // The screen starts off, and the device takes the battery. The card is picked up after
            // the maze has been run.
            s.Closeup<Closeup6_1>(1, 0, c => { c.screenOn.SetActive(false); s.Part<UseTarget>(c, "device", u => u.id = "Room6Battery"); s.Pick(c, c.card, "Room6Card"); });
            s.Closeup<Closeup6_2>(2, 1, c =>
            {
                c.screenOn.SetActive(false);
                c.wiper.SetActive(false);
                // The pointer starts at (-1.122, -0.465). The maze test expects it to run up to y
                // 2.886 and right to x 2.235. After a reset, a right move ends at x 1.11, short of
                // the vertical wall at 1.36 on the starting row.
                c.pointer.transform.localPosition = new Vector3(-1.122f, -0.465f, 0);
                c.verticalWalls = new[] { Wall(1.36f, -0.465f) };
                c.horizontalWalls = new[] { Wall(1.11f, 2.555f) };
                c.ropeMaterial = new Material();
                foreach (string t in new[] { "leftArrow", "rightArrow", "upArrow", "downArrow", "resetButton" }) s.Tap(c, t);
            });
            s.Closeup<Closeup6_3>(3, 1);
            s.Closeup<Closeup6_4>(4, 0, c =>
            {
                s.Area(c, "elevator1"); s.Area(c, "elevator2");
                s.Part<UseTarget>(c, "puzzle", u => u.id = "Room6Card");
            });
            s.Closeup<Closeup6_5>(5, 4, c =>
            {
                // Elevator 2 carries a nut that can be removed and a gauge that can be picked up.
                // Elevator 1 has a gaugeBtn that takes Room6Gauge and a hidden gauge1 that takes
                // Room6Nut.
                c.nut2.transform.SetParent(c.elevator2.transform);
                s.On<Interactable>(c, c.nut2, i => i.interactableType = Interactable.InteractableType.Removeable);
                s.Pick(c, c.gauge2, "Room6Gauge").transform.SetParent(c.elevator2.transform);
                s.Part<UseTarget>(c.elevator1.transform, "gaugeBtn", u => { u.id = "Room6Gauge"; u.main = c; });
                c.gauge1.transform.SetParent(c.elevator1.transform);
                s.On<UseTarget>(c, c.gauge1, u => u.id = "Room6Nut");
                c.gauge1.SetActive(false);
                c.nut1.SetActive(false);
                // All four number wheels start at x 2.19, the position the wheel test checks
                // before and after turning.
                foreach (GameObject n in new[] { c.numbers1, c.numbers2, c.numbers3, c.numbers4 }) n.transform.position = new Vector3(2.19f, 0, 0);
                for (int b = 1; b <= 4; b++) s.Tap(c.elevator1, "b" + b);
            });
            s.Closeup<Closeup6_6>(6, 4, c =>
            {
                c.selectedLight = null;
                // Holder 2 lists light4 down to light1, with the top light at the end of the list.
                // The stacking test moves light1 first and leaves light4 and light3 behind.
                c.SlotHolder2 = Enumerable.Range(1, 4).Reverse().Select(n => Light(c.gameObject, "light" + n)).ToList();
                c.BracketHolder = Enumerable.Range(0, 3).Select(h =>
                {
                    GameObject holder = Fixture.Child(c.gameObject, "brackets" + h);
                    // Three bracket holders of four Slot6 slots each. They are tapped as tap1 to
                    // tap3.
                    for (int i = 0; i < 4; i++) Player.Fill(Fixture.Child(holder, "slot" + i).AddComponent<Slot6>());
                    return holder;
                }).ToList();
                for (int t = 1; t <= 3; t++) s.Area(c, "tap" + t);
            });
            s.Closeup<Closeup6_7>(7, 0, c => s.Pick(c, c.knife, "Room6Knife"));
            s.Closeup<Closeup6_8>(8, 0, c =>
            {
                s.On<UseTarget>(c, c.batteryWires, u => u.id = "Room6Knife");
                s.Pick(c, c.battery, "Room6Battery").isEnabled = false;
            });
        });
    }

    static GameObject Wall(float x, float y) { return new GameObject("wall") { transform = { position = new Vector3(x, y, 0) } }; }

    /// <summary>A light: a child object carrying its inactive selection mark as first child.</summary>
    static GameObject Light(GameObject parent, string name)
    {
        GameObject go = Fixture.Child(parent, name);
        Fixture.Child(go, "selected").SetActive(false);
        return go;
    }

    /// <summary>
    /// Taps the named object n times with 0.3 between taps.
    /// </summary>
    static void Taps(string name, int n) { for (int i = 0; i < n; i++) Fixture.Tap(name, 0.3f); }

    /// <summary>Moves n lights from one holder to another, the way the stacking rule allows.</summary>
    static void Stack(int n, int from, int to, int via)
    {
        // The recursive tower move: it moves n - 1 lights onto via, moves the largest light by
        // tapping its holder and then the target, and moves the n - 1 lights back on top. For n 4
        // this makes 2^4 - 1 = 15 moves.
        if (n == 0) return;
        Stack(n - 1, from, via, to);
        Fixture.Tap("tap" + from, 0.1f);
        Fixture.Tap("tap" + to, 0.1f);
        Stack(n - 1, via, to, from);
    }

    [Fact]
    public void PlaysToTheElevator()
    {
        Enter();
        Fixture.Tap("closeupBtn7");
        Fixture.Tap(Closeup6_7.instance.knife);
        Fixture.Back();
        Fixture.Tap("closeupBtn8");
        Fixture.Use("Room6Knife", "batteryWires");
        Fixture.Tap(Closeup6_8.instance.battery);
        Fixture.Back();
        Fixture.Tap("closeupBtn1");
        Fixture.Use("Room6Battery", "device");
        Fixture.Tap("device");
        Fixture.Tap("rightArrow");
        Fixture.Tap("upArrow", 7);
        Fixture.Tap(Closeup6_1.instance.card);
        Fixture.Back();
        Fixture.Tap("closeupBtn4");
        Fixture.Select("Room6Card");
        Fixture.Tap("puzzle", 2);
        // The lights are stacked twice: from holder 2 to holder 1, and after the second puzzle tap
        // from holder 1 to holder 3.
        Stack(4, 2, 1, 3);
        Player.Run(3);
        Fixture.Tap("puzzle");
        Stack(4, 1, 3, 2);
        Player.Run(3);
        Fixture.Tap("elevator2");
        Fixture.Tap("nut2");
        Fixture.Tap("gauge2");
        Fixture.Back();
        Fixture.Tap("elevator1");
        Fixture.Use("Room6Gauge", "gaugeBtn");
        Fixture.Use("Room6Nut", "gauge1");
        // The wheel counts that make elevator 1's number lock report levelComplete.
        Taps("b1", 6); Taps("b2", 2); Taps("b3", 5); Taps("b4", 8);
        Player.Run(2);
        Assert.True(Closeup6_4.instance.levelComplete);
        Fixture.Tap("elevator1", 3);
        Assert.Equal(6, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void MazePointerRunsToTheEdgeOrAWallAndResets()
    {
        Enter();
        Level.instance.OpenCloseup(2);
        Closeup6_2.instance.StartMonitor();
        Transform pointer = Closeup6_2.instance.pointer.transform;
        Fixture.Tap("upArrow");
        Assert.Equal(new Vector3(-1.122f, 2.886f, 0), pointer.localPosition);
        Fixture.Tap("rightArrow");
        Assert.Equal(new Vector3(2.235f, 2.886f, 0), pointer.localPosition);
        Fixture.Tap("resetButton");
        Fixture.Tap("rightArrow");
        Assert.Equal(1.11f, pointer.localPosition.x, 3);
        Assert.False(Closeup6_2.instance.wiper.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ALightGoesOnlyOnALargerOne()
    {
        Enter();
        Level.instance.OpenCloseup(6);
        Closeup6_6 c = Closeup6_6.instance;
        Fixture.Tap("tap2", 0.1f); Fixture.Tap("tap1", 0.1f);
        Fixture.Tap("tap2", 0.1f); Fixture.Tap("tap1", 0.1f);
        Assert.Equal(new[] { "light1" }, c.SlotHolder1.Select(g => g.name));
        Assert.Equal("light2", c.selectedLight.name);
        Fixture.Tap("tap3", 0.1f);
        Assert.Equal(new[] { "light2" }, c.SlotHolder3.Select(g => g.name));
        Assert.Equal(new[] { "light4", "light3" }, c.SlotHolder2.Select(g => g.name));
        Assert.Null(c.selectedLight);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void WheelsTurnOnlyOnceTheNutIsOnAndTakeTheSlotTheyLeave()
    {
        Enter();
        Level.instance.CloseupAction("elevator1");
        Closeup6_5 c = Closeup6_5.instance;
        // Before the nut is fitted, a b1 tap leaves numbers1 at x 2.19.
        Fixture.Tap("b1", 0.3f);
        Assert.Equal(2.19f, c.numbers1.transform.position.x, 3);
        foreach (string item in new[] { "Room6Gauge", "Room6Nut" }) Inventory.instance.CollectItem(item, new Vector2(), true);
        Fixture.Use("Room6Gauge", "gaugeBtn");
        Fixture.Use("Room6Nut", "gauge1");
        Assert.True(c.nut1.activeSelf);
        // Ten taps on b1 leave numbers1 back at x 2.19.
        Taps("b1", 10);
        Assert.Equal(2.19f, c.numbers1.transform.position.x, 3);
        Taps("b1", 6); Taps("b2", 2); Taps("b3", 5); Taps("b4", 7);
        Player.Run(2);
        // With only seven taps on b4 the level is not complete; one more tap on b4 completes it.
        Assert.False(Closeup6_4.instance.levelComplete);
        Fixture.Tap("b4", 2);
        Assert.True(Closeup6_4.instance.levelComplete);
        Assert.Empty(Player.errors);
    }
}

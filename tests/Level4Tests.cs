// Level 4 (the greenhouse): a fixture scene with the closeups the way out needs, the path to the
// main door, and the rules of the juicer, the gear slide, the block wheel and the plant.
using System.Linq;
using UnityEngine;
using Xunit;

public class Level4Tests
{
    /// <summary>
    /// Closeups that Enter keeps so the tests can read their state after the scene is built; each
    /// Enter call sets them again.
    /// </summary>
    Closeup4_1 cup;
    Closeup4_7 gears;
    Closeup4_8 plant;
    Closeup4_9 blocks;

    /// <summary>
    /// Builds the level 4 scene. Fixture.BootAt(3) runs first, then the callback wires each closeup
    /// with the parts, tap areas, use targets and pickables that the tests below tap by name.
    /// </summary>
    Level4 Enter()
    {
        Fixture.BootAt(3);
        return Fixture.Enter<Level4>(4, s =>
        {
            cup = s.Closeup<Closeup4_1>(1);
            s.Tap(cup, "puzzle");
            s.Closeup<Closeup4_2>(2, 1, c =>
            {
                c.juice.AddComponent<SpriteRenderer>();
                c.orangeTapArea = s.Part<UseTarget>(c, "orangeTapArea", u => u.id = "Level4OrangeCut");
                // The tests turn the orange 1080 degrees in all (720 then 360 in the juice test,
                // one 1080 turn in the play test), which stays under this maxValue of 1100.
                c.orange = s.Part<Rotator>(c, "orangeObj", r => { r.direction = Rotator.RotatorDirection.Right; r.maxValue = 1100; });
                // The orange starts hidden; the juice test only turns it after using
                // Level4OrangeCut on orangeTapArea.
                c.orange.gameObject.SetActive(false);
            });
            s.Tap(s.Closeup<Closeup4_3>(3), "door");
            s.Part<UseTarget>(s.Closeup<Closeup4_4>(4, 3), "lock", u => u.id = "Level4CupAcid");
            s.Closeup<Closeup4_5>(5, 0, c =>
            {
                c.leftDoor = s.Part<Interactable>(c, "doorClosedLeft");
                c.rightDoor = s.Part<Interactable>(c, "doorClosedRight");
                c.knife = s.Pickable(c, "knifeItem", "Level4Knife");
                c.catcher = s.Pickable(c, "catcherItem", "Level4Catcher");
                c.knife.isEnabled = c.catcher.isEnabled = false;
                // The bar snaps to its start x or to x + 2. The play test drags it by +2 and then
                // expects the level's barOpen to be shown.
                s.Part<Slider>(c, "metalBar", b =>
                {
                    float x = b.transform.position.x;
                    b.direction = Slider.SliderType.Horizontal;
                    b.xMin = x;
                    b.xMax = x + 2;
                    b.snap = true;
                    b.snapPositions = new[] { x, x + 2 };
                });
            });
            s.Closeup<Closeup4_6>(6, 0, c =>
            {
                s.Area(c, "puzzle");
                c.flyTapArea = s.Part<UseTarget>(c, "flyTapArea", u => u.id = "Level4Catcher");
            });
            gears = s.Closeup<Closeup4_7>(7, 6, c =>
            {
                // Five gear blanks and six field taps. The gear test reads gears[4] as the fifth
                // gear and expects gears[1] to land at (0, 1.67, 0).
                c.gears = Fixture.Blanks(c, "gear", 5);
                for (int i = 1; i <= 6; i++) s.Tap(c, "field" + i);
            });
            plant = s.Closeup<Closeup4_8>(8, 0, c =>
            {
                s.Area(c, "puzzle");
                s.Area(c, "flower");
                c.syringe = s.Pickable(c, "syringeItem", "Level4Syringe");
            });
            blocks = s.Closeup<Closeup4_9>(9, 8, c =>
            {
                // Four blocks, each pointing back to this closeup through main, and four lamps. At
                // the start the wheel test expects only the first lamp to be lit.
                c.blocks = Enumerable.Range(0, 4).Select(i => s.Part<Block>(c, "block" + i, b => b.main = c)).ToArray();
                c.lamps = Fixture.Blanks(c, "lamp", 4);
                s.Tap(c, "wheel");
                // The wheel sits on tile (1, 2), and GetTilePosition turns the tile into a world
                // position.
                c.wheel.transform.position = c.GetTilePosition(new Vector2(1, 2));
                s.Tap(c, "reset");
            });
            // The orange lies in the main view, not in a closeup; it is picked up by tapping
            // orangeItem.
            s.Pickable(s.main.transform, "orangeItem", "Level4Orange");
            // Only closeups 1, 3, 5, 6 and 8 get a button, which the tests tap as closeupBtnN; the
            // others are reached through those or opened directly with OpenCloseup.
            foreach (int id in new[] { 1, 3, 5, 6, 8 }) s.CloseupButton(id);
        });
    }

    // Moves on the block board: "W" turns the wheel; "2d3" slides block 2 three tiles down (d, u, l, r).
    void Slide(string moves)
    {
        // Each move has one digit for the block index and one digit for the count; a direction
        // letter other than d, u or l moves the block right. For example, "2d3" drags blocks[2] by
        // (0, -1.11, 0) * 3 = (0, -3.33, 0), which is three tiles of 1.11.
        foreach (string m in moves.Split(' '))
        {
            if (m == "W") { Fixture.Tap("wheel", 0.5f); continue; }
            int n = m[2] - '0';
            Vector3 step = m[1] == 'd' ? new Vector3(0, -1.11f, 0) : m[1] == 'u' ? new Vector3(0, 1.11f, 0)
                : m[1] == 'l' ? new Vector3(-1.11f, 0, 0) : new Vector3(1.11f, 0, 0);
            Fixture.Drag(blocks.blocks[m[0] - '0'].gameObject, step * n);
        }
    }

    [Fact]
    public void PlaysToTheMainDoor()
    {
        Level4 level = Enter();
        Fixture.Tap("closeupBtn5");
        // A drag of +2 takes the bar from its first snap position to its second.
        Fixture.Drag(Fixture.Find("metalBar"), new Vector3(2, 0, 0), 30);
        Assert.True(level.barOpen.activeSelf);
        Fixture.Tap("doorClosedLeft");
        Fixture.Tap("doorClosedRight");
        Fixture.Tap("catcherItem");
        Fixture.Tap("knifeItem");
        Fixture.Back();
        Fixture.Tap("orangeItem");
        // Selecting the knife and then the orange yields Level4OrangeCut, which is used on
        // orangeTapArea in closeup 1 below.
        Fixture.Select("Level4Knife");
        Fixture.Select("Level4Orange");

        Fixture.Tap("closeupBtn1");
        Fixture.Tap("puzzle");
        Fixture.Use("Level4OrangeCut", "orangeTapArea");
        // A 1080-degree turn passes the thousand-degree mark at which the juice test expects
        // puzzleState to become 1.
        Fixture.Turn(Fixture.Find("orangeObj"), -1080);
        Player.Run(4.5f);
        for (int i = 0; i < 3; i++) Fixture.Tap("puzzle");
        Fixture.Back();

        Fixture.Tap("closeupBtn6");
        Fixture.Tap("puzzle");
        // The order of field taps that the gear puzzle needs on the way out.
        foreach (int f in new[] { 1, 2, 4, 5, 3, 2, 6 }) Fixture.Tap("field" + f, 0.7f);
        Player.Run(1.5f);
        Fixture.Use("Level4Catcher", "flyTapArea");
        Fixture.Back();

        Fixture.Tap("closeupBtn8");
        Fixture.Tap("puzzle");
        // The block board's solution, written in the move format that Slide reads. The assertion
        // after it checks that the board reports puzzleDone.
        Slide("W 2d3 3r1 3d2 1r2 3l1 W 2u1 3u1 W 2l1 W 1d2 3r2 2u1 W 1l1 W 2r1 1u1");
        Assert.True(blocks.puzzleDone);
        Player.Run(1.5f);
        Fixture.Tap("syringeItem");
        // The fly caught in closeup 6 goes to the flower before the syringe does. The plant test
        // shows that the syringe stays empty without this step.
        Fixture.Use("Level4Fly", "flower");
        Fixture.Tap("flower");
        Fixture.Use("Level4Syringe", "flower");
        // Combining the orange cup with the full syringe yields Level4CupAcid, the item that is
        // then used on the lock.
        Fixture.Select("Level4CupOrange");
        Fixture.Select("Level4SyringeFull");
        Fixture.Back();

        Fixture.Tap("closeupBtn3");
        Fixture.Tap("door");
        Fixture.Use("Level4CupAcid", "lock");
        Player.Run(3.5f);
        // The first door tap after the acid hides doorMain, and the next tap ends the level; the
        // saved record then reads 4.
        Fixture.Tap("door");
        Assert.False(level.doorMain.activeSelf);
        Fixture.Tap("door");
        Assert.Equal(4, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void JuiceFlowsOnlyPastAThousandDegrees()
    {
        Level4 level = Enter();
        level.OpenCloseup(2);
        Inventory.instance.CollectItem("Level4OrangeCut");
        Player.Run(1);
        Fixture.Use("Level4OrangeCut", "orangeTapArea");
        // After 720 degrees the juice has not started (puzzleState 0). Another 360 degrees makes
        // 1080, which is past a thousand, and the state becomes 1.
        Fixture.Turn(Fixture.Find("orangeObj"), -720);
        Assert.Equal(0, cup.puzzleState);
        Fixture.Turn(Fixture.Find("orangeObj"), -360);
        Assert.Equal(1, cup.puzzleState);
        Player.Run(3.5f);
        Assert.Equal(0, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void GearsMoveOnlyIntoTheFreeConnectedField()
    {
        Level4 level = Enter();
        level.OpenCloseup(7);
        Player.Run(0.5f);
        Vector3 gear5 = gears.gears[4].transform.position;
        // Field 6 is not a free, connected field for gear 5, so gear 5 stays where it was. The tap
        // on field 1 then moves gears[1].
        Fixture.Tap("field3");
        Fixture.Tap("field6");
        Assert.Equal(gear5, gears.gears[4].transform.position);
        Fixture.Tap("field1");
        Assert.Equal(new Vector3(0, 1.67f, 0), gears.gears[1].transform.position);
        Assert.False(gears.complete);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void WheelCarriesAndTurnsABlockAndResetUndoesIt()
    {
        Level4 level = Enter();
        level.OpenCloseup(9);
        Player.Run(0.5f);
        Assert.Equal(new[] { true, false, false, false }, blocks.lamps.Select(l => l.activeSelf));
        Block block0 = blocks.blocks[0], block1 = blocks.blocks[1];
        // Each block slides one tile down before the wheel turns. block1, taken up by the wheel,
        // ends on tile (2, 2), turned to 180 degrees and placed at that tile's position within
        // 0.01.
        Slide("0d1 1d1 W");
        Assert.Equal(new Vector2(0, 0), block0.tile);
        Assert.Equal(new Vector2(2, 2), block1.tile);
        Assert.Equal(180, (int)System.Math.Round(block1.transform.rotation.eulerAngles.z));
        Assert.True(Vector3.Distance(blocks.GetTilePosition(block1.tile), block1.transform.position) < 0.01f);
        // Reset puts block1 back on its starting tile (1, 0) at its starting angle of 270 degrees.
        Fixture.Tap("reset");
        Assert.Equal(new Vector2(1, 0), block1.tile);
        Assert.Equal(270, (int)System.Math.Round(block1.transform.rotation.eulerAngles.z));
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void PlantBitesAndFillsTheSyringeOnlyFromSlime()
    {
        Level4 level = Enter();
        level.OpenCloseup(8);
        Player.Run(0.5f);
        // A tap on the flower shows the plant for a short time only: it is still shown after the
        // tap and hidden 0.6 s later.
        Fixture.Tap("flower", 0.5f);
        Assert.True(plant.plant.activeSelf);
        Player.Run(0.6f);
        Assert.False(plant.plant.activeSelf);
        Inventory.instance.CollectItem("Level4Syringe");
        Player.Run(1);
        // Without slime from the fly on the flower, using the syringe leaves Level4Syringe in the
        // inventory and gives no Level4SyringeFull.
        Fixture.Use("Level4Syringe", "flower");
        Assert.NotNull(Fixture.Item("Level4Syringe"));
        Assert.Null(Fixture.Item("Level4SyringeFull"));
        Assert.Empty(Player.errors);
    }
}

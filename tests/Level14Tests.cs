// Level 14 (the old station): a fixture scene with the closeups the train needs, the path to the
// wheel that starts it, and the rules of the paperclip pin lock, the electric block puzzle, the key
// and the wheel.
using UnityEngine;
using Xunit;

public class Level14Tests
{
    /// <summary>
    /// The four pickables laid out in the main view; the path combines them in pairs.
    /// </summary>
    static readonly string[] Items = { "Room14Paperclips", "Room14Pliers", "Room14Bottle", "Room14Cloth" };
    Closeup14_1 box;
    Closeup14_3 pinLock;
    Closeup14_9 cab;
    Closeup14_10 keyView;
    Closeup14_11 puzzle;
    GameObject clipUp, clipDown;
    Block14 goalBlock, blocker;

    Level14 Enter()
    {
        return Fixture.Enter<Level14>(14, s =>
        {
            box = s.Closeup<Closeup14_1>(1, 0, c =>
            {
                s.Area(c, "lockTap");
                s.Tap(c, "schemeTap");
                c.schemeHintBig.SetActive(false);
                // The key in the small box starts disabled, so it cannot be picked up until both
                // pin sets fold.
                Interactable key = s.Pickable(c, "Room14Key", "Room14Key");
                key.isEnabled = false;
                c.smallBoxContent = key.gameObject;
            });
            s.Closeup<Closeup>(2);
            pinLock = s.Closeup<Closeup14_3>(3, 1, c =>
            {
                s.Area(c, "lockTap");
                c.paperClips.SetActive(false);
                // The blocker is moved out to x = 9.
                c.blocker.transform.position = new Vector3(9, 0, 0);
                // The holders sit off the closeup's origin, as in the scene.
                c.pinsUp.transform.position = new Vector3(0, 0.5f, 0);
                c.pinsDown.transform.position = new Vector3(0, -0.5f, 0);
                c.paperClips.transform.position = new Vector3(0.5f, 0, 0);
                // One pin a set: the upper clip folds the first, the lower clip the second.
                clipUp = Clip(s, c, c.pinsUp, 1, 1, 1);
                // The lower pin is second in order, so its clip must slide only after the upper
                // one.
                clipDown = Clip(s, c, c.pinsDown, 3, -1, 2);
            });
            // Closeups 4, 5, 7 and 8 are plain placeholders; 6 is a Closeup14_6 with nothing set
            // up.
            for (int i = 4; i <= 5; i++) s.Closeup<Closeup>(i);
            s.Closeup<Closeup14_6>(6);
            for (int i = 7; i <= 8; i++) s.Closeup<Closeup>(i);
            cab = s.Closeup<Closeup14_9>(9, 0, c =>
            {
                s.Area(c, "keyTap");
                c.key.SetActive(false);
                c.lightGreen.SetActive(false);
                // The wheel snaps between 0 and 0 and starts disabled. The key test expects it to
                // stay at 0 until the key, the window and power are all in place.
                c.wheel = Dial(s, c, "wheel", 0).gameObject;
                c.wheel.GetComponent<Rotator>().isEnabled = false;
                // A vertical lever with two units of travel. Dragging it all the way up takes the
                // path to closeup 5.
                s.Part<Slider>(c, "lever", l => { l.direction = Slider.SliderType.Vertical; l.yMin = l.transform.position.y; l.yMax = l.yMin + 2; });
                s.Part<UseTarget>(c, "windowDirty", u => u.id = "Room14Clothwet");
            });
            keyView = s.Closeup<Closeup14_10>(10, 9, c =>
            {
                s.Part<UseTarget>(c, "keyHole", u => u.id = "Room14Key");
                // The key snaps between 0 and -90. Only the full -90 turn counts, and it stays
                // hidden until the key is used on the hole.
                c.key = Dial(s, c, "key", -90).gameObject;
                c.key.SetActive(false);
            });
            // A 4 x 4 grid: the goal block (type 1) on tile (0,0) must reach tile (3,0) past a type-2 block on (2,0).
            puzzle = s.Closeup<Closeup14_11>(11, 0, c =>
            {
                goalBlock = Block(s, c, "goalBlock", 1, new Vector2(0, 0));
                blocker = Block(s, c, "blocker", 2, new Vector2(2, 0));
                c.blocks = new[] { goalBlock, blocker };
                c.goalType = 1;
                c.goalTile = new Vector2(3, 0);
            });
            foreach (var item in Items) s.Pickable(s.main.transform, item, item);
            foreach (int id in new[] { 1, 9, 11 }) s.CloseupButton(id);
        });
    }

    static GameObject Clip(LevelScene<Level14> s, Closeup14_3 c, GameObject pins, int id, float y, int order)
    {
        // Position is set after SetParent and in world coordinates, so the pin sits at y whatever
        // the holder's offset. The pin test expects the upper pin at y = 1.
        var pin = new GameObject("pin").AddComponent<ComboSlider>();
        pin.transform.SetParent(pins.transform);
        pin.transform.position = new Vector3(-2.2f, y, 0);
        pin.clipId = id;
        pin.sliderQueueOrder = order;
        // Each holder has a single pin, so each pin is the last of its set.
        pin.isLast = true;
        return s.Part<Slider>(c.paperClips.transform, "clip" + id, l =>
        {
            l.main = c;
            l.doUpdate = false;
            l.transform.position = new Vector3(-3, y, 0);
            l.direction = Slider.SliderType.Horizontal;
            l.xMin = -3;
            // The clip slides from x = -3 to x = -1, which is exactly the two-unit drag that Slide
            // makes.
            l.xMax = -1;
            Paperclip p = l.gameObject.AddComponent<Paperclip>();
            p.pins = pins;
            p.clipId = id;
            p.clipWidth = 1;
        }).gameObject;
    }

    static Rotator Dial(LevelScene<Level14> s, Closeup c, string name, float end)
    {
        // The dial snaps between 0 and end and starts at 0.
        return s.Part<Rotator>(c, name, r => { r.snap = true; r.snapAngles = new[] { 0f, end }; r.targetAngle = r.currentAngle = 0; });
    }

    static Block14 Block(LevelScene<Level14> s, Closeup14_11 c, string name, int type, Vector2 tile)
    {
        return s.Part<Block14>(c, name, b =>
        {
            b.gameObject.AddComponent<BoxCollider2D>();
            b.main = c;
            b.type = type;
            b.tile = tile;
        });
    }

    // Slides a paperclip two units right and holds it there until it has caught up.
    static void Slide(GameObject clip) { Fixture.Drag(clip, new Vector3(2, 0, 0), hold: 0.5f); }

    // Drags the block by a number of tiles right (x) and down (y).
    void Drag(Block14 block, float x, float y)
    {
        // Tiles are scaled by gridSize, and y is negated so that a positive y drags downward. For
        // example, with a grid size of 1.5, Drag(b, 0, 1) drags by (0, -1.5, 0).
        Fixture.Drag(block.gameObject, new Vector3(x * puzzle.gridSize.x, -y * puzzle.gridSize.y, 0));
    }

    [Fact]
    public void PlaysToTheTrainLeavingTheStation()
    {
        Level14 level = Enter();
        foreach (var item in Items) Fixture.Tap(item);
        // Selecting paperclips and pliers, then bottle and cloth, gives Room14Sperc and
        // Room14Clothwet, which are used later.
        Fixture.Select("Room14Paperclips");
        Fixture.Select("Room14Pliers");
        Fixture.Select("Room14Bottle");
        Fixture.Select("Room14Cloth");

        Fixture.Tap("closeupBtn1");
        Fixture.Tap("schemeTap");
        Assert.True(box.schemeHintBig.activeSelf);
        Fixture.Back();
        // Going back hides the big scheme hint again.
        Assert.False(box.schemeHintBig.activeSelf);
        Fixture.Tap("closeupBtn1");
        Fixture.Tap("lockTap");
        Fixture.Use("Room14Sperc", "lockTap");
        Slide(clipUp);
        // Upper clip first, then lower, which is the pins' order. This opens the box: the test
        // expects closeup 0 and the suitcase cover gone.
        Slide(clipDown);
        Assert.Equal(0, level.currentCloseupId);
        Assert.False(level.suitcaseCover.activeSelf);
        Fixture.Tap("Room14Key");
        Fixture.Back();

        Fixture.Tap("closeupBtn9");
        Fixture.Drag(Fixture.Find("lever"), new Vector3(0, 2, 0));
        Assert.Equal(5, level.currentCloseupId);
        Fixture.Back();
        Fixture.Tap("closeupBtn9");
        Fixture.Use("Room14Clothwet", "windowDirty");
        Fixture.Tap("keyTap");
        Fixture.Use("Room14Key", "keyHole");
        Fixture.Turn(keyView.key, -90);
        Assert.Equal(8, level.currentCloseupId);
        Assert.True(cab.key.activeSelf);
        Fixture.Back();

        Fixture.Tap("closeupBtn11");
        Drag(blocker, 0, 1);
        // 3.5 tiles to the right is past the grid's end, so the block stops on the goal tile (3,0)
        // once the blocker has moved down.
        Drag(goalBlock, 3.5f, 0);
        Player.Run(1);
        Assert.Equal(-1, level.currentCloseupId);
        Assert.True(cab.lightGreen.activeSelf);
        Fixture.Tap("closeupBtn11");
        // Once the puzzle is solved, its button no longer opens a closeup.
        Assert.Equal(-1, level.currentCloseupId);

        Fixture.Tap("closeupBtn9");
        // Key, window and power are all in place, so the wheel turn and seven seconds of play
        // finish the level.
        Fixture.Turn(cab.wheel, -300);
        Player.Run(7);
        Assert.Equal(14, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void PinsFoldOnlyInOrderAndBothSetsOpenTheSmallBox()
    {
        Level14 level = Enter();
        Fixture.Tap("closeupBtn1");
        // The key is still disabled, so tapping it collects nothing.
        Fixture.Tap("Room14Key");
        Assert.Null(Fixture.Item("Room14Key"));
        level.OpenCloseup(3);
        pinLock.paperClips.SetActive(true);

        // The lower clip first: its pin is second in order, so every pin and clip goes back.
        Slide(clipDown);
        Player.Run(0.5f);
        Assert.Equal(-3f, clipDown.GetComponent<Slider>().xMin);
        Assert.Equal(-3f, clipDown.transform.position.x, 2);
        Assert.Equal(0, pinLock.pinsDown.transform.GetChild(0).GetComponent<ComboSlider>().sliderPos);
        Assert.Equal(1f, pinLock.pinsUp.transform.GetChild(0).position.y, 3);

        // The upper clip in turn folds its pin, and the test expects closeup 2.
        Slide(clipUp);
        Assert.Equal(1, pinLock.pinsUp.transform.GetChild(0).GetComponent<ComboSlider>().sliderPos);
        Assert.Equal(2, level.currentCloseupId);
        // The lower clip, now in order, folds the second set. This opens the small box, hides its
        // lock tap and lets the key be picked up.
        Slide(clipDown);
        Assert.Equal(0, level.currentCloseupId);
        Assert.False(Fixture.Areas(box).transform.FindChild("lockTap").gameObject.activeSelf);
        Fixture.Tap("Room14Key");
        Assert.NotNull(Fixture.Item("Room14Key"));
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void AResetLocksBothSetsAgain()
    {
        Level14 level = Enter();
        level.OpenCloseup(3);
        pinLock.paperClips.SetActive(true);
        // Both pins first in order: the upper set opens, the lower clip out of turn resets all.
        pinLock.pinsDown.transform.GetChild(0).GetComponent<ComboSlider>().sliderQueueOrder = 1;
        Slide(clipUp);
        Slide(clipDown);
        Player.Run(0.5f);
        Assert.Equal(0, pinLock.pinsUp.transform.GetChild(0).GetComponent<ComboSlider>().sliderPos);
        Slide(clipDown);
        // After the reset only the lower set is folded, so the box stays shut and the test expects
        // closeup 2 rather than 0.
        Assert.Equal(2, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void BlocksStayInTheGridStopBeforeOthersAndSnapToTiles()
    {
        Enter();
        Fixture.Tap("closeupBtn11");
        // A drag to the left past the grid edge leaves the block on (0,0).
        Drag(goalBlock, -2, 0);
        Assert.Equal(new Vector2(0, 0), goalBlock.tile);
        // Three tiles to the right stops on (1,0), just before the blocker on (2,0).
        Drag(goalBlock, 3, 0);
        Assert.Equal(new Vector2(1, 0), goalBlock.tile);
        // 1.4 tiles down snaps to row 1, and the y position must match that tile's position.
        Drag(goalBlock, 0, 1.4f);
        Assert.Equal(new Vector2(1, 1), goalBlock.tile);
        Assert.Equal(puzzle.GetTilePosition(goalBlock.tile).y, goalBlock.transform.position.y, 1);
        // A block of another type on the goal tile solves nothing.
        Drag(blocker, 0.6f, 0);
        Assert.Equal(new Vector2(3, 0), blocker.tile);
        Assert.False(puzzle.puzzleDone);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void KeyTurnsOnlyToItsEndAndTheWheelWaitsForKeyWindowAndPower()
    {
        Level14 level = Enter();
        Rotator wheel = cab.wheel.GetComponent<Rotator>();
        Fixture.Tap("closeupBtn9");
        Fixture.Turn(cab.wheel, -300);
        Assert.Equal(0f, wheel.targetAngle);

        Inventory.instance.CollectItem("Room14Key", new Vector2(), true);
        Fixture.Tap("keyTap");
        Fixture.Use("Room14Key", "keyHole");
        // A turn of -40 does not reach the key's end, and the test expects the closeup to stay 9.
        Fixture.Turn(keyView.key, -40);
        Assert.Equal(9, level.currentCloseupId);
        // The full -90 turn is accepted, and the test expects closeup 8.
        Fixture.Turn(keyView.key, -90);
        Assert.Equal(8, level.currentCloseupId);
        Fixture.Turn(cab.wheel, -300);
        // The key is in but the window is still dirty, so the wheel's target stays at 0.
        Assert.Equal(0f, wheel.targetAngle);

        // Clean window, no power: the wheel turns but springs back, and the train stays.
        Inventory.instance.CollectItem("Room14Clothwet", new Vector2(), true);
        Fixture.Use("Room14Clothwet", "windowDirty");
        Fixture.Turn(cab.wheel, -300);
        Assert.Equal(0f, wheel.targetAngle);
        Assert.True(wheel.isEnabled);
        Assert.Empty(Player.errors);
    }
}

// Play inside a level entered as the player enters it, on small scenes of real levels: closeups, items,
// level complete, ads and the outro, story, tutorial and help, ambient sounds, water tiles, meteors.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

public class InLevelTests
{
    // What the parts report to the two level-4 closeups below, as "component:action".
    static List<string> reports = new List<string>();
    /// <summary>
    /// Subclasses of the two level-4 closeups that log each report as name:action and then hand it
    /// to the base handler, so the game logic still runs. The float value is passed through but
    /// never logged.
    /// </summary>
    class Juicer : Closeup4_2 { public override void ComponentAction(BaseComponent c, float v, string a = "") { reports.Add(c.name + ":" + a); base.ComponentAction(c, v, a); } }
    class Cabinet : Closeup4_5 { public override void ComponentAction(BaseComponent c, float v, string a = "") { reports.Add(c.name + ":" + a); base.ComponentAction(c, v, a); } }

    // The actions reported by that part, without the value it reports every frame (checked apart).
    static string[] Actions(string part)
    {
        // Requires at least one bare "part:" entry, which is the report with an empty action.
        Assert.Contains(part + ":", reports);
        // Keeps the named actions in the order they arrived. For example, [metalBar:,
        // metalBar:startDrag, metalBar:, metalBar:release] yields [metalBar:startDrag,
        // metalBar:release].
        return reports.Where(r => r.StartsWith(part + ":") && r != part + ":").ToArray();
    }

    // Level 1: closeups 1-6 with the handle, the round gear and the puzzle tap; the gear in the main view.
    static void Level1Scene(LevelScene<Level1> s)
    {
        // The arguments are the closeup number, then the closeup Back returns to (0 for the main
        // view), then the setup. currentCloseupId is one less than the number: closeupBtn2 gives
        // 1, and the puzzle tap here reaches 5, which is closeup 6.
        s.Closeup<Closeup1_1>(1, 0, c => { c.panels = new[] { new GameObject("panel") }; s.Pickable(c, "handle", "Level1Handle"); });
        s.Closeup<Closeup1_2>(2, 0, c => { c.panels = new[] { new GameObject("panel") }; s.Tap(c, "puzzle"); });
        s.Closeup<Closeup1_3>(3);
        s.Closeup<Closeup1_4>(4, 0, c => c.doorParts = new GameObject[0]);
        s.Closeup<Closeup1_5>(5, 1);
        // The round gear is a pickable inside closeup 6, while the plain gear on the next line
        // lies in the main view.
        s.Closeup<Closeup1_6>(6, 2, c => c.gear = s.Pickable(c, "gearRound", "Level1RoundGear"));
        s.Pickable(s.main.transform, "gear", "Level1Gear");
        // Buttons for closeups 1 to 4 only; closeup 5 and 6 are reached from inside other
        // closeups.
        for (int i = 1; i <= 4; i++) s.CloseupButton(i);
    }

    [Fact]
    public void CloseupsOpenFromTheMainViewTakeTapsAndGoBackToTheirParent()
    {
        Fixture.Boot();
        Level1 level = Fixture.Enter<Level1>(1, Level1Scene);
        Fixture.Tap("closeupBtn2");
        Assert.Equal(1, level.currentCloseupId);
        // Opening a closeup shows it and the back button and hides the main level together.
        Assert.True(level.closeups[1].activeSelf && LevelUI.instance.backButton.activeSelf && !level.mainLevel.activeSelf);
        Fixture.Tap("puzzle");
        // The puzzle tap in closeup 2 opens closeup 6, whose parent argument is 2, so the next
        // Back lands on id 1 rather than the main view.
        Assert.Equal(5, level.currentCloseupId);
        Fixture.Back();
        Assert.Equal(1, level.currentCloseupId);
        Fixture.Back();
        // -1 means no closeup is open.
        Assert.Equal(-1, level.currentCloseupId);
        Assert.True(level.mainLevel.activeSelf && !LevelUI.instance.backButton.activeSelf);
        Fixture.Tap("closeupBtn4"); // disabled by Level1.InitLevel
        Assert.Equal(-1, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ItemsArePickedRemovedSelectedCombinedAndUsedAndPartsReport()
    {
        Fixture.Boot();
        // reports is static, so entries from an earlier run are cleared first.
        reports.Clear();
        GameObject copy = null;
        Level4 level = Fixture.Enter<Level4>(4, s =>
        {
            // copy is a second orangeItem inside closeup 1. After the main-view orange is picked
            // up it must compare equal to null, which means it was destroyed.
            s.Closeup<Closeup4_1>(1, 0, c => { s.Tap(c, "puzzle"); copy = Fixture.Child(c.gameObject, "orangeItem"); });
            s.Closeup<Juicer>(2, 1, c =>
            {
                // snap holds the orange at -90 degrees. The two turns below add up to 1440 degrees
                // of drag, under maxValue 2000.
                c.orange = s.Part<Rotator>(c, "orangeObj", r => { r.maxValue = 2000; r.snap = true; r.snapAngles = new[] { -90f }; });
                c.orange.gameObject.SetActive(false);
                c.orangeTapArea = s.Part<UseTarget>(c, "orangeTapArea", u => u.id = "Level4OrangeCut");
                c.juice.AddComponent<SpriteRenderer>();
            });
            s.Closeup<Closeup4_3>(3);
            s.Closeup<Closeup4_4>(4, 3);
            s.Closeup<Cabinet>(5, 0, c =>
            {
                c.leftDoor = s.Part<Interactable>(c, "doorClosedLeft");
                c.rightDoor = s.Part<Interactable>(c, "doorClosedRight", i => i.gameObject.AddComponent<SpriteRenderer>());
                c.knife = s.Pickable(c, "knife", "Level4Knife");
                // xMin is assigned inside the expression and read by xMax, so the bar slides 2
                // units right from where it stands. If it starts at x = 0, xMin = 0, xMax = 2, and
                // a 3-unit drag overshoots and snaps back to 2.
                s.Part<Slider>(c, "metalBar", b => { b.direction = Slider.SliderType.Horizontal; b.xMax = 2 + (b.xMin = b.transform.position.x); b.snap = true; b.snapPositions = new[] { b.xMin, b.xMax }; });
            });
            // A plain popup closeup bound to the knife; selecting the knife in the inventory opens
            // it (id 5).
            s.Closeup<Closeup>(6, 0, c => { c.isPopup = true; c.inventoryItemId = "Level4Knife"; });
            s.Pickable(s.main.transform, "orangeItem", "Level4Orange");
            s.CloseupButton(1);
            s.CloseupButton(5);
        });
        Inventory inventory = Inventory.instance;

        // A pickup flies from its screen spot into the first free slot, the inventory waiting; copies go.
        GameObject orange = Fixture.Find("orangeItem");
        // The canvas position is taken before the tap, because the pickup leaves the scene.
        Vector3 from = Utils.WorldToCanvasPosition(orange.transform.position);
        Player.Tap(orange);
        GameObject flying = inventory.items[0];
        // Right after the tap the item is already in slot 0 but still near its screen spot, within
        // 40 units, and the inventory is disabled while it flies.
        Assert.True(!inventory.isEnabled && Vector3.Distance(from, flying.transform.position) < 40);
        // One second is enough for the flight to end and the inventory to re-enable.
        Player.Run(1);
        Assert.True(inventory.isEnabled && copy == null);
        Assert.Equal(inventory.slots[0].transform.localPosition, flying.transform.localPosition);
        Assert.Equal("Level4/Level4Orange", flying.GetComponent<InventoryItem>().image.sprite.name);

        // The cabinet's bar slides and snaps; the door it frees fades; the knife goes to slot 2.
        Fixture.Tap("closeupBtn5");
        Fixture.Drag(Fixture.Find("metalBar"), new Vector3(3, 0, 0));
        // The slider reports release before snap, the reverse of the rotator's order checked
        // later.
        Assert.Equal(new[] { "metalBar:startDrag", "metalBar:release", "metalBar:snap" }, Actions("metalBar"));
        // closeupControllers is indexed like currentCloseupId, so index 4 is the cabinet, closeup
        // 5.
        Assert.True(((Cabinet)level.closeupControllers[4]).rightDoor.isEnabled);
        Fixture.Tap("doorClosedRight");
        GameObject door = Fixture.Find("doorClosedRight");
        // The opened door fades to alpha 0 and loses its collider, so it no longer takes taps.
        Assert.True(door.GetComponent<SpriteRenderer>().color.a == 0 && !door.GetComponent<BoxCollider2D>().enabled);
        Fixture.Tap("knife");
        Assert.Equal("Level4Knife", inventory.items[1].GetComponent<InventoryItem>().type);

        // The knife's popup opens on select and closes on deselect; knife on orange gives the cut orange.
        Fixture.Select("Level4Knife");
        // Selecting the knife opens its popup (id 5); selecting it again returns to the cabinet
        // (id 4).
        Assert.Equal(5, level.currentCloseupId);
        Fixture.Select("Level4Knife");
        Assert.Equal(4, level.currentCloseupId);
        Fixture.Select("Level4Knife");
        Fixture.Select("Level4Orange");
        // Selecting the orange while the knife is selected leaves the cabinet as the current
        // closeup, not the popup.
        Assert.Equal(4, level.currentCloseupId);
        Assert.Equal(0, inventory.GetSlotPositionOfType("Level4OrangeCut"));
        // Both source items are consumed; only the cut orange remains, in slot 0.
        Assert.Single(inventory.items, i => i != null);

        // The juicer takes the cut orange; turning it reports, snaps, and past 1000 fills the cup.
        Fixture.Back();
        // Closeup 1, then its puzzle tap opens the juicer, closeup 2, whose parent is 1.
        Fixture.Tap("closeupBtn1");
        Fixture.Tap("puzzle");
        Fixture.Select("Level4OrangeCut");
        // Cleared again so that only the juicer's reports from here on are checked.
        reports.Clear();
        Fixture.Tap("orangeTapArea");
        // The tap area reports the used item's type as its action.
        Assert.Contains("orangeTapArea:Level4OrangeCut", reports);
        Assert.True(inventory.items[0] == null && Closeup4_1.instance.orange.activeSelf);
        GameObject dial = Fixture.Find("orangeObj");
        Fixture.Turn(dial, -180);
        // The rotator reports snap before release.
        Assert.Equal(new[] { "orangeObj:startDrag", "orangeObj:snap", "orangeObj:release" }, Actions("orangeObj"));
        Fixture.Turn(dial, -1260);
        Assert.True(Closeup4_2.instance.haveJuice);
        Player.Run(4);
        // After the juice and 4 seconds, play returns to closeup 1 (id 0) with its puzzleState
        // advanced to 1.
        Assert.True(level.currentCloseupId == 0 && Closeup4_1.instance.puzzleState == 1);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void LevelCompleteSavesAndShowsTheNextLevelTheAdAndAfterTheLastTheOutro()
    {
        Fixture.BootAt(3);
        Level4 level = Fixture.Enter<Level4>(4, s => s.CloseupButton(1));
        // Set after Enter. With it on, the single tap on closeupBtn1 below finishes the level.
        Main.oneTapLevelFinish = true;

        // Options, select level, back: the level again.
        Fixture.Click(LevelUI.instance.levelButton, 1);
        Fixture.Click(WindowManager.instance.options.selectLevelButton, 2);
        // Going to level select deactivates the level; coming back reactivates the same object.
        Assert.True(Main.instance.location == Main.Location.LEVEL_SELECT && !level.gameObject.activeInHierarchy);
        Fixture.Click(LevelSelect.instance.backButton, 1);
        Assert.True(Main.instance.location == Main.Location.GAME && level.gameObject.activeInHierarchy);

        // Done: the record is saved, the screen stays covered until the ad has played.
        Fixture.Tap("closeupBtn1", 1.5f);
        // Finishing saves 4 as the record and logs the LevelComplete_4 analytics event.
        Assert.True(Game.levelDone && Fixture.SavedRecord() == 4 && Player.analyticsEvents.Contains("LevelComplete_4"));
        // The screen is fully covered (alpha 1) and no ad has been shown yet.
        Assert.True(GUI.color.a == 1 && Player.adsShown.Count == 0);
        Player.Run(0.5f);
        Assert.Equal(new[] { "video" }, Player.adsShown);
        Player.Run(2);
        // Once the ad has run, the cover clears to alpha 0 and level select shows.
        Assert.True(GUI.color.a == 0 && Main.instance.location == Main.Location.LEVEL_SELECT);
        // The pointer shows the next level zero-padded to two digits.
        Assert.Equal("05", LevelSelect.instance.pointerText.text);
        Fixture.Click(LevelSelect.instance.backButton, 1);
        Assert.Equal(Main.Location.NONE, Main.instance.location);

        // The last level: options, main menu; then done, with no ad, the outro plays and ends in more games.
        Fixture.BootAt(14);
        Fixture.Enter<Level15>(15, s => s.CloseupButton(1));
        Fixture.Click(LevelUI.instance.levelButton, 1);
        Fixture.Click(WindowManager.instance.options.mainMenuButton, 2);
        Assert.True(Main.instance.location == Main.Location.NONE && LevelSelect.instance.mainMenu.activeSelf);
        Fixture.Enter<Level15>(15, s => s.CloseupButton(1));
        Main.oneTapLevelFinish = true;
        Fixture.Tap("closeupBtn1", 12);
        Assert.True(Fixture.SavedRecord() == 15 && Player.adsShown.Count == 0);
        Assert.Equal(Language.GetText("outroText1"), LevelSelect.instance.outroText.text);
        // Each blocker click advances the outro. After the second text, it closes the outro box
        // and opens more games.
        Fixture.Click(LevelSelect.instance.blocker, 4);
        Assert.Equal(Language.GetText("outroText2"), LevelSelect.instance.outroText.text);
        Fixture.Click(LevelSelect.instance.blocker, 2);
        Assert.True(WindowManager.instance.moreGames.gameObject.activeSelf && !LevelSelect.instance.outroBox.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void StoriesAdvanceOnTapsTutorialOnEventsAndHelpOffersTheWalkthrough()
    {
        Fixture.Boot();
        Tutorial tutorial = Tutorial.instance;
        // steps[n] is the number of story texts for level n, and index 0 is unused. For example,
        // steps[4] = 1, so level 4 shows storyLevel4_1 only.
        int[] steps = { 0, 2, 1, 1, 1, 2, 2, 2, 3, 1, 1, 2, 1, 1, 1, 2 };
        // Levels run from 15 down to 1, so level 1 is the one left entered for the tutorial part
        // below.
        for (int n = 15; n >= 1; n--)
        {
            if (n > 1) Fixture.Enter<Level>(n, s => { }, false);
            else Fixture.Enter<Level1>(1, Level1Scene, false);
            for (int k = 1; k <= steps[n]; k++)
            {
                // The first text appears after 4 seconds; each later one needs a tap on the box.
                if (k == 1) Player.Run(4);
                else Fixture.Click(tutorial.infoBox, 0.1f); // a tap while the text types shows it whole
                Assert.Equal(Language.GetText("storyLevel" + n + "_" + k), tutorial.textBox.text);
                Assert.False(tutorial.helpButton.enabled);
                // A second tap closes or advances the fully shown text.
                Fixture.Click(tutorial.infoBox, 0.1f);
            }
            // After its story the help button is on in every level but level 1.
            Assert.Equal(n > 1, tutorial.helpButton.enabled);
        }

        // Level 1's tutorial: taps, the handle's closeup, the handle, back, the gear, select, combine.
        System.Action next = () => { Player.Run(4); Fixture.Click(tutorial.infoBox, 0.5f); };
        Assert.Equal(0, tutorial.state);
        // Each entry pairs an action with the tutorial state expected after it. The sign gives the
        // box's visibility, so (next, -6) means state 6 with the box hidden.
        var parts = new (System.Action act, int part)[] // negative: the box is hidden
        {
            (next, 1), (next, 2), (() => Fixture.Tap("closeupBtn1"), 3), (() => Fixture.Tap("handle"), 4), (Fixture.Back, 5),
            (next, -6), (() => Fixture.Tap("gear"), 6), (() => Fixture.Select("Level1Handle"), 7), (() => Fixture.Select("Level1Gear"), 8), (next, -8)
        };
        foreach (var (act, part) in parts)
        {
            act();
            Assert.Equal(System.Math.Abs(part), tutorial.state);
            Assert.Equal(part > 0, tutorial.infoBox.activeSelf);
        }
        Assert.Equal(Language.GetText("tutorialText9"), tutorial.textBox.text);

        // Help: with remove-ads the video opens at once; without, the rewarded ad plays first.
        Model.haveRemoveAds = true;
        Fixture.Click(tutorial.helpButton);
        Player.Run(3);
        Assert.True(tutorial.infoBox.activeSelf && tutorial.walkthroughButton.gameObject.activeSelf);
        Assert.Equal(Language.GetText("walkthroughText"), tutorial.textBox.text);
        // With remove-ads set, the walkthrough loads in the web view without any ad.
        Fixture.Click(tutorial.walkthroughButton, 0);
        Assert.Empty(Player.adsShown);
        Assert.Equal("http://www.youtube.com/embed/7sDCFf7lckA?rel=0", Game.instance.webView.loadedUrl);
        UniWebView first = Game.instance.webView;
        Model.haveRemoveAds = false;
        Fixture.Click(tutorial.helpButton);
        Fixture.Click(tutorial.walkthroughButton, 0);
        Assert.Equal(new[] { "rewardedVideo" }, Player.adsShown);
        // The rewarded ad does not replace the web view at once. One frame later a new view takes
        // its place and loads the same address.
        Assert.Same(first, Game.instance.webView);
        Player.Frame();
        Assert.NotSame(first, Game.instance.webView);
        Assert.Equal(first.loadedUrl, Game.instance.webView.loadedUrl);

        // With the help passed, the panel closeup and the slider behind it show the next parts.
        Fixture.Tap("closeupBtn2");
        // Opening closeup 2 moves the tutorial to state 9, and its puzzle tap to 10.
        Assert.Equal(9, tutorial.state);
        Fixture.Tap("puzzle");
        Assert.Equal(10, tutorial.state);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void AmbientSoundsPlayAtTheLevelsIntervals()
    {
        Fixture.Boot();
        Fixture.Enter<Level4>(4, s =>
        {
            s.level.ambientSounds = new[] { "Wind", "Drip" };
            // A fixed 3-second interval (min = max) with no randomizing makes the play times and
            // the clip order predictable.
            s.level.randomize = false;
            s.level.soundInterval = new Vector2(3, 3);
        });
        AudioSource source = Sounds.instance.ambienceSource;
        var plays = new List<(float time, string clip)>();
        AudioClip last = source.clip;
        // Records each change of the ambience clip with its time. Only changes count, so a clip
        // played twice in a row would not be recorded.
        for (int i = 0; i < 600; i++, Player.Frame())
            if (source.clip != last) plays.Add((Time.time, (last = source.clip).name));
        Assert.Equal(3, plays.Count);
        for (int i = 1; i < plays.Count; i++)
        {
            // The spacing stays within about a frame of the 3-second interval, and the two clips
            // alternate.
            Assert.InRange(plays[i].time - plays[i - 1].time, 2.98f, 3.04f);
            Assert.NotEqual(plays[i].clip, plays[i - 1].clip);
        }
        Assert.Equal(0.6f, source.volume);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void AMeteorFallingStraightDownFliesAllTheWayBeforeItLands()
    {
        Fixture.Boot();
        Level level = Fixture.Enter<Level>(4, s => { });
        Meteor meteor = Fixture.Child(level.mainLevel, "meteor").AddComponent<Meteor>();
        // A straight fall of 10 units, from y = 6 to y = -4.
        meteor.startPosition = new Vector3(2, 6, 0);
        meteor.endPosition = new Vector3(2, -4, 0);
        Player.Run(0.5f);
        Assert.True(meteor.flying);
        // After half a second the meteor is still in flight and has moved at least 0.5 units down
        // without passing the end.
        Assert.InRange(meteor.transform.localPosition.y, -4f, 5.5f);
        Player.Run(1.5f);
        Assert.False(meteor.flying);
        // It must have landed within 0.3 of the end point.
        Assert.InRange(meteor.transform.localPosition.y, -4.3f, -3.7f);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void WaterTilesHandEachRenderToTheReflectionAndWaterBaseOfParentOrSelf()
    {
        Fixture.Boot();
        GameObject alone = null, tile = null;
        Fixture.Enter<Level1>(1, s =>
        {
            Level1Scene(s);
            // tile sits under the level's water object; alone has no parent and carries both water
            // components itself.
            tile = Fixture.Child(s.level.water, "tile");
            alone = new GameObject("tileAlone");
            foreach (GameObject water in new[] { s.level.water, alone }) { water.AddComponent<PlanarReflection>(); water.AddComponent<WaterBase>(); }
            foreach (GameObject t in new[] { tile, alone }) { t.AddComponent<WaterTile>(); t.AddComponent<MeshRenderer>(); }
        });
        // One frame is enough for each tile to render.
        Player.Frame();
        foreach (GameObject t in new[] { tile, alone })
        {
            // A tile with a parent uses the parent's components; the root tile uses its own.
            PlanarReflection reflection = (t.transform.parent ?? t.transform).GetComponent<PlanarReflection>();
            WaterBase waterBase = (t.transform.parent ?? t.transform).GetComponent<WaterBase>();
            // Each render hands both the tile's transform and the main camera to the reflection
            // and the water base.
            Assert.True(reflection.lastTile == t.transform && waterBase.lastTile == t.transform);
            Assert.True(reflection.lastCamera == Camera.main && waterBase.lastCamera == Camera.main);
        }
        Assert.Empty(Player.errors);
    }
}

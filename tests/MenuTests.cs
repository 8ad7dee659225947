// The menu jobs played through the boot scene: start screen, level select, windows, shop, popups,
// the back key and the language texts.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test builds the boot scene or a level through Fixture, drives it with clicks, key presses
/// and elapsed time, checks the location, active objects and texts, and ends by requiring that
/// Player.errors is empty.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// These are properties, so they look up the singletons on every use and follow whatever
    /// instance is current after a new boot.
    /// </summary>
    static LevelSelect Select { get { return LevelSelect.instance; } }
    static WindowManager Windows { get { return WindowManager.instance; } }
    static MainMenu Menu { get { return Select.mainMenu.GetComponent<MainMenu>(); } }
    static Main.Location Location { get { return Main.instance.location; } }

    /// <summary>
    /// After the key press, 1.5 seconds of play pass so that its effects are in place before the
    /// caller checks them.
    /// </summary>
    static void Escape()
    {
        Player.Key(KeyCode.Escape);
        Player.Run(1.5f);
    }

    static void ToLevels()
    {
        // The tests expect Location to be LEVEL_SELECT after this click and its 2-second wait.
        Fixture.Click(Menu.playButton, 2);
    }

    // A full round of next from level `from`: each level's play button, P play, U unlock, - greyed.
    static string Round(int from)
    {
        // There is one slot per level, with 15 levels. The first click moves to from % 15 + 1, so
        // from must be the level currently shown. For example, from 5 the clicks visit 6 through
        // 15 and then 1 through 5, filling each slot exactly once and ending back on 5.
        var states = new char[15];
        for (int i = 0, level = from; i < 15; i++)
        {
            Fixture.Click(Select.nextLevelButton, 0.1f);
            level = level % 15 + 1;
            // A disabled play button gives '-'. Otherwise the button text decides: "PLAY" gives
            // 'P' and any other text gives 'U'.
            states[level - 1] = !Select.playButton.enabled ? '-' : Select.playButtonText.text == "PLAY" ? 'P' : 'U';
        }
        Player.Run(2);
        return new string(states);
    }

    [Fact]
    public void StartUpReachesTheStartScreenWithTheTexts()
    {
        Fixture.Boot();
        Assert.Equal(Main.Location.NONE, Location);
        Assert.True(Select.mainMenu.activeInHierarchy && Select.promoObject.activeInHierarchy);
        Assert.False(Select.levelMenu.activeSelf || Windows.gameObject.activeSelf || Game.instance.gameObject.activeSelf);
        Assert.Equal("Do you really want to quit?", Select.exitPopup.textBox.text);
        Assert.Equal("HOW TO PLAY", Windows.helpWindow.header.text);
        Assert.Equal("CONTINUE THE ADVENTURE", Windows.moreGames.headerText.text);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void PlayShowsTheLevelSelectWithTheLevelsName()
    {
        Fixture.Boot();
        ToLevels();
        Assert.Equal(Main.Location.LEVEL_SELECT, Location);
        Assert.True(Select.levelMenu.activeInHierarchy);
        Assert.Equal("The Sewer Shaft", Select.levelName.text);
        Assert.Equal("01", Select.pointerText.text);
        Assert.Equal("PLAY", Select.playButtonText.text);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void PreviousAndNextStepThroughTheLevelsAndWrapAround()
    {
        Fixture.Boot();
        ToLevels();
        Fixture.Click(Select.nextLevelButton, 2);
        Assert.Equal("Pump Station", Select.levelName.text);
        Assert.Equal("02", Select.pointerText.text);
        Fixture.Click(Select.previousLevelButton, 2);
        Fixture.Click(Select.previousLevelButton, 2);
        Assert.Equal("The Last Train", Select.levelName.text);
        Fixture.Click(Select.nextLevelButton, 2);
        Assert.Equal("The Sewer Shaft", Select.levelName.text);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void LevelsOpenWithProgressAndTheirPack()
    {
        Fixture.BootAt(4);
        ToLevels();
        // With progress through level 4, the selection opens on 5. Levels 1 to 5 play, 6 to 8 are
        // greyed, and 9 to 15 show the other text.
        Assert.Equal("PPPPP---UUUUUUU", Round(5));
        // This gives one character per lock image: 'L' where the image is active and 'o' where it
        // is not.
        Assert.Equal("ooooo" + new string('L', 10), string.Concat(Select.lockedImages.Select(g => g.activeSelf ? 'L' : 'o')));
        // One more next after the round moves from 5 to greyed level 6, whose button shows the
        // disabled sprite.
        Fixture.Click(Select.nextLevelButton, 2);
        Assert.Same(Select.playButtonDisabled, Select.playButton.GetComponent<Image>().sprite);

        Model.lastCompleteLevel = 8;
        Assert.Equal("PPPPPPPPUUUUUUU", Round(6));
        for (int i = 0; i < 3; i++) Fixture.Click(Select.nextLevelButton, 2);
        Fixture.Click(Select.playButton, 2);
        Assert.True(Windows.shopWindow.gameObject.activeInHierarchy);
        Fixture.Click(Windows.shopWindow.backButton, 1);
        Assert.Equal(Main.Location.LEVEL_SELECT, Location);

        Model.haveLevelPack1 = true;
        // In the expected string, owning pack 1 turns 9 into 'P' while 10 stays greyed. With pack
        // 3 and progress through 14, only 11 and 12 still read 'U'.
        Assert.Equal("PPPPPPPPP-UUUUU", Round(9));
        Model.haveLevelPack3 = true;
        Model.lastCompleteLevel = 14;
        Assert.Equal("PPPPPPPPPPUUPPP", Round(9));
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void PlayOnAnOpenLevelLoadsItsBareSceneWhoseStoryEnds()
    {
        Fixture.BootAt(1);
        ToLevels();
        // From progress through level 1 the selection is on 2, so play loads the scene "Level2"
        // and hands over to the game.
        Fixture.Click(Select.playButton, 3);
        Assert.Equal("Level2", Main.instance.lastLoadedScene);
        Assert.Equal(Main.Location.GAME, Location);
        Assert.True(Game.instance.gameObject.activeSelf && !Select.gameObject.activeSelf);
        // The level and its help button are checked only once the story has ended.
        Fixture.EndStory();
        Assert.True(Level.instance.mainLevel.activeSelf && Tutorial.instance.helpButton.enabled);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void SoundAndMusicMuteAreSavedAndRestoredAtTheNextStart()
    {
        Fixture.Boot();
        Fixture.Click(Menu.settingsButton, 1);
        OptionsWindow options = Windows.options;
        Fixture.Click(options.soundButton);
        Fixture.Click(options.musicButton);
        // The two clicks mute the effects and music sources at once. The ambience source is
        // checked only after the restart.
        Assert.True(Sounds.instance.efxSource.mute && Sounds.instance.musicSource.mute);

        Fixture.Boot(keepData: true);
        // Both the static flags and the three sources come back muted, and the buttons show their
        // off sprites.
        Assert.True(Sounds.muteSfx && Sounds.muteMusic);
        Assert.True(Sounds.instance.efxSource.mute && Sounds.instance.ambienceSource.mute && Sounds.instance.musicSource.mute);
        options = Windows.options;
        Assert.Same(options.soundOffSprite, options.soundButton.GetComponent<Image>().sprite);
        Assert.Same(options.musicOffSprite, options.musicButton.GetComponent<Image>().sprite);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void OptionsOpensHowToPlayAndTheShopAndBackReturnsToOptions()
    {
        Fixture.Boot();
        Fixture.Click(Menu.settingsButton, 1);
        Fixture.Click(Windows.options.howToPlayButton, 2);
        Assert.True(Windows.helpWindow.gameObject.activeSelf && !Windows.options.gameObject.activeSelf);
        Fixture.Click(Windows.helpWindow.backButton, 2);
        Assert.True(Windows.options.gameObject.activeSelf && !Windows.helpWindow.gameObject.activeSelf);
        Fixture.Click(Windows.options.shopButton, 2);
        // Back from a shop opened out of options returns to options. A second back closes the
        // windows and goes to the start screen.
        Escape();
        Assert.Equal(WindowManager.WindowType.OPTIONS, Windows.currentWindowType);
        Assert.True(Windows.options.gameObject.activeSelf);
        Escape();
        Assert.False(Windows.gameObject.activeSelf);
        Assert.Equal(Main.Location.NONE, Location);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void MoreGamesOpensThePromoAddress()
    {
        Fixture.Boot();
        Fixture.Click(Menu.settingsButton, 1);
        Fixture.Click(Windows.options.moreGamesButton, 2);
        Fixture.Click(Windows.moreGames.downloadButton);
        Fixture.Click(Windows.moreGames.imageButton);
        // Player.openedUrls records every opened address in order. Both buttons open the same
        // promo address.
        Assert.Equal(new[] { Config.PROMO_GOOGLE_PLAY, Config.PROMO_GOOGLE_PLAY }, Player.openedUrls);
        Fixture.Click(Windows.moreGames.backButton, 2);
        Assert.True(Windows.options.gameObject.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void CreditsOpenFromTheStartScreenAndBackClosesThem()
    {
        Fixture.Boot();
        Fixture.Click(Menu.creditsButton, 1);
        Assert.True(Windows.creditsWindow.gameObject.activeSelf);
        Assert.Equal(Main.Location.WINDOW, Location);
        Fixture.Click(Windows.creditsWindow.backButton, 1);
        Assert.False(Windows.gameObject.activeSelf);
        Assert.Equal(Main.Location.NONE, Location);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void SelectLevelInOptionsOpensTheLevelSelect()
    {
        Fixture.Boot();
        Fixture.Click(Menu.settingsButton, 1);
        Fixture.Click(Windows.options.selectLevelButton, 2);
        Assert.False(Windows.gameObject.activeSelf);
        Assert.Equal(Main.Location.LEVEL_SELECT, Location);
        Assert.Equal("The Sewer Shaft", Select.levelName.text);
        Escape();
        Assert.Equal(Main.Location.NONE, Location);
        Assert.Empty(Player.errors);
    }

    // Mend: ToMainMenu from the start screen gives the location back, so the next back key does not close a closed window.
    [Fact]
    public void MainMenuInOptionsLeavesTheWindowsUsable()
    {
        Fixture.Boot();
        Fixture.Click(Menu.settingsButton, 1);
        Fixture.Click(Windows.options.mainMenuButton, 1);
        Assert.False(Windows.gameObject.activeSelf);
        Escape();
        Assert.True(Select.exitPopup.shown);
        // No dismisses the popup before the shop button is tried, so the shop opening shows the
        // windows still work.
        Fixture.Click(Select.exitPopup.noButton);
        Fixture.Click(Menu.shopButton, 1);
        Assert.True(Windows.shopWindow.gameObject.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ShopItemsHaveTitlesAndAPurchaseIsAnsweredUnpaid()
    {
        Fixture.Boot();
        Fixture.Click(Menu.shopButton, 1);
        Shop shop = Windows.shopWindow;
        Assert.DoesNotContain(shop.items, i => i.headerText.text.StartsWith("Missing_"));
        Fixture.Click(shop.items[0].buyButton);
        // Without Store.Billing.paidForTests set, the purchase comes back unpaid: the popup shows
        // the error text and no pack flag is set.
        Assert.True(shop.popup.activeSelf && shop.popupButton.enabled);
        Assert.Equal("Something went wrong. Please try again later.", shop.popupText.text);
        Assert.False(Model.haveLevelPack1 || Model.haveAllIn);
        Fixture.Click(shop.popupButton);
        Assert.False(shop.popup.activeSelf);
        Fixture.Click(shop.backButton, 1);
        Assert.False(Windows.gameObject.activeSelf);
        Fixture.Click(Menu.settingsButton, 1);
        Assert.True(Windows.options.gameObject.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void APaidPurchaseOwnsThePackAndKeepsItAfterARestart()
    {
        Fixture.Boot();
        // This is set before the buy click, so the purchase of items[0] is answered as paid and
        // sets haveLevelPack1.
        Store.Billing.paidForTests = true;
        Fixture.Click(Menu.shopButton, 1);
        Shop shop = Windows.shopWindow;
        Fixture.Click(shop.items[0].buyButton);
        Assert.True(Model.haveLevelPack1 && shop.items[0].tick.activeSelf);
        Assert.False(shop.popup.activeSelf);
        Fixture.Boot(keepData: true);
        Assert.True(Model.haveLevelPack1);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void FinishingLevel3ShowsTheRatePopup()
    {
        Fixture.BootAt(2);
        Player.Scene("Level3", () => new LevelScene<Level>().CloseupButton(1));
        ToLevels();
        Fixture.Click(Select.playButton, 3);
        Fixture.EndStory();
        // This flag is set before the tap that ends the level.
        Main.oneTapLevelFinish = true;
        Fixture.Tap("closeupBtn1", 5);
        Assert.Equal(3, Fixture.SavedRecord());
        Assert.True(Select.ratePopup.gameObject.activeSelf);
        // Back at level select, the next level's name shows under the rate popup.
        Assert.Equal("The Greenhouse", Select.levelName.text);
        Fixture.Click(Select.ratePopup.rateButton);
        Assert.Equal(new[] { Config.RATE_ME_GOOGLE_PLAY }, Player.openedUrls);
        Fixture.Click(Select.ratePopup.closeButton, 1);
        Assert.False(Select.ratePopup.gameObject.activeSelf);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void BackKeyOnTheStartScreenAsksToQuit()
    {
        Fixture.Boot();
        // The back key toggles the exit popup: the first press opens it and the second closes it.
        // The third and fourth presses reopen it, so No and then Yes can be tried; only Yes sets
        // quitRequested.
        Escape();
        Assert.True(Select.exitPopup.gameObject.activeSelf);
        Escape();
        Assert.False(Select.exitPopup.gameObject.activeSelf);
        Escape();
        Fixture.Click(Select.exitPopup.noButton);
        Assert.False(Select.exitPopup.gameObject.activeSelf || Player.quitRequested);
        Escape();
        Fixture.Click(Select.exitPopup.yesButton);
        Assert.True(Player.quitRequested);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void ALanguageWithNoFileFallsBackToEnglish()
    {
        Fixture.Boot();
        // The scene is reset and rebuilt with German as the system language. The checks below
        // expect the default font and English texts.
        Player.Reset();
        Player.language = SystemLanguage.German;
        BootScene.Build();
        Player.Run(2);
        Assert.True(Language.isDefaultFont);
        Assert.Same(Main.instance.fonts[1], Language.font2);
        Assert.Equal("Do you really want to quit?", Select.exitPopup.textBox.text);
        // For an absent key the lookup returns the key wrapped as "Missing_<key>_English" instead
        // of throwing.
        Assert.Equal("Missing_noSuchKey_English", Language.GetText("noSuchKey"));
        Assert.Empty(Player.errors);
    }

    // Mend: back to the level from level select sets the location to the game again.
    [Fact]
    public void BackKeyInALevelReachedFromLevelSelectOpensOptions()
    {
        // An empty setup gives level 2 with nothing but the fixture's standard parts. The level
        // button then opens options.
        Fixture.Enter<Level>(2, s => { });
        Fixture.Click(LevelUI.instance.levelButton, 1);
        Fixture.Click(Windows.options.selectLevelButton, 3);
        Assert.Equal(Main.Location.LEVEL_SELECT, Location);
        Escape();
        Assert.True(Game.instance.gameObject.activeSelf && !Select.gameObject.activeSelf);
        // This second back opens options only because the first back returned to the game rather
        // than just hiding the level select.
        Escape();
        Assert.True(Windows.options.gameObject.activeSelf);
        Assert.Empty(Player.errors);
    }
}

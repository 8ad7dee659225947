// The game's boot scene, built in code: the objects that Main, Game, LevelSelect, MainMenu, the
// windows, the popups, the level UI, the inventory and Sounds reach, with the references and the
// button bindings the scene holds. The start program and the tests build it the same way.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class BootScene
{
    /// <summary>
    /// Builds the whole hierarchy and returns Main. The Sounds object is a separate root, and
    /// everything else hangs under Main. The three sub-builders run after Player.Fill(main) because
    /// BuildLevelSelect reads main.mainCamera. Game and the WindowManager end inactive, while
    /// LevelSelect stays active.
    /// </summary>
    public static Main Build()
    {
        var sounds = new GameObject("Sounds");
        // Sounds is added and filled while its object is inactive. Unity holds back the
        // component's Awake and OnEnable until SetActive(true), so by then its fields are already
        // set.
        sounds.SetActive(false);
        Player.Fill(sounds.AddComponent<Sounds>());
        sounds.SetActive(true);

        var main = New<Main>("Main", null);
        main.fonts = new Font[4];
        // Four fonts, named font1 to font4, fill indices 0 to 3.
        for (int i = 0; i < 4; i++) main.fonts[i] = new Font { name = "font" + (i + 1) };
        main.fadeOutTexture = new Texture2D(1, 1, TextureFormat.RGB24, false);
        Player.Fill(main);
        // mainCamera is first used here, after Player.Fill(main), so Fill has to have set it.
        // Camera.main looks up the MainCamera tag, and the touch controls call Camera.main.
        main.mainCamera.tag = "MainCamera";
        main.mainCamera.orthographicSize = 10;
        // At z -100 the camera sits in front of objects at z 0, with an orthographic half-height
        // of 10 units.
        main.mainCamera.transform.localPosition = new Vector3(0.15f, 0.1f, -100);
        // The item prefab lies in an inactive holder, as a prefab lies outside the scene.
        var prefabs = new GameObject("Prefabs");
        prefabs.transform.SetParent(main.transform);
        prefabs.SetActive(false);

        // LevelSelect takes main.mainCamera as its scroll camera, so these calls must follow the
        // camera setup. The WindowManager built last is stored as main.menu.
        main.game = BuildGame(main, prefabs);
        main.levelSelect = BuildLevelSelect(main);
        main.menu = BuildWindows(main);
        // uGUI needs one EventSystem to route pointer input to the buttons.
        New<EventSystem>("EventSystem", main);
        // Level scenes are not written: each level loads a bare stand-in, a plain Level with its main view.
        for (int i = 1; i <= 15; i++) Player.Scene("Level" + i, () => BareLevel<Level>());
        return main;
    }

    /// <summary>A level object with its main view and no closeups; its unset engine fields get blank objects.</summary>
    public static T BareLevel<T>() where T : Level
    {
        // The object stays inactive until the end, so the level's Awake and OnEnable run only
        // after mainLevel, closeups and the filled fields are in place. mainLevel and closeups are
        // set before Fill, so Fill finds them already set.
        var go = new GameObject("Level");
        go.SetActive(false);
        T level = go.AddComponent<T>();
        level.mainLevel = New<Transform>("mainLevel", level).gameObject;
        // The closeups field is an empty array rather than null.
        level.closeups = new GameObject[0];
        Player.Fill(level);
        go.SetActive(true);
        return level;
    }

    static Game BuildGame(Main main, GameObject prefabs)
    {
        // Everything built here sits under Game, which is switched off at the end. The level UI,
        // tutorial and video object therefore start hidden along with it.
        var game = New<Game>("Game", main);
        game.uiCanvas = New<Canvas>("Canvas", game);

        game.ui = New<LevelUI>("LevelUI", game.uiCanvas);
        Player.Fill(game.ui);
        // backButton and the other LevelUI fields are used right after Player.Fill, so Fill has to
        // have set them. Only backButton gets a click handler; levelButton gets a bare Button.
        game.ui.backButton.AddComponent<Button>().onClick.AddListener(game.ui.BackButtonClicked);
        game.ui.levelButton.AddComponent<Button>();

        var inventory = game.ui.inventory.AddComponent<Inventory>();
        inventory.slotNormalState = Resources.Load<Sprite>("slotNormal");
        inventory.slotSelectedlState = Resources.Load<Sprite>("slotSelected");
        inventory.slots = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var slot = New<Image>("slot" + (i + 1), inventory);
            slot.sprite = inventory.slotNormalState;
            // Slots stack downward from slotStart, one slotSize.y apart. With slotStart.y 100 and
            // slotSize.y 80, slot3 (i = 2) sits at y -60.
            slot.transform.localPosition = new Vector3(inventory.slotStart.x, inventory.slotStart.y - i * inventory.slotSize.y, 0);
            inventory.slots[i] = slot.gameObject;
        }
        // The item is created under the inactive Prefabs holder, so it stays inactive in the
        // hierarchy and is not drawn.
        var item = New<InventoryItem>("item", prefabs);
        item.image = item.gameObject.AddComponent<Image>();
        item.button = item.gameObject.AddComponent<Button>();
        item.button.onClick.AddListener(item.Clicked);
        inventory.itemPrefab = item.gameObject;

        var tutorial = game.tutorial = New<Tutorial>("Tutorial", game.uiCanvas);
        tutorial.canvas = game.uiCanvas.gameObject;
        tutorial.helpButton = New<Button>("helpButton", tutorial);
        tutorial.helpButtonImage = tutorial.helpButton.gameObject.AddComponent<Image>();
        Player.Fill(tutorial);
        // textBox and the two buttons move into infoBox, so switching infoBox off hides them too.
        Under(tutorial.infoBox, tutorial.textBox, tutorial.walkthroughButton, tutorial.closeButton);
        tutorial.helpButton.onClick.AddListener(tutorial.ShowWalkthrough);
        tutorial.closeButton.onClick.AddListener(tutorial.CloseHelp);
        tutorial.walkthroughButton.onClick.AddListener(tutorial.Watch);
        // The info box itself also acts as a button, bound to Tapped.
        tutorial.infoBox.AddComponent<Button>().onClick.AddListener(tutorial.Tapped);
        // TutorialCircle is added to the circle object that Fill gave the tutorial, and is then
        // filled in turn.
        Player.Fill(tutorial.circle.AddComponent<TutorialCircle>());

        game.videoObject = New<Transform>("videoObject", game).gameObject;
        game.videoObject.SetActive(false);
        game.gameObject.SetActive(false);
        return game;
    }

    static LevelSelect BuildLevelSelect(Main main)
    {
        var levelSelect = New<LevelSelect>("LevelSelect", main);
        // The level select scrolls the same camera that Build placed.
        levelSelect.scrollCamera = main.mainCamera;

        var menu = New<MainMenu>("MainMenu", levelSelect);
        Player.Fill(menu);
        Under(menu.lowerHolder, menu.playButton, menu.settingsButton, menu.shopButton);
        Under(menu.promo, menu.promoButton);
        levelSelect.mainMenu = menu.gameObject;
        // promo and promoObject both point at the main menu's promo object.
        levelSelect.promo = levelSelect.promoObject = menu.promo;
        levelSelect.credits = menu.creditsButton.gameObject;

        levelSelect.playButtonEnabled = Resources.Load<Sprite>("playButtonEnabled");
        levelSelect.playButtonDisabled = Resources.Load<Sprite>("playButtonDisabled");
        Player.Fill(levelSelect);
        levelSelect.playButton.gameObject.AddComponent<Image>();
        Under(levelSelect.levelMenu, levelSelect.levelName, levelSelect.train, levelSelect.playButton,
            levelSelect.previousLevelButton, levelSelect.nextLevelButton);
        Under(levelSelect.playButton, levelSelect.playButtonText);
        Under(levelSelect.pointer, levelSelect.inPointer, levelSelect.pointerText);
        Under(levelSelect.world, levelSelect.levelTrain);
        Under(levelSelect.outroBox, levelSelect.outroText, levelSelect.blocker, levelSelect.mainMenuButton,
            levelSelect.moreGamesButton);

        levelSelect.lockedImages = new GameObject[15];
        levelSelect.cameraLevelPositions = new Vector2[15];
        for (int i = 0; i < 15; i++)
        {
            // Locked images sit 353 apart along train, so locked3 (i = 2) is at x 706. Camera
            // positions step 1.7 in x from -12, and y alternates between -2 for even i and 2 for
            // odd i. Level1 gets (-12, -2), Level2 (-10.3, 2) and Level15 (11.8, -2).
            levelSelect.lockedImages[i] = New<Transform>("locked" + (i + 1), levelSelect.train).gameObject;
            levelSelect.lockedImages[i].transform.localPosition = new Vector3(i * 353, 0, 0);
            levelSelect.cameraLevelPositions[i] = new Vector2(-12 + i * 1.7f, i % 2 == 0 ? -2 : 2);
        }

        var rate = levelSelect.ratePopup = New<RatePopup>("RatePopup", levelSelect);
        Player.Fill(rate);
        Under(rate.box, rate.textBox, rate.rateButton, rate.closeButton);
        // Each popup is filled and parented while active, then switched off so it starts hidden.
        rate.gameObject.SetActive(false);

        var exit = levelSelect.exitPopup = New<ExitPopup>("ExitPopup", levelSelect);
        Player.Fill(exit);
        Under(exit.box, exit.textBox, exit.yesButton, exit.noButton);
        exit.gameObject.SetActive(false);
        return levelSelect;
    }

    static WindowManager BuildWindows(Main main)
    {
        var manager = New<WindowManager>("WindowManager", main);
        Player.Fill(manager);

        // Every window goes through Window<T>, so each starts inactive under the manager, which is
        // itself switched off at the end.
        var options = manager.options = Window<OptionsWindow>("Options", manager);
        options.musicOnSprite = Resources.Load<Sprite>("musicOn");
        options.musicOffSprite = Resources.Load<Sprite>("musicOff");
        options.soundOnSprite = Resources.Load<Sprite>("soundOn");
        options.soundOffSprite = Resources.Load<Sprite>("soundOff");
        options.soundButton.gameObject.AddComponent<Image>();
        options.musicButton.gameObject.AddComponent<Image>();

        manager.moreGames = Window<MoreGamesWindow>("MoreGames", manager);
        manager.helpWindow = Window<HowToPlay>("HowToPlay", manager);
        manager.creditsWindow = Window<Credits>("Credits", manager);

        var shop = manager.shopWindow = Window<Shop>("Shop", manager);
        string[] itemNames = { "pack1", "pack2", "pack3", "removeAds", "allIn" };
        shop.items = new ShopItem[5];
        for (int i = 0; i < 5; i++)
        {
            // id is the index i, which lines up with Payments.shopItems. pack1 gets id 0 and
            // product levelpack1; allIn gets id 4 and product allin. The header text id is the
            // name plus Header, as in pack1Header.
            shop.items[i] = New<ShopItem>(itemNames[i], shop);
            shop.items[i].id = i;
            shop.items[i].headerTextId = itemNames[i] + "Header";
            Player.Fill(shop.items[i]);
        }
        Under(shop.popup, shop.popupText, shop.popupButton);
        shop.paidTextAmazon.gameObject.SetActive(false);

        manager.gameObject.SetActive(false);
        return manager;
    }

    static T Window<T>(string name, Object parent) where T : BaseWindow
    {
        // The window is created and filled while active, then hidden. The caller sets any extra
        // fields afterwards.
        var window = New<T>(name, parent);
        Player.Fill(window);
        window.gameObject.SetActive(false);
        return window;
    }

    static T New<T>(string name, Object parent) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(Tr(parent));
        // A null parent leaves the object at the root. A GameObject always has its Transform
        // already, so for T = Transform the existing one is returned instead of adding a second.
        return typeof(T) == typeof(Transform) ? go.transform as T : go.AddComponent<T>();
    }

    static void Under(Object parent, params Object[] children)
    {
        // Children are moved in the order given. Either side may be a GameObject or a Component,
        // since Tr resolves both.
        foreach (Object child in children) Tr(child).SetParent(Tr(parent));
    }

    static Transform Tr(Object o)
    {
        // Anything that is neither a GameObject nor a Component fails the cast with an
        // InvalidCastException.
        return o is GameObject go ? go.transform : ((Component)o).transform;
    }
}

/*
 * The scene-spanning controller that starts every subsystem and moves the player between start
 * screen, level select and level scenes. A full-screen texture drawn in OnGUI fades out before
 * each switch and back in after it. location records the current screen so the back key can act on
 * it, and busy marks a switch in progress. Level scenes are loaded by name after a fade, and the
 * handler registered for scene loads turns the game view on when each one arrives.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    public enum Location
    {
        LEVEL_SELECT,
        WINDOW,
        GAME,
        NONE
    }

    public static Main instance = null;

    public Location location = Location.NONE;
    /// <summary>
    /// Set once Init has begun, before config, save data and the other subsystems load.
    /// </summary>
    public static bool inited = false;

    public static bool is_amazon = false;

    public static bool debug = false;

    public static bool oneTapLevelFinish = false;

    public Model model;
    public Game game;
    public Language language;
    public LevelSelect levelSelect;
    public WindowManager menu;
    public Payments payments;

    public Font[] fonts;
    public Texture2D fadeOutTexture;
    public Camera mainCamera;

    public string lastLoadedScene;

    public bool busy;

    public float fadeSpeed = 0.8f; //speed of screen fading
    private int drawDepth = -1000; //Texture draw depth (lower is above everything)
    /// <summary>
    /// Starts at 1 with fadeDir -1, so the app opens behind a covering texture that fades away.
    /// </summary>
    private float alpha = 1.0f; //current alpha
    private int fadeDir = -1; //direction to fade screen

    private string levelToChange;

    public void Start()
    {
        instance = this;
        // Keeps this object and its fade, state and references alive when level scenes replace the
        // loaded scene.
        DontDestroyOnLoad(gameObject);
        Init();
    }

    private void Init()
    {
        SceneManager.sceneLoaded += OnLevelLoaded;

        // Language reads Main.instance.fonts, so it has to start after instance is set.
        Language.Init();

        inited = true;
        location = Location.NONE;
        Config.Init();

        try
        {
            // A load that throws is printed and skipped; Model.Init then keeps its defaults if
            // SaveLoad.data is null.
            SaveLoad.Load();
        }
        catch (Exception ex)
        {
            print(ex);
        }

        // Model reads the loaded save, so this must come after SaveLoad.Load.
        Model.Init();
        Sounds.Load();
        game.Init();
        menu.Init();
        levelSelect.Init();
        payments = new Payments();
        Ads.Init();
        GotoStartScreen();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) HandleBackButton();
    }

    private void HandleBackButton()
    {
        print(location);
        // The back key acts on the screen in view: level select steps back, a level opens its
        // options, a window closes, and the start screen toggles the exit popup.
        if (location == Location.LEVEL_SELECT) levelSelect.GoBack();
        else if (location == Location.GAME) LevelUI.instance.ShowOptions();
        else if (location == Location.WINDOW) WindowManager.instance.GoBack();
        else if (location == Location.NONE)
            levelSelect.ToggleExitPopup();
    }

    internal void BackToGame()
    {
        game.gameObject.SetActive(true);
        game.BackToGame();
        levelSelect.gameObject.SetActive(false);
        mainCamera.transform.localPosition = new Vector3(0.67f, 0, -100);
        location = Location.GAME;
    }

    internal void OutOfGame(bool toMenu = true, bool scrollToNext = false)
    {
        busy = true;
        StartCoroutine(DoOutOfGame(toMenu, scrollToNext));
    }

    private IEnumerator DoOutOfGame(bool toMenu, bool scrollToNext = false)
    {
        BeginFade(1);
        // Waits fadeSpeed seconds while the cover darkens before swapping the views underneath.
        yield return new WaitForSeconds(fadeSpeed);
        game.gameObject.SetActive(false);
        game.DoOutOfGame();
        if (toMenu)
        {
            GotoStartScreen();
            levelSelect.LevelsToMenu();
        }
        else
        {
            GotoLevelSelect(true);
            levelSelect.MenuToLevels(true, scrollToNext);
        }
        // With an interlevel ad due, the screen stays covered and the fade-in waits for
        // InterlevelAdComplete.
        if (Game.showAdAfterLevel) Invoke("ShowInterlevelAd", 1);
        else BeginFade(-1);

        // Removes the last level scene loaded by name, which Main itself survives.
        if (lastLoadedScene != null) SceneManager.UnloadSceneAsync(lastLoadedScene);
    }

    public void InterlevelAdComplete()
    {
        BeginFade(-1);
    }

    public void GotoStartScreen()
    {
        busy = false;
        levelSelect.SetStartScreenMode();
        levelSelect.gameObject.SetActive(true);
        game.gameObject.SetActive(false);
        location = Location.NONE;
    }

    public void GotoLevelSelect(bool fromGame = false)
    {
        busy = false;
        levelSelect.fromGame = fromGame;

        levelSelect.SetLevelSelectMode();
        levelSelect.gameObject.SetActive(true);

        location = Location.LEVEL_SELECT;
    }

    public void GotoGame(int currentLevel)
    {
        game.GotoLevel(currentLevel);
    }

    public void ChangeLevel(string level)
    {
        busy = true;
        levelToChange = level;
        BeginFade(1);
        // The scene loads one second later, by name, while the cover fades in; levelToChange holds
        // the name until then.
        Invoke("DoSceneChange", 1);
    }

    public void ShowInterlevelAd()
    {
        Game.instance.ShowFullscreenAd();
    }

    public void DoSceneChange()
    {
        lastLoadedScene = levelToChange;
        SceneManager.LoadScene(levelToChange);
    }

    private void OnGUI()
    {
        // Moves alpha by fadeSpeed per second in fadeDir's direction, clamped to 0..1; at 0.8 a
        // full fade takes 1.25 seconds.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    public void BeginFade(int direction)
    {
        fadeDir = direction;
    }

    ///When Unity's SceneManager loads a scene, this is called.
    private void OnLevelLoaded(Scene scene, LoadSceneMode mode)
    {
        // Runs for every scene load, ends the switch, shows the game view over level select and
        // uncovers the screen.
        busy = false;

        game.gameObject.SetActive(true);
        levelSelect.gameObject.SetActive(false);
        mainCamera.transform.localPosition = new Vector3(0.67f, 0, -100);
        location = Location.GAME;

        BeginFade(-1);

        game.OnLevelLoaded();
    }

    internal void OpenWindow(WindowManager.WindowType type, bool fromGame = false)
    {
        menu.ShowWindow(type, fromGame);
    }

    public void RateUs()
    {
        Application.OpenURL(Config.RATE_ME_URL);
        Sounds.instance.Play("UIClick", 1f, false, false);
    }

    public void OpenPromo()
    {
        Application.OpenURL(Config.PROMO_URL);
        Sounds.instance.Play("UIClick", 1f, false, false);
    }

    internal void ExitApp()
    {
        Application.Quit();
    }
}

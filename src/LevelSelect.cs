/*
 * Drives the level-select map and its link to the main menu: a camera pans and zooms over a world
 * map, a train strip slides to the current level's picture, and level names type themselves out
 * one character at a time. Mode changes go through MenuToLevels and LevelsToMenu, and each level
 * move goes through ScrollToLevel or JumpToLevel. Each of these routes through UpdateItems, which
 * sets the play button from GetLevelState. Shared state (currentLevel, levelState, the scrolling
 * and zooming flags) gates input while tweens run. Once the last level is finished, a two-step
 * outro story plays and then opens the more-games window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Events;

public class LevelSelect : MonoBehaviour
{
    public enum ScreenMode { MENU, LEVELS }

    public static LevelSelect instance;

    /// <summary>
    /// currentLevel is 1-based: it indexes cameraLevelPositions and the train offset as
    /// currentLevel - 1, and it is kept in the range 1..maxLevels.
    /// </summary>
    int currentLevel = 1
		, maxLevels = Model.NUMBER_OF_LEVELS
		, levelState
		, lastCompleteLevel;

    public ScreenMode mode;

    public GameObject world, pointer, inPointer, train, levelTrain;
    public GameObject levelMenu, mainMenu, promo, credits, promoObject;
    public Text levelName, pointerText, playButtonText;
    public Button playButton, previousLevelButton, nextLevelButton, backButton, blocker, mainMenuButton, moreGamesButton;

    bool scrollToNextLevel;
    bool scrolling;
    bool zooming;

    public bool fromGame;

    float scrollSpeed = 1.3f
        , picScrollSpeed = 0.4f;
    string story = string.Empty;
    float textSpeed = 0.02f;
    float menuCameraSize = 10f,
        levelCameraSize = 3.75f;
    Vector3 mainMenuCameraPosition = new Vector3(0.15f, 0.1f, -100);
    float zoomSpeed = 1f;
    float showSpeed = .8f;

    public Vector2[] cameraLevelPositions;
    public Camera scrollCamera;

    public GameObject[] lockedImages;

    public Sprite playButtonEnabled, playButtonDisabled;

    public RatePopup ratePopup;
    public ExitPopup exitPopup;

    public GameObject outroBox;
    public Text outroText;
    string outroStory = string.Empty;

    int step;
    int maxSteps = 2;
    bool inStory;
    bool writing;

    /// <summary>
    /// Only the first call does any work, because the static instance acts as a guard. This keeps
    /// the button listeners from being added twice.
    /// </summary>
    public void Init()
    {
        if (instance)
        {
            return;
        }
        instance = this;

        SetupTexts();

        playButton.onClick.AddListener(() => { Play(); });
        backButton.onClick.AddListener(() => { GoBack(); });
        blocker.onClick.AddListener(() => { NextStory(); });

        previousLevelButton.onClick.AddListener(() => { PreviousLevel(); });
        nextLevelButton.onClick.AddListener(() => { NextLevel(); });

        // Starts on the first level not yet completed, clamped to the last level. If every level
        // is done, lastCompleteLevel + 1 would index past cameraLevelPositions.
        currentLevel = Model.lastCompleteLevel + 1;
        currentLevel = System.Math.Min(currentLevel, Model.NUMBER_OF_LEVELS);

        UpdateThumbnails();
        UpdateItems();
        // Starts the endless pointer bounce that PullPointer and PushPointer hand back and forth.
        PullPointer();

        ratePopup.Init();
        exitPopup.Init();
    }

    /// <summary>
    /// While the popup is animating (busy), a shown popup ignores the toggle. This stops a second
    /// tween from starting mid-animation.
    /// </summary>
    public void ToggleExitPopup()
    {
        if (exitPopup.shown && !exitPopup.busy)
        {
            exitPopup.Hide();
        }
        else if (!exitPopup.shown)
        {
            exitPopup.Show();
        }
    }

    private void SetupTexts()
    {
        outroText.font = Language.font2;
        levelName.font = Language.font2;
        if (!Language.isDefaultFont)
        {
            outroText.lineSpacing = 1;
            outroText.fontSize = 30;
            levelName.lineSpacing = 1;
            levelName.fontSize = 30;
        }
    }

    public void UpdateItems()
    {
        // levelState is cached here and read later by Play, so any change to currentLevel or to
        // purchases must be followed by UpdateItems.
        levelState = GetLevelState();
        //unreached levels
        playButton.enabled = levelState > 0;
        playButton.gameObject.GetComponent<Image>().sprite = levelState == 0 ? playButtonDisabled : playButtonEnabled;
        playButtonText.text = levelState == 1 ? Language.GetText("shopButton").ToUpper() : Language.GetText("playButton").ToUpper();
        // The train on the map is visible only once lastCompleteLevel is above 13.
        levelTrain.SetActive(Model.lastCompleteLevel > 13);
        levelTrain.transform.localPosition = new Vector3(14.803f, 3.731f, 0);
        outroBox.SetActive(false);
    }

    /// <summary>
    /// Returns 2 when playable, 1 when the level's pack is not owned, and 0 when the level is not
    /// reached yet. A missing pack wins over unreached. With lastCompleteLevel 4 and pack 1 not
    /// owned: level 9 gives 1, level 6 gives 0 (6 &lt;= 5 fails), and level 5 gives 2.
    /// </summary>
    private int GetLevelState()
    {
        bool reached = currentLevel <= Model.lastCompleteLevel + 1;
        bool haveItem = true;
        int result = 2;//2 = enabled, 1= locked, 0 = greyed out

        if (currentLevel == 9 || currentLevel == 10)
        {
            if (!Model.haveLevelPack1)
            {
                haveItem = false;
            }
        }

        if (currentLevel == 11 || currentLevel == 12)
        {
            if (!Model.haveLevelPack2)
            {
                haveItem = false;
            }
        }

        if (currentLevel == 13 || currentLevel == 14 || currentLevel == 15)
        {
            if (!Model.haveLevelPack3)
            {
                haveItem = false;
            }
        }

        if (!haveItem)
        {
            result = 1;
        }
        else if (!reached)
        {
            result = 0;
        }
        return result;
    }

    public void SetLevelSelectMode()
    {
        mode = ScreenMode.LEVELS;

        mainMenu.SetActive(false);
        promoObject.SetActive(false);
        credits.SetActive(false);
        levelMenu.SetActive(true);
        backButton.gameObject.SetActive(true);

        world.transform.localScale = Vector3.one;
        world.transform.localPosition = Vector3.zero;
        ResetOutro();
    }

    public void SetStartScreenMode()
    {
        mode = ScreenMode.MENU;

        mainMenu.SetActive(true);
        if (!Model.haveAllIn)
        {
            promoObject.SetActive(true);
        }
        levelMenu.SetActive(false);
        backButton.gameObject.SetActive(false);
        HideLevelMenu(true);

        scrollCamera.transform.localPosition = mainMenuCameraPosition;
        scrollCamera.orthographicSize = menuCameraSize;
        ResetOutro();
    }

    /// <summary>
    /// PullPointer and PushPointer call each other by name through iTween's oncomplete message sent
    /// to this gameObject. Renaming either method silently stops the loop.
    /// </summary>
    void PullPointer()
    {
        iTween.MoveTo(inPointer, iTween.Hash("x", -40, "isLocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "PushPointer", "oncompletetarget", gameObject));
    }

    void PushPointer()
    {
        iTween.MoveTo(inPointer, iTween.Hash("x", 0, "isLocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "PullPointer", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Wraps around, so stepping back from level 1 lands on maxLevels.
    /// </summary>
    void PreviousLevel()
    {
        if (Main.instance.busy || mode == ScreenMode.MENU)
        {
            return;
        }
        currentLevel--;
        if (currentLevel == 0)
        {
            currentLevel = maxLevels;
        }

        ScrollToLevel(currentLevel);

        Sounds.instance.Play("UIClick");
    }

    /// <summary>
    /// Wraps around, so stepping past maxLevels lands on level 1.
    /// </summary>
    void NextLevel()
    {
        if (Main.instance.busy || mode == ScreenMode.MENU)
        {
            return;
        }
        currentLevel++;
        if (currentLevel == maxLevels + 1)
        {
            currentLevel = 1;
        }

        ScrollToLevel(currentLevel);
        Sounds.instance.Play("UIClick");
    }

    /// <summary>
    /// The animated move: the camera eases to the level's map position, and the train strip slides
    /// 353 local units per level. For example, level 3 sends it to x = -706.
    /// </summary>
    void ScrollToLevel(int level)
    {
        currentLevel = level;
        UpdateLevelInfo();
        UpdateItems();
        // scrolling stays true until ScrollComplete runs, which blocks Play and GoBack during the
        // pan.
        ScrollToPosition(cameraLevelPositions[currentLevel - 1]);
        iTween.MoveTo(train, iTween.Hash("isLocal", true, "x", (currentLevel - 1) * -353, "time", picScrollSpeed, "easeType", iTween.EaseType.easeInCubic));
    }

    void UpdateLevelInfo()
    {
        // StopAllCoroutines also stops an outro text still typing, because both typewriters run as
        // coroutines on this object.
        StopAllCoroutines();
        StartCoroutine(PlayText(Language.GetText("levelName" + currentLevel)));
    }

    /// <summary>
    /// Appends one character every textSpeed (0.02 s), so a 50-character name takes about one
    /// second.
    /// </summary>
    IEnumerator PlayText(string text)
    {
        levelName.text = string.Empty;
        story = text;
        foreach (char character in story)
        {
            levelName.text += character;
            yield return new WaitForSeconds(textSpeed);
        }
    }

    void ScrollToPosition(Vector2 targetPosition)
    {
        scrolling = true;
        pointer.SetActive(false);
        // ScrollComplete is reached by name through oncomplete. It clears scrolling and brings the
        // pointer back.
        iTween.MoveTo(scrollCamera.gameObject, iTween.Hash("x", targetPosition.x, "y", targetPosition.y, "isLocal", true, "time", scrollSpeed, "easetype", iTween.EaseType.easeInOutCubic, "oncomplete", "ScrollComplete", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// The instant version of ScrollToLevel. It sets the camera and train directly and shows the
    /// pointer at once, without waiting for a scroll to finish.
    /// </summary>
    public void JumpToLevel(int level = 1)
    {
        currentLevel = level;
        UpdateLevelInfo();
        JumpToPosition(cameraLevelPositions[currentLevel - 1]);
        ShowPointer();
        UpdateItems();
        train.transform.localPosition = new Vector3((currentLevel - 1) * -353, 0, 0);
    }

    void JumpToPosition(Vector2 targetPosition)
    {
        // z is pinned to -100, the same depth as mainMenuCameraPosition.
        scrollCamera.gameObject.transform.localPosition = new Vector3(targetPosition.x, targetPosition.y, -100f);
    }

    public void ScrollComplete()
    {
        scrolling = false;
        ShowPointer();
    }

    public void ShowPointer()
    {
        pointer.SetActive(true);
        // Pads to two digits, so 7 shows as "07" and 12 as "12".
        pointerText.text = currentLevel < 10 ? "0" + currentLevel : currentLevel.ToString();
    }

    public void HidePointer()
    {
        pointer.SetActive(false);
    }

    /// <summary>
    /// Returns to the running game only when the screen was opened from a game whose level is not
    /// done. Otherwise it animates back to the main menu.
    /// </summary>
    public void GoBack()
    {
        if (scrolling || Main.instance.busy)
        {
            return;
        }
        if (fromGame && !Game.levelDone)
        {
            Main.instance.BackToGame();
        }
        else
        {
            LevelsToMenu();
        }

        Sounds.instance.Play("UIClick");
    }

    void Play()
    {
        if (scrolling)
        {
            return;
        }

        if (levelState == 1)
        {
            Main.instance.OpenWindow(WindowManager.WindowType.SHOP);
        }
        else
        {
            Main.instance.GotoGame(currentLevel);            
        }
        Sounds.instance.Play("UIClick");
    }

    /// <summary>
    /// With scrollToNext, the camera first jumps to the level just played and then moves on one
    /// second later. If that was the last level, the level menu stays hidden and the outro starts
    /// after three seconds, skipping ShowLevelMenu.
    /// </summary>
    public void MenuToLevels(bool instant = false, bool scrollToNext = false)
    {
        mode = ScreenMode.LEVELS;
        Main.instance.location = Main.Location.LEVEL_SELECT;
        mainMenu.GetComponent<MainMenu>().Hide();

        if (instant || scrollToNext)
        {
            JumpToLevel(currentLevel);
        }
        else
        {
            ScrollToLevel( currentLevel);
        }
        ZoomCamera(levelCameraSize, zoomSpeed, instant);
        UpdateItems();
        UpdateThumbnails();

        if (scrollToNext)
        {
            int nextLevel = currentLevel + 1;

            if (nextLevel <= Model.NUMBER_OF_LEVELS)
            {
                // The name string must match ScrollToNextLevel for Invoke to find it.
                Invoke("ScrollToNextLevel", 1f);
            }
            else
            {
                HideLevelMenu(true);
                Invoke("StartOutro", 3f);
                return;
            }
        }
        ShowLevelMenu(.5f);
    }

    void ScrollToNextLevel()
    {
        int nextLevel = currentLevel + 1;
        if (nextLevel <= Model.NUMBER_OF_LEVELS)
        {
            ScrollToLevel(nextLevel);
        }
        // The rate popup is queued a second after moving on to level 4.
        if (nextLevel == 4)
        {
            Invoke("ShowRateUsPopup", 1f);
        }
    }

    void ShowRateUsPopup()
    {
        ratePopup.Show();
    }

    public void LevelsToMenu()
    {
        fromGame = false;
        mode = ScreenMode.MENU;
        mainMenu.SetActive(true);
        if (!Model.haveAllIn)
        {
            promoObject.SetActive(true);
        }
        mainMenu.GetComponent<MainMenu>().Show(.6f);
        HideLevelMenu();
        // The zoom below runs alongside this move, so the pan and the zoom-out happen together.
        iTween.MoveTo(scrollCamera.gameObject, iTween.Hash("position", mainMenuCameraPosition, "isLocal", true, "time", scrollSpeed, "easetype", iTween.EaseType.easeInOutCubic));
        ZoomCamera(menuCameraSize, zoomSpeed);
        Main.instance.location = Main.Location.NONE;
    }

    private void ShowLevelMenu(float delay)
    {
        levelMenu.SetActive(true);
        backButton.gameObject.SetActive(true);
        iTween.MoveTo(levelMenu, iTween.Hash("position", Vector3.zero, "isLocal", true, "time", showSpeed, "delay", delay, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(backButton.gameObject, iTween.Hash("y", -305, "isLocal", true, "time", showSpeed, "delay", delay, "easetype", iTween.EaseType.easeInOutBack));
    }

    /// <summary>
    /// The instant branch sets the same resting y values (-390, -590) that the animated branch
    /// tweens to.
    /// </summary>
    private void HideLevelMenu(bool instant = false)
    {
        pointer.SetActive(false);

        if (!instant)
        {
            iTween.MoveTo(levelMenu, iTween.Hash("y", -390, "isLocal", true, "time", showSpeed, "easetype", iTween.EaseType.easeInBack));
            iTween.MoveTo(backButton.gameObject, iTween.Hash("y", -590, "isLocal", true, "time", showSpeed, "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            levelMenu.transform.localPosition = new Vector3(levelMenu.transform.localPosition.x, -390, 0);
            backButton.transform.localPosition = new Vector3(backButton.transform.localPosition.x, -590, 0);
        }

    }

    /// <summary>
    /// zooming is set only by animated zooms and cleared by ZoomComplete after the same duration.
    /// Until then, every later zoom request is dropped, instant ones included.
    /// </summary>
    void ZoomCamera(float size, float time, bool instant = false)
    {
        if (zooming)
        {
            return;
        }

        if (instant)
        {
            scrollCamera.orthographicSize = size;
        }
        else
        {
            zooming = true;
            Invoke("ZoomComplete", time);
            // The tween is attached to Camera.main, but each value is written to scrollCamera
            // through UpdateOrthographicCameraSize.
            iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", scrollCamera.orthographicSize, "to", size, "time", time, "easetype", iTween.EaseType.easeInOutCubic, "onupdate", "UpdateOrthographicCameraSize", "onupdatetarget", gameObject));
        }
    }

    void ZoomComplete()
    {
        zooming = false;
    }

    public void UpdateOrthographicCameraSize(float size)
    {
        scrollCamera.orthographicSize = size;
    }

    /// <summary>
    /// Image i belongs to level i + 1 and shows while that level is unreached. With
    /// lastCompleteLevel 2, images 0 to 2 are hidden and images from 3 on are shown.
    /// </summary>
    void UpdateThumbnails()
    {
        for (int i = 0; i < lockedImages.Length; i++)
        {
            lockedImages[i].SetActive(i > Model.lastCompleteLevel);
        }
    }

    #region outro
    /// <summary>
    /// The story is started five seconds later to match the five-second train move.
    /// </summary>
    private void StartOutro()
    {
        iTween.MoveTo(levelTrain, iTween.Hash("isLocal", true, "x", 21.664f, "y", 7.216f, "time", 5, "easeType", iTween.EaseType.easeInCubic));
        Invoke("StartStory", 5f);
    }

    /// <summary>
    /// step is reset to 0 so that ShowNextStoryStep raises it to 1 and loads "outroText1".
    /// </summary>
    public void StartStory()
    {
        step = 0;
        inStory = true;
        writing = false;
        outroBox.SetActive(true);
        ShowNextStoryStep();
    }

    void ShowNextStoryStep()
    {
        step++;
        ShowInfo(Language.GetText("outroText" + step));
    }

    void ShowInfo(string text)
    {
        StopAllCoroutines();
        StartCoroutine(PlayStoryText(text));
        Sounds.instance.Play("RadioSound", .6f);
    }

    IEnumerator PlayStoryText(string text)
    {
        outroText.text = string.Empty;
        outroStory = text;
        // While writing is true, NextStory ignores blocker taps, so a step cannot be skipped
        // mid-typing.
        writing = true;
        foreach (char character in outroStory)
        {
            outroText.text += character;
            yield return new WaitForSeconds(textSpeed);
        }
        writing = false;
    }

    void NextStory()
    {
        if (inStory && !writing)
        {
            StepComplete();
        }
    }

    /// <summary>
    /// With maxSteps 2, texts 1 and 2 are shown, and the tap after text 2 ends the story.
    /// </summary>
    void StepComplete()
    {
        if (step == maxSteps)
        {
            EndStory();
        }
        else
        {
            ShowNextStoryStep();
        }
    }


    void EndStory()
    {
        inStory = false;
        ToMoreGames();
    }

    /// <summary>
    /// Called from both mode setters so that a story interrupted by a mode change does not keep
    /// catching blocker taps.
    /// </summary>
    void ResetOutro()
    {
        inStory = false;
        outroBox.SetActive(false);
        writing = false;
        mainMenuButton.gameObject.SetActive(false);
        moreGamesButton.gameObject.SetActive(false);
    }
    /// <summary>
    /// Story buttons
    /// </summary>
    void ToMainMenu()
    {
        ResetOutro();
        GoBack();
    }

    /// <summary>
    /// GoBack returns early while scrolling or while Main is busy, but the more-games window is
    /// opened either way.
    /// </summary>
    void ToMoreGames()
    {
        ResetOutro();
        GoBack();
        Main.instance.OpenWindow(WindowManager.WindowType.MORE);
    }
    #endregion
}

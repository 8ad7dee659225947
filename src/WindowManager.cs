/*
 * Singleton that slides one menu window at a time in and out with iTween and fades a shared dark
 * background. Opening while another window is up records the target and closes the current window;
 * WindowClosed then opens the target, so switching is close-then-open. The busy flag is set when a
 * tween starts and cleared by the WindowOpened or WindowClosed callback, so calls during an
 * animation do nothing. The main location is WINDOW while open and is restored from oldLocation on
 * exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowManager : MonoBehaviour
{
    public enum WindowType { OPTIONS, SHOP, MORE, HELP, NONE, CREDITS };

    public static WindowManager instance;
    /// <summary>
    /// Location in effect before any window opened. It is kept across window switches because
    /// ShowWindow records it only when not already in WINDOW.
    /// </summary>
    Main.Location oldLocation;
    /// <summary>
    /// Window showing before the current one; lets GoBack tell that a shop or credits window was
    /// opened from options.
    /// </summary>
    public WindowType oldWindowType;   
    public WindowType currentWindowType;
    /// <summary>
    /// Window to open once the closing tween finishes; NONE means close everything.
    /// </summary>
    public WindowType targetWindowType;

    public BaseWindow currentWindow;
    public Image background;

    //windows
    public OptionsWindow options;
    public MoreGamesWindow moreGames;
    public HowToPlay helpWindow;
    public Credits creditsWindow;
    public Shop shopWindow;

    public bool isOpen;
    public bool busy;
    public bool fromGame;    

    public void Init()
    {
        instance = this;
        currentWindowType = WindowType.NONE;
        oldWindowType = WindowType.NONE;
        options.Init();
        moreGames.Init();
        helpWindow.Init();
        shopWindow.Init();
        creditsWindow.Init();
    }

    public void GoBack()
    {
        if (busy) return;

        // Options, or shop or credits not reached from options, close everything and restore the
        // location. Any other window, such as help or a shop opened from options, returns to
        // options.
        if (currentWindowType == WindowType.OPTIONS ||
            (currentWindowType == WindowType.SHOP && oldWindowType != WindowType.OPTIONS) ||
            (currentWindowType == WindowType.CREDITS && oldWindowType != WindowType.OPTIONS))
        {
            targetWindowType = WindowType.NONE;
            oldWindowType = WindowType.NONE;
            HideBackground();
            Main.instance.location = oldLocation;
        }
        else
        {
            targetWindowType = WindowType.OPTIONS;
            oldWindowType = WindowType.NONE;
        }
        Sounds.instance.Play("UIClick", 1f, false, false);
        CloseWindow();        
    }

    BaseWindow GetWindow(WindowType type)
    {
        if (type == WindowType.OPTIONS) return options;
        if (type == WindowType.MORE) return moreGames;
        if (type == WindowType.SHOP) return shopWindow;
        if (type == WindowType.HELP) return helpWindow;
        if (type == WindowType.CREDITS) return creditsWindow;

        return null;     
    }

    internal void ToMainMenu()
    {
        if (fromGame)
        {
            Game.instance.FromGameToMainMenu();
        }
        else
        {
            Main.instance.location = oldLocation;
        }
        targetWindowType = WindowType.NONE;
        CloseWindow();
    }

    internal void SelectLevel()
    {
        if (fromGame)
        {
            Game.instance.FromGameToLevelSelect(false);
        }
        else
        {
            LevelSelect.instance.MenuToLevels(false, false);
        }
        targetWindowType = WindowType.NONE;
        CloseWindow();
    }

    public void ShowWindow(WindowType type, bool inGame = false)
    {
        if (busy) return;
        fromGame = inGame;
        if (!isOpen)
        {
            oldWindowType = WindowType.NONE;
            currentWindowType = type;
            SetBackgroundAlpha(0);
            ShowBackground();
            OpenWindow();
        }
        else
        {
            // Remembers the current window for GoBack; the new type opens in WindowClosed after
            // the slide-out.
            oldWindowType = currentWindowType;   
            targetWindowType = type;           
            CloseWindow();
        }
        if (Main.instance.location != Main.Location.WINDOW)
        {
            oldLocation = Main.instance.location;
        }
        Main.instance.location = Main.Location.WINDOW;
        isOpen = true;
        busy = true;         
        gameObject.SetActive(true);
    }

    void CloseWindow()
    {
        if (busy) return;
        busy = true;
        // Slides the window up to local y 760, the same spot OpenWindow starts from, and calls
        // WindowClosed on this object when done.
        iTween.MoveTo(currentWindow.gameObject, iTween.Hash("y", 760, "isLocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "WindowClosed", "oncompletetarget", gameObject));
    }

    public void WindowClosed()
    {
        busy = false;
        currentWindow.gameObject.SetActive(false);
        // NONE hides the manager; otherwise the queued window becomes current and slides in.
        if (targetWindowType == WindowType.NONE)
        {
            isOpen = false;
            gameObject.SetActive(false);
        }
        else
        {
            currentWindowType = targetWindowType;
            OpenWindow();
        }        
    }

    public void WindowOpened()
    {
        busy = false;
    }

    void OpenWindow()
    {
        currentWindow = GetWindow(currentWindowType);
        currentWindow.gameObject.SetActive(true);
        currentWindow.transform.localPosition = new Vector3(0, 760, 0);
        // Drops from y 760 to the window's own targetPosition; WindowOpened then clears busy.
        iTween.MoveTo(currentWindow.gameObject, iTween.Hash("y", currentWindow.targetPosition, "isLocal", true, "time", 0.6f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "WindowOpened", "oncompletetarget", gameObject));
    }

    void ShowBackground()
    {
        // Tweens 0 to 0.5 through SetBackgroundAlpha callbacks on this object; ShowWindow zeroes
        // the alpha first so the fade starts from clear.
        iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", 0, "to", 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInCubic, "onupdate", "SetBackgroundAlpha", "onupdatetarget", gameObject));
    }

    void HideBackground()
    {
        oldWindowType = WindowType.NONE;
        iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", 0.5f, "to", 0, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic, "onupdate", "SetBackgroundAlpha", "onupdatetarget", gameObject));
    }

    public void SetBackgroundAlpha(float alpha)
    {
        Color c = background.color;
        c.a = alpha;
        background.color = c;
    }
}

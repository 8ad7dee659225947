/*
 * Animates the main menu in and out and routes its buttons to Main's windows or to the level
 * select. Hide sets busy and tweens the logo, lower panel, credits button and promo away. Show
 * clears busy and tweens them back after an optional delay. Every button handler returns early
 * while busy, so clicks made during or after Hide do nothing until Show runs. The promo is shown
 * only when the all-in purchase is not owned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainMenu : MonoBehaviour
{
    public Button playButton, settingsButton, shopButton, promoButton, creditsButton;

    public GameObject logo, lowerHolder, promo;
    public float speed = .4f,
        creditsStart;

    bool busy;


    void Start()
    {
        playButton.onClick.AddListener(() => { Play(); });
        settingsButton.onClick.AddListener(() => { OpenSettings(); });
        shopButton.onClick.AddListener(() => { OpenShop(); });
        promoButton.onClick.AddListener(() => { BuyPromo(); });
        creditsButton.onClick.AddListener(() => { OpenCredits(); });
        promo.SetActive(!Model.haveAllIn);
    }

    void BuyPromo()
    {
        if (busy)
        {
            return;
        }
        Main.instance.OpenWindow(WindowManager.WindowType.SHOP);
        Sounds.instance.Play("UIClick");
    }

    void OpenCredits()
    {
        if (busy)
        {
            return;
        }
        Main.instance.OpenWindow(WindowManager.WindowType.CREDITS);
        Sounds.instance.Play("UIClick");
    }

    void OpenShop()
    {
        if (busy)
        {
            return;
        }
        Main.instance.OpenWindow(WindowManager.WindowType.SHOP);
        Sounds.instance.Play("UIClick");
    }

    void OpenSettings()
    {
        if (busy)
        {
            return;
        }
        Main.instance.OpenWindow(WindowManager.WindowType.OPTIONS);
        Sounds.instance.Play("UIClick");
    }

    void Play()
    {
        if (busy)
        {
            return;
        }
        // fromGame is cleared so that GoBack on the level screen returns here rather than to a
        // game.
        LevelSelect.instance.fromGame = false;
        LevelSelect.instance.MenuToLevels(false, false);
        Sounds.instance.Play("UIClick");
    }

    public void Hide(bool instant = false)
    {
        busy = true;
        iTween.MoveTo(logo, iTween.Hash("y", 305, "isLocal", true, "time", speed, "easetype", iTween.EaseType.easeInBack));
        // The credits button is scaled to 0.01 rather than zero. Show restores it to scale 1.
        iTween.ScaleTo(creditsButton.gameObject, iTween.Hash("scale", new Vector3(.01f, .01f, .01f), "isLocal", true, "time", speed, "easetype", iTween.EaseType.easeInBack));
        iTween.MoveTo(lowerHolder, iTween.Hash("y", -515, "isLocal", true, "time", speed, "easetype", iTween.EaseType.easeInCubic));
        iTween.RotateTo(promo, iTween.Hash("z", -45, "isLocal", true, "time", speed, "delay", .3f, "easetype", iTween.EaseType.easeInCubic));
    }

    public void Show(float delay = 0)
    {
        busy = false;
        creditsButton.gameObject.SetActive(true);
        iTween.MoveTo(logo, iTween.Hash("y", 0, "isLocal", true, "time", speed, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(creditsButton.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "isLocal", true, "time", speed, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(lowerHolder, iTween.Hash("y", 0, "isLocal", true, "time", speed, "delay", delay, "easetype", iTween.EaseType.easeOutCubic));
        // The promo swing starts 0.3 s after the other items, matching the offset used in Hide.
        iTween.RotateTo(promo, iTween.Hash("z", 8, "isLocal", true, "time", speed, "delay", delay + .3f, "easetype", iTween.EaseType.easeOutCubic));
    }
}

/*
 * Wires the options window's buttons to window changes, sound toggles and the rate action. Shop,
 * help and more-games pass WindowManager.instance.fromGame along so the next window keeps the same
 * origin. Each sound toggle flips the static mute state and then refreshes both button sprites
 * from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OptionsWindow : BaseWindow
{
    public Sprite musicOnSprite, musicOffSprite, soundOnSprite, soundOffSprite;

    public Button moreGamesButton, selectLevelButton, mainMenuButton;
    public Button shopButton, howToPlayButton, rateButton;
    public Button soundButton, musicButton;

    public override void Init()
    {
        base.Init();

        moreGamesButton.onClick.AddListener(() => OpenMoreGames());
        selectLevelButton.onClick.AddListener(() => SelectLevel());
        mainMenuButton.onClick.AddListener(() => ToMainMenu());
        soundButton.onClick.AddListener(() => ToggleSound());
        musicButton.onClick.AddListener(() => ToggleMusic());
        howToPlayButton.onClick.AddListener(() => HowToPlay());
        shopButton.onClick.AddListener(() => Shop());
        rateButton.onClick.AddListener(() => Main.instance.RateUs());

        // Run once at start so the sprites match any mute state already set before the window
        // opens.
        UpdateSoundButtons();
    }

    void Shop()
    {
        manager.ShowWindow(WindowManager.WindowType.SHOP, WindowManager.instance.fromGame);
        Sounds.instance.Play("UIClick");
    }

    void HowToPlay()
    {
        manager.ShowWindow(WindowManager.WindowType.HELP, WindowManager.instance.fromGame);
        Sounds.instance.Play("UIClick");
    }

    void ToggleMusic()
    {
        Sounds.ToggleMusicMute();
        UpdateSoundButtons();
        Sounds.instance.Play("UIClick");
    }

    void ToggleSound()
    {
        Sounds.ToggleSfxMute();
        UpdateSoundButtons();
        Sounds.instance.Play("UIClick");
    }

    void UpdateSoundButtons()
    {
        // An off sprite is shown while the matching category is muted.
        soundButton.gameObject.GetComponent<Image>().sprite = Sounds.muteSfx ? soundOffSprite : soundOnSprite;
        musicButton.gameObject.GetComponent<Image>().sprite = Sounds.muteMusic ? musicOffSprite : musicOnSprite;
    }

    void ToMainMenu()
    {
        manager.ToMainMenu();
        Sounds.instance.Play("UIClick");
    }

    void SelectLevel()
    {
        manager.SelectLevel();
        Sounds.instance.Play("UIClick");
    }

    void OpenMoreGames()
    {
        manager.ShowWindow(WindowManager.WindowType.MORE, WindowManager.instance.fromGame);
        Sounds.instance.Play("UIClick");
    }
}

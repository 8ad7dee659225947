/*
 * Controls the in-game overlay. Init registers the static instance and wires the level button to
 * open the options window through Main. Show and Hide toggle the whole object, and the back
 * button's visibility is switched separately. A back click is passed on to Level.instance.GoBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : MonoBehaviour
{
    public static LevelUI instance;

    public GameObject backButton, levelButton, inventory;

    public void Init()
    {
        instance = this;
        levelButton.GetComponent<Button>().onClick.AddListener(() => { ShowOptions(); });
    }

    public void ShowOptions()
    {
        Main.instance.OpenWindow(WindowManager.WindowType.OPTIONS, true);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void GotoStartScreen()
    {
        Game.instance.FromGameToLevelSelect();
    }

    void ToggleLevel()
    {
        Game.instance.LevelComplete();
    }
    void Update()
    {
    }

    public void ShowBackButton()
    {
        backButton.SetActive(true);
    }

    public void BackButtonClicked()
    {
        Level.instance.GoBack();
    }

    public void HideBackButton()
    {
        backButton.SetActive(false);
    }
}

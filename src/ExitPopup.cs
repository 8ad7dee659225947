/*
 * A confirmation dialog for quitting the app. Init wires yes to Main.instance.ExitApp and no to
 * Hide, and sets the localized text. Show slides the box in from above while fading the background
 * to 0.8 alpha, and stays busy until the fade ends. The shown flag stops a second Show from
 * restarting the animation. Hide resets everything at once, with no animation.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class ExitPopup : MonoBehaviour 
{
    public Image background;
    public Button yesButton;
    public Button noButton;
    public GameObject box;
    public Text textBox;

    public bool shown;
    public bool busy;

    public void Init()
    {
        yesButton.onClick.AddListener(() => 
        {
            Exit();
        });
        noButton.onClick.AddListener(() =>
        {
            Hide();
        });
        textBox.font = Language.font2;
        textBox.text = Language.GetText("exitGame");

    }



    public void Exit()
    {
        Main.instance.ExitApp();
    }

    // Animation
    public void Show()
    {
        if (shown) return;
        shown = true;
        busy = true;        
        gameObject.SetActive(true);
        SetBackgroundAlpha(0f);
        box.transform.localPosition = new Vector3(0, 760, 0);
        iTween.MoveTo(box, iTween.Hash("y", 17, "isLocal", true, "time", 0.6f, "easetype", iTween.EaseType.easeOutBack));
        // SetBackgroundAlpha receives each tweened value from 0 to 0.8. ShowComplete clears busy
        // after 0.4 seconds, which is before the 0.6 second slide has finished.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 0.8f, "time", 0.4f, "easetype", iTween.EaseType.easeInCubic, "onupdate", "SetBackgroundAlpha", "oncomplete", "ShowComplete", "oncompletetarget", gameObject, "onupdatetarget",gameObject));             
    }

    public void ShowComplete()
    {
        busy = false;
    }

    public void Hide()
    {
        SetBackgroundAlpha(0f);
        gameObject.SetActive(false);
        shown = false;
        busy = false;
    }

    public void SetBackgroundAlpha(float alpha)
    {
        Color c = background.color;
        c.a = alpha;
        background.color = c;
    }
}

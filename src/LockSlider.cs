/*
 * Controls a slider that moves once when clicked. It shifts 0.7 up from its starting height, or
 * down if isUpsideDown, and reports itself to main.UpdateSelection. isOpen blocks further clicks
 * until Reset has tweened it back and OnResetEnd clears the flag. Start records the starting
 * height used by both tweens.
 */
using System.Collections;
using UnityEngine;

public class LockSlider : MonoBehaviour
{
    public Closeup12_7 main;
    public int id;
    public int matchingId;
    public bool isUpsideDown;

    private bool isOpen;
    private float posY;

    void OnMouseDown()
    {
        if (isOpen) return;
        TwenSlider();
        // isOpen is set after the tween starts, and only Reset's completion clears it.
        isOpen = true;
    }

    void TwenSlider()
    {
        float slideOffset = isUpsideDown ? -0.7f : 0.7f;
        Hashtable h = new Hashtable();
        h.Add("y", posY + slideOffset);
        h.Add("time", 0.5f);
        h.Add("easeType", iTween.EaseType.easeInOutCubic);
        iTween.MoveTo(transform.gameObject, h);
        Sounds.instance.Play("ClickDistinct", 1.0f, true, false);

        // The selection is reported as soon as the slide starts, not when it ends.
        main.UpdateSelection(transform.gameObject);
    }

    public void Reset()
    {
        Hashtable h = new Hashtable();
        h.Add("y", posY);
        h.Add("time", 0.25f);
        h.Add("easeType", iTween.EaseType.easeInOutCubic);
        // Clicks stay ignored while the slider returns, because isOpen is cleared only when this
        // tween finishes.
        h.Add("oncomplete", "OnResetEnd");
        h.Add("oncompletetarget", gameObject);
        iTween.MoveTo(transform.gameObject, h);
        Sounds.instance.Play("ClickDistinct", 1.0f, true, false);
    }

    void OnResetEnd()
    {
        isOpen = false;
    }
    // Use this for initialization
    void Start()
    {
        isOpen = false;
        // posY is the world y at Start. Both tweens move relative to it, so it must be captured
        // before any click or Reset.
        posY = gameObject.transform.position.y;
    }
}

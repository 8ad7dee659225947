/*
 * Cycles a clickable symbol slider through three heights, startY, startY + 1 and startY + 2. Each
 * click tweens it to the next height and then calls main.UpdateCombo.
 */
using System.Collections;
using UnityEngine;

public class SymbolToggle : MonoBehaviour
{
    public Closeup15_10 main;
    public int id;
    public bool isReversed;
    float startY;

    private float sectorWidth = 1f;
    /// <summary>
    /// Holds the slot the next click moves to, not the slot the slider is showing.
    /// </summary>
    public int currentPos = 1;

    void OnMouseDown()
    {
        TwenSlider();
    }

    private void TwenSlider()
    {
        // Trace from the start: click 1 moves to +1 and currentPos becomes 2; click 2 moves to +2
        // and currentPos wraps 3 to 0; click 3 moves back to +0 and currentPos becomes 1.
        float targetY = startY + (currentPos * sectorWidth);
        currentPos++;

        Hashtable args = new Hashtable();
        args.Add("y", targetY);
        args.Add("time", 0.25f);
        args.Add("easeType", iTween.EaseType.easeInOutCubic);

        iTween.MoveTo(gameObject, args);
        Sounds.instance.Play("ClickDistinct", 1f);
        if (currentPos == 3)
        {
            currentPos = 0;
        }
        // UpdateCombo runs right after the tween starts, so currentPos is already updated but the
        // slider is still moving.
        main.UpdateCombo();
    }

    /// <summary>
    /// Returns the slider to startY and sets currentPos back to 1, so the next click moves it to +1
    /// again.
    /// </summary>
    public void Reset()
    {
        currentPos = 1;
        isReversed = false;

        Hashtable args = new Hashtable();
        args.Add("y", startY);
        args.Add("time", 0.25f);
        args.Add("easeType", iTween.EaseType.easeInOutCubic);

        iTween.MoveTo(gameObject, args);

        Sounds.instance.Play("ClickDistinct", 1f);

    }

    void Start()
    {
        // startY is captured in Start, so it stays 0 if the slider is clicked or reset before
        // Start runs.
        startY = gameObject.transform.position.y;
    }
}

/*
 * Runs a timing lock. Each button tap pushes the arrow 0.3 to the right, and every UpdateChild
 * call drifts it back left by 0.005 until it reaches its starting x. While the arrow's x lies
 * strictly between 0.1 and 0.5, the current slider rises, and sliders are raised one at a time in
 * child order. If the arrow leaves that range after any slider has moved, ResetPuzzle drops every
 * slider and returns the arrow. Movement uses fixed steps per call, not time-scaled ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Closeup13_10 : Closeup
{

    public static Closeup13_10 instance;
    public GameObject lockSliders;
    public GameObject arrow;

    int sliderCount;
    int counter;
    float arrowStartX;
    float arrowStartY;
    float rangeStart;
    float rangeEnd;
    bool slidersActive;
    bool puzzleComplete;
    bool puzzleResetting;

    public override void Init()
    {
        instance = this;
        // The number of sliders is taken from the children of lockSliders, and child order decides
        // which slider rises next.
        sliderCount = lockSliders.transform.childCount;
        counter = 0;
        rangeStart = 0.1f;
        rangeEnd = 0.5f;
        arrowStartX = arrow.transform.position.x;
        arrowStartY = arrow.transform.position.y;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "btnTap":
                UpdateArrowPos();
                break;
        }
    }

    void UpdateArrowPos()
    {
        iTween.MoveBy(arrow, iTween.Hash(
          "x", 0.3f,
          "time", 0.2f
          ));
    }


    public override void UpdateChild()
    {
        if (puzzleComplete) return;
        if (puzzleResetting) return;

        if (ArrowInRange())
        {
            DoSliderUpdate();
        }

        // slidersActive only becomes true after a slider has moved. So leaving the range before
        // any progress does not reset anything.
        if (slidersActive && !ArrowInRange())
        {
            // StartCoroutine runs ResetPuzzle up to its first yield at once, setting
            // puzzleResetting. The next UpdateChild therefore returns early instead of starting a
            // second reset.
            StartCoroutine(ResetPuzzle());
        }

        if (ArrowActive())
        {
            // The drift is 0.005 per call, and y is pinned to the arrow's starting height.
            arrow.transform.position = new Vector3(arrow.transform.position.x - 0.005f, arrowStartY);
        }
    }

    private void DoSliderUpdate()
    {
        GameObject slider = lockSliders.transform.GetChild(counter).gameObject;
        // Each update raises the slider by 0.01. From the reset height of 1.05, it takes roughly
        // 27 updates to pass 1.31 and move on to the next slider.
        float y = slider.transform.position.y + 0.01f;
        slider.transform.position = new Vector3(slider.transform.position.x, y);

        if (y > 1.31)
        {
            counter++;
            Sounds.instance.Play("ButtonBright", 0.6f, true, false);

            // Once counter equals sliderCount, puzzleComplete stops UpdateChild, so GetChild is
            // never asked for an index past the last slider.
            if (counter == sliderCount)
            {
                puzzleComplete = true;
                OnPuzzleComplete();
            }
        }
        slidersActive = true;
    }

    void OnPuzzleComplete()
    {
        level.CloseupAction("rightTimingPuzzleComplete");
        EnableTapArea("btnTap", false);
        Sounds.instance.Play("LeverPulled", 0.6f, true, false);
    }

    IEnumerator ResetPuzzle()
    {
        counter = 0;
        puzzleResetting = true;
        EnableTapArea("btnTap", false);
        iTween.MoveTo(arrow, iTween.Hash("x", arrowStartX, "time", 0.1f));
        Sounds.instance.Play("Click", 0.6f, true, false);
        // The arrow's return tween lasts 0.1 seconds, and the wait lets it finish before the
        // sliders start dropping.
        yield return new WaitForSeconds(0.15f);

        slidersActive = false;
        for (int i = 0; i < sliderCount; ++i)
        {
            GameObject slider = lockSliders.transform.GetChild(i).gameObject;
            Hashtable h = new Hashtable();
            h.Add("y", 1.05f);
            h.Add("time", 0.15f);
            // Sliders drop in a stagger of 0.05 seconds times their index, to the reset height of
            // 1.05.
            h.Add("delay", 0.05f * i);
            h.Add("easeType", iTween.EaseType.easeInOutCubic);
            // Every slider tween calls ResetComplete. The first one to finish, slider 0 after 0.15
            // seconds, re-enables the button. With no sliders it is never called, and
            // puzzleResetting would stay true.
            h.Add("oncomplete", "ResetComplete");
            h.Add("oncompletetarget", gameObject);
            iTween.MoveTo(slider, h);
        }
        Sounds.instance.Play("MechSound4", 0.6f, true, false);
    }

    private void ResetComplete()
    {
        EnableTapArea("btnTap", true);
        puzzleResetting = false;
    }

    bool ArrowActive()
    {
        return arrow.transform.position.x > arrowStartX;
    }

    bool ArrowInRange()
    {
        return arrow.transform.position.x > rangeStart && arrow.transform.position.x < rangeEnd;
    }
}

/*
 * Runs six levels of the timing lock, chosen by SetPuzzle with a puzzle number from 1 to 6. Each
 * level's arrow jump, colored area sizes and target range come from the parallel tables at index
 * puzzleNumber − 1. SetPuzzle reads timingPuzzleState and pipesPuzzleComplete from Level13 to
 * decide whether this level is playable, already solved or locked, and sets the lights to match.
 * During play, taps push the arrow right and it drifts left at 0.4 units per second. While its
 * local x is inside the range, sliders rise at 0.7 units per second. Leaving the range after
 * progress starts ResetPuzzle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Closeup13_5 : Closeup
{

    public static Closeup13_5 instance;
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
    bool canPlay;
    bool skipResetSound;

    public GameObject offLight;
    public GameObject redLight;
    public GameObject yellowLight;
    public GameObject greenLight;
    public GameObject greenArea;
    public GameObject redArea;

    int currentPuzzle;
    /// <summary>
    /// These tables are indexed by currentPuzzle − 1. A puzzle number outside 1–6 throws
    /// IndexOutOfRangeException.
    /// </summary>
    float[] jumpAmount = new float[] { 0.35f, 0.4f, 0.3f, 0.3f, 0.35f, 0.35f };
    float[] jumpTime = new float[] { 0.10f, 0.10f, 0.10f, 0.10f, 0.10f, 0.10f };
    float[] greenSize = new float[] { 1.3f, 1.1f, 1, 0.9f, 0.8f, 0.7f };
    float[] redSize = new float[] { 1.02f, 1.12f, 1.18f, 1.22f, 1.28f, 1.32f };
    float[] redX = new float[] { 0.91f, 0.878f, 0.869f, 0.85f, 0.834f, 0.817f };

    /// <summary>
    /// The range bounds are compared with the arrow's local x, not its world x.
    /// </summary>
    float[] rangeStarts = new float[] { -0.196f, -0.129f, -0.101f, (-0.073f), -0.042f, -0.008f };
    float[] rangeEnds = new float[] { 0.604f, 0.536f, 0.509f, 0.476f, 0.443f, 0.418f };

    public override void Init()
    {
        instance = this;
        sliderCount = lockSliders.transform.childCount;
        counter = 0;
        // These values are only defaults. SetPuzzle replaces them with the level's own range.
        rangeStart = -0.1f;
        rangeEnd = 0.56f;
        arrowStartX = arrow.transform.position.x;
        arrowStartY = arrow.transform.position.y;
    }

    internal void SetPuzzle(int puzzleNumber)
    {
        currentPuzzle = puzzleNumber;

        counter = 0;

        greenArea.transform.localScale = new Vector3(greenSize[currentPuzzle - 1], 1, 1);
        redArea.transform.localScale = new Vector3(redSize[currentPuzzle - 1], 1, 1);
        redArea.transform.localPosition = new Vector3(redX[currentPuzzle - 1], -0.495f, 0);

        rangeStart = rangeStarts[currentPuzzle - 1];
        rangeEnd = rangeEnds[currentPuzzle - 1];
        print("SetPuzzle " + rangeStart);

        int state = ((Level13)Level.instance).timingPuzzleState;
        bool pipesComplete = ((Level13)Level.instance).pipesPuzzleComplete;
        // Suppose two levels are solved, so state is 2. Then puzzle 3 is playable with a yellow
        // light, puzzles 1–2 show green and count as complete, and puzzles 4–6 show red. Without
        // the pipes finished, only the off light shows and nothing can be played.
        canPlay = (currentPuzzle == state + 1) && pipesComplete;
        puzzleComplete = (currentPuzzle < state + 1) && pipesComplete;

        offLight.SetActive(!pipesComplete);
        yellowLight.SetActive(canPlay);
        redLight.SetActive(currentPuzzle > state + 1 && pipesComplete);
        greenLight.SetActive(currentPuzzle < state + 1 && pipesComplete);

        EnableTapArea("btnTap", canPlay);

        if (puzzleComplete)
        {
            for (int i = 0; i < sliderCount; ++i)
            {
                GameObject slider = lockSliders.transform.GetChild(i).gameObject;
                // A solved level is shown with every slider at the top height of 1.31 and the
                // arrow parked at a fixed spot.
                slider.transform.position = new Vector3(slider.transform.position.x, 1.31f);
            }
            arrow.transform.position = new Vector3(0.23f, -0.635f, 0);
        }
        else
        {
            arrow.transform.position = new Vector3(arrowStartX, -0.635f, 0);
            for (int i = 0; i < sliderCount; ++i)
            {
                GameObject slider = lockSliders.transform.GetChild(i).gameObject;
                // ResetSlider with no delay snaps each slider to 1.05 at once and does not call
                // ResetComplete.
                ResetSlider(slider);
            }
        }
    }

    public override void Tapped(string tapId)
    {
        // A locked or solved level ignores every tap.
        if (!canPlay) return;
        if (puzzleComplete) return;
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
          "x", jumpAmount[currentPuzzle - 1],
          "isLocal", true,
          "time", jumpTime[currentPuzzle - 1]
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

        if (slidersActive && !ArrowInRange())
        {
            StartCoroutine(ResetPuzzle());
        }

        if (ArrowActive())
        {
            // The drift is scaled by Time.deltaTime, so it moves 0.4 local units per second
            // whatever the frame rate.
            arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x - 0.4f * Time.deltaTime, arrowStartY);
        }
    }

    private void DoSliderUpdate()
    {
        GameObject slider = lockSliders.transform.GetChild(counter).gameObject;
        // A slider rises 0.7 units per second. Going from 1.05 to above 1.31 is 0.26 units, about
        // 0.37 seconds in range per slider.
        float y = slider.transform.position.y + 0.7f * Time.deltaTime;
        slider.transform.position = new Vector3(slider.transform.position.x, y);

        if (y > 1.31f)
        {
            counter++;
            Sounds.instance.Play("ButtonBright", 0.5f, true, false);

            if (counter == sliderCount)
            {
                puzzleComplete = true;
                yellowLight.SetActive(false);
                greenLight.SetActive(true);
                // The completion report and the button shutdown wait one second. Meanwhile
                // puzzleComplete already keeps UpdateChild from starting a reset.
                Invoke("OnPuzzleComplete", 1);
                // This flag makes the next ResetPuzzle run skip MechSound4 once and then clear
                // itself.
                skipResetSound = true;
                Sounds.instance.Play("ElectricClick", 0.5f, true, false);
            }
        }
        slidersActive = true;
    }

    void OnPuzzleComplete()
    {
        level.CloseupAction("timingPuzzleComplete");
        EnableTapArea("btnTap", false);
        Sounds.instance.Play("MachinePressLight", 0.6f, true, false);
    }

    IEnumerator ResetPuzzle()
    {
        counter = 0;
        puzzleResetting = true;
        EnableTapArea("btnTap", false);
        iTween.MoveTo(arrow, iTween.Hash("x", arrowStartX, "time", 0.1f));
        Sounds.instance.Play("Click", 0.6f, true, false);
        yield return new WaitForSeconds(0.15f);
        slidersActive = false;
        for (int i = 0; i < sliderCount; ++i)
        {
            GameObject slider = lockSliders.transform.GetChild(i).gameObject;
            // Slider 0 gets a delay of 0, so it snaps instantly with no tween. ResetComplete
            // therefore first fires from slider 1's tween, at 0.2 seconds. With only one slider,
            // ResetComplete never runs and puzzleResetting stays true.
            ResetSlider(slider, 0.05f * i);
        }

        if (!skipResetSound)
        {
            Sounds.instance.Play("MechSound4", 0.6f, true, false);
        }
        else {
            skipResetSound = false;
        }
    }

    void ResetSlider(GameObject slider, float delay = 0)
    {
        if (delay == 0)
        {
            slider.transform.position = new Vector3(slider.transform.position.x, 1.05f);
            return;
        }

        Hashtable h = new Hashtable();
        h.Add("y", 1.05f);
        h.Add("time", 0.15f);
        h.Add("delay", delay);
        h.Add("easeType", iTween.EaseType.easeInOutCubic);
        h.Add("oncomplete", "ResetComplete");
        h.Add("oncompletetarget", gameObject);
        iTween.MoveTo(slider, h);
    }

    /// <summary>
    /// This runs once per tweened slider. The first call re-enables the button, and later calls
    /// repeat the same settings.
    /// </summary>
    void ResetComplete()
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
        // Both bounds are inclusive here, and the test uses local x to match the per-level range
        // tables.
        return arrow.transform.localPosition.x >= rangeStart && arrow.transform.localPosition.x <= rangeEnd;
    }
}

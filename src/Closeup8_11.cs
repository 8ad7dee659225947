/*
 * Six-slider symbol puzzle: each tap moves a slider one field to the left, and slot indices are
 * measured from symbols1's starting X, so they count down from 0. A slider already at -8 is
 * carried by the buffer slider, which slides in on its row and then hands its position to the
 * slider. Each move tween ends in CheckComplete, which compares every slider's index with
 * correctCombo.
 */
using System.Collections;
using UnityEngine;

public class Closeup8_11 : Closeup
{
    #region properties
    public static Closeup8_11 instance;

    public GameObject slidersHolder, symbols1, symbols2, symbols3, symbols4, symbols5, symbols6;
    public GameObject bufferSlider, taps;
    private float bufferX, bufferY;
    private bool bufferTweening;

    float startX = 4.27f;
    float fieldWidth = 1.1f;

    int[] correctCombo = new int[] { -6, -1, -8, -7, -3, -4 };
    #endregion

    #region initor
    public override void Init()
    {
        instance = this;
        // Replaces the field's default value, so symbols1's start becomes index 0.
        startX = symbols1.transform.position.x;
        bufferX = bufferSlider.transform.position.x;
        bufferY = bufferSlider.transform.position.y;
    }
    #endregion

    #region TapDetection
    // CALLED BY CLOSEUP TAP
    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "s1":
                MoveTarget(symbols1);
                break;
            case "s2":
                MoveTarget(symbols2);
                break;
            case "s3":
                MoveTarget(symbols3);
                break;
            case "s4":
                MoveTarget(symbols4);
                break;
            case "s5":
                MoveTarget(symbols5);
                break;
            case "s6":
                MoveTarget(symbols6);
                break;
        }
    }

    private void MoveTarget(GameObject slider)
    {
        // Slot index example: x = startX - 3.3 gives round(-3) = -3, and the tween then targets
        // index -4.
        float currentX = Mathf.Round((slider.transform.position.x- startX)/fieldWidth);
        Sounds.instance.Play("Click", 0.6f, true, false);
        // A tap beyond -8 is ignored; at -8 a tap is also ignored while a buffer move is still
        // running, because there is only one buffer slider.
        if (currentX < -8 || (currentX < -7 && bufferTweening))
        {
            return;
        }
        ChekIfBufferNeeded(slider, currentX);
        Hashtable ht = new Hashtable();
        ht.Add("x", startX + (currentX-1) * fieldWidth);
        ht.Add("time", 0.35f);
        ht.Add("easeType", iTween.EaseType.easeOutQuad);
        ht.Add("oncomplete", "CheckComplete");
        ht.Add("oncompletetarget", gameObject);
        iTween.MoveTo(slider, ht);
    }

    private void ChekIfBufferNeeded(GameObject slider, float currentPos)
    {
        if (currentPos == -8)
        {
            bufferTweening = true;
            bufferSlider.transform.position = new Vector3(bufferSlider.transform.position.x, slider.transform.position.y, 0);
            Hashtable ht = new Hashtable();
            ht.Add("x", bufferX - fieldWidth);
            ht.Add("time", 0.3f);
            ht.Add("easeType", iTween.EaseType.easeOutQuad);
            ht.Add("oncomplete", "ResetBufferSlider");
            ht.Add("oncompletetarget", gameObject);
            // The slider is passed to ResetBufferSlider so the handover knows which slider to
            // move.
            ht.Add("oncompleteparams", slider);
            iTween.MoveTo(bufferSlider, ht);
        }
    }

    private void ResetBufferSlider(GameObject slider)
    {
        bufferTweening = false;
        // Stops the slider's own tween and moves the slider to where the buffer ended, then
        // returns the buffer to its stored home position.
        iTween.Stop(slider);
        slider.transform.position = bufferSlider.transform.position;
        bufferSlider.transform.position = new Vector3(bufferX, bufferY, 0);
    }
    #endregion

    #region puzzle finish
    private void CheckComplete()
    {
        int matches = 0;
        for (int j = 0; j < 6; j++)
        {
            GameObject slider = slidersHolder.transform.GetChild(j).gameObject;
            float currentX = Mathf.Round((slider.transform.position.x - startX) / fieldWidth);
            // Children of slidersHolder are compared in order, so child 0 must sit at -6 and child
            // 5 at -4.
            if (currentX != correctCombo[j])
                continue;
            matches++;
        }
        if (matches == 6)
        {
            PuzzleComplete();
        }
    }

    private void PuzzleComplete()
    {
        taps.SetActive(false);
        Sounds.instance.Play("LeverPulled", 0.6f, true, false);
        level.CloseupAction("mainDoorUnlocked");
    }
    #endregion
}

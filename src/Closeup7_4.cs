/*
 * Runs a two-stage lock: two dials must be released inside set angle windows, which fades the
 * cover and makes four lamp holders tappable. Each lamp tap advances that holder's lit lamp,
 * re-reads all holders into currentCombo and compares it with the solution. The lamp tap areas are
 * off from Init until OpenCover enables them, and they are turned off again on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Closeup7_4 : Closeup
{
    #region properties
    public static Closeup7_4 instance;

    /// <summary>
    /// Order matters: the lamp1..lamp4 taps and the currentCombo slots map to list entries 0..3,
    /// and each holder is read as having five lamp children.
    /// </summary>
    public List<GameObject> lampholdersList = new List<GameObject>();
    private int[] currentCombo = new int[4];

    public GameObject circle1, circle2, cover;
    bool bracket1Unlocked, bracket2Unlocked;
    #endregion

    #region initor
    public override void Init()
    {
        instance = this;
        ToggleWireTaps(false);
    }
    #endregion

    #region TapDetection
    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "lamp1":
                handleTap(lampholdersList[0]);
                break;
            case "lamp2":
                handleTap(lampholdersList[1]);
                break;
            case "lamp3":
                handleTap(lampholdersList[2]);
                break;
            case "lamp4":
                handleTap(lampholdersList[3]);
                break;
        }
    }

    private void handleTap(GameObject lampholder)
    {
        Sounds.instance.Play("ButtonBright", 0.6f, true, false);
        int numLamps = lampholder.transform.childCount;
        for (int i = 0; i < numLamps; i++)
        {
            GameObject lamp = lampholder.transform.GetChild(i).gameObject;
            // Only the first active child is advanced; the break stops the loop from reaching the
            // newly activated next child and advancing it again in the same tap.
            if (lamp.activeSelf)
            {
                lamp.SetActive(false);
                int newIndex = i+1;
                // Wraps past the fifth lamp: active child 4 gives newIndex 5, which becomes 0.
                if (newIndex == 5)
                {
                    newIndex = 0;
                }
                GameObject newLamp = lampholder.transform.GetChild(newIndex).gameObject;
                newLamp.SetActive(true);
                break;
            }
        }
        ProcessCombo();
    }

    private void ProcessCombo()
    {
        int numHolders = lampholdersList.Count;
        for (int i = 0; i < numHolders; i++)
        {
            GameObject lampholder = lampholdersList[i];
            for (int j = 0; j < 5; j++)
            {
                GameObject lamp = lampholder.transform.GetChild(j).gameObject;
                if (lamp.activeSelf)
                {
                    currentCombo[i] = j;
                }
            }
        }
        CheckComplete();
    }

    private void CheckComplete()
    {
        // The solution is holders 1-4 on lamps 4, 3, 2, 1; the taps are shut off first so no
        // further tap can change the solved board.
        if (currentCombo[0] == 4 && currentCombo[1] == 3 && currentCombo[2] == 2 && currentCombo[3] == 1)
        {
            ToggleWireTaps(false);
            Sounds.instance.Play("Spring", 0.6f, true, false);
            StartCoroutine(DelayedDoorOpen());
        }
    }

    IEnumerator DelayedDoorOpen()
    {
        yield return new WaitForSeconds(0.5f);
        level.CloseupAction("openSideDoor");
    }
    #endregion

    #region component interactions
    // GLOBAL FUNCTION CALLED BY ANY COMPONENT WHEN IT IS CHANGED
    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "circle1" && action == "release" && bracket1Unlocked == false)
        {
            float zRotation = circle1.transform.rotation.eulerAngles.z;
            // eulerAngles.z is in the range 0-360; the first dial locks when it is strictly
            // between 60 and 100 degrees and is then snapped to 80.
            if (zRotation < 100 && zRotation > 60)
            {
                Sounds.instance.Play("ButtonMech", 0.6f, true, false);
                component.enabled = false;
                bracket1Unlocked = true;
                // iTween calls TweenComplete by name on this object when the snap finishes.
                iTween.RotateTo(circle1, iTween.Hash("z", 80, "time", 0.2f, "oncomplete", "TweenComplete", "oncompletetarget", gameObject));
            }
        }
        if (component.gameObject.name == "circle2" && action == "release" && bracket2Unlocked == false)
        {
            float zRotation = circle2.transform.rotation.eulerAngles.z;
            // The second window straddles zero: for example, 355 or 10 locks, and the dial then
            // snaps to 360, the same angle as 0.
            if ((zRotation < 20 && zRotation > 0) || (zRotation > 340 && zRotation < 360))
            {
                Sounds.instance.Play("ButtonMech", 0.6f, true, false);
                component.enabled = false;
                bracket2Unlocked = true;
                iTween.RotateTo(circle2, iTween.Hash("z", 360, "time", 0.2f, "oncomplete", "TweenComplete", "oncompletetarget", gameObject));
            }
        }
    }

    private void TweenComplete()
    {
        // Runs after each snap; only the second snap finds both flags set.
        if (bracket1Unlocked && bracket2Unlocked)
        {
            StartCoroutine(OpenCover());
        }
    }

    IEnumerator OpenCover()
    {
        yield return new WaitForSeconds(0.5f);
        Sounds.instance.Play("MechSound3", 0.6f, true, false);
        Utils.Fade(cover, 0f, 0.6f);
        ToggleWireTaps(true);
        level.CloseupAction("doorCoverOff");
    }
    #endregion

    #region Util
    private void ToggleWireTaps(bool toggle)
    {
        EnableTapArea("lamp1", toggle);
        EnableTapArea("lamp2", toggle);
        EnableTapArea("lamp3", toggle);
        EnableTapArea("lamp4", toggle);
    }
    #endregion
}

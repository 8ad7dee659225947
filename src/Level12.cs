/*
 * Runs level 12. Starting two seconds after InitLevel, one random light is shown every second and
 * hidden two seconds later. A queue pairs each show with its hide, so a light picked again while
 * still lit stays on. CloseupAction maps completion messages from closeups to opening the right
 * closeup and notifying it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level12 : Level
{
    public bool gearsSolved;
    public GameObject[] lights;
    public GameObject currentLight;
    Queue<GameObject> shownLights = new Queue<GameObject>();

    public override void InitLevel()
    {
        levelId = 12;
        InvokeRepeating("ShowRandomLight", 2, 1);
    }

    public void ShowRandomLight()
    {
        // Random.Range with int arguments excludes the upper bound, so n already falls in
        // 0..Length−1. An empty lights array would make the index −1 and throw.
        int n = Random.Range(0, lights.Length);
        if (n > lights.Length - 1) n = lights.Length - 1;
        currentLight = lights[n];
        currentLight.SetActive(true);
        shownLights.Enqueue(currentLight);
        Invoke("HideLight", 2);
    }

    public void HideLight()
    {
        // Each HideLight call removes the oldest shown entry. If the same light was shown again
        // within two seconds, it is still queued and stays lit until its later HideLight runs.
        GameObject light = shownLights.Dequeue();
        if (!shownLights.Contains(light)) light.SetActive(false);
    }

    public override void CloseupAction(string action)
    {
        switch (action)
        {
            case "boxUnlocked":
                // The box closeup opens one second after the unlock message, through Invoke by
                // method name.
                Invoke("OnBoxUnlock", 1);
                break;
            case "pressurePuzzleComplete":
                OnPressurePuzzleComplete();
                break;
            case "mainDoorUnlocked":
                OnMainDoorUnlocked();
                break;
            case "GearsPuzzleComplete":
                GearsPuzzleComplete();
                break;
        }
    }

    void GearsPuzzleComplete()
    {
        // The closeup is opened before it is notified.
        OpenCloseup(4);
        Closeup12_4.instance.GearsPuzzleSolved();
    }

    void OnMainDoorUnlocked()
    {
        OpenCloseup(1);
        Closeup12_1.instance.MainDoorUnocked();
    }

    private void OnBoxUnlock()
    {
        OpenCloseup(6);
        Closeup12_6.instance.OnBoxUnlock();

        Sounds.instance.Play("MetalHatch", 1.0f, true, false);
    }

    void OnPressurePuzzleComplete()
    {
        Closeup12_4.instance.ActivateSteam();
        OpenCloseup(4);
    }
}

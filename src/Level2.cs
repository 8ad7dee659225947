/*
 * Coordinates the water-power level and reacts to action strings that close-ups send through
 * CloseupAction; strings it does not match are ignored. "meterPuzzleReady" starts the machinery
 * and, after 0.8 s, the water and animators. "powerOn" and "panelRemoved" update this scene's
 * panel and the copies in Closeup2_4 and Closeup2_5. "openDoor" waits three seconds, starts the
 * main door rising and shows it in close-up 4.
 */
using System.Collections;
using UnityEngine;

public class Level2 : Level
{
    public Animator wheelAnimator;
    public Animator pistonAnimator;
    public Animator holderAnimator;

    public GameObject panelClosed;
    public GameObject panelOpen;
    public GameObject panelWorking;

    public ParticleSystem water;
    public bool waterRunning;
    public bool powerOn;

    public override void InitLevel()
    {
        levelId = 2;
        water.enableEmission = false;
        // The animators stay off until StartWater turns them on.
        holderAnimator.enabled = false;
        wheelAnimator.enabled = false;
        pistonAnimator.enabled = false;
    }

    public override void CloseupAction(string action)
    {
        switch (action)
        {
            case "panelRemoved":
                RemoveCap();
                break;

            case "meterPuzzleReady":
                StartCoroutine(StartWater());
                break;

            case "powerOn":
                TurnPowerOn();
                break;

            case "openDoor":
                StartCoroutine(OpenDoor());
                break;
        }
    }

    IEnumerator OpenDoor()
    {
        HideBackButton();

        yield return new WaitForSeconds(3);

        // The door is set moving before close-up 4 opens, so it is already rising when it comes
        // into view.
        Closeup2_4.instance.OpenDoor();
        OpenCloseup(4);
        HideBackButton();

        Sounds.instance.Play("MachineDoorOpen", 0.6f, true, false);

        // Close-up 7 is disabled once the door opening begins.
        EnableCloseup(7, false);
    }

    public void TurnPowerOn()
    {
        powerOn = true;

        // Handles either order: if the cap was removed first, panelClosed now compares equal to
        // null and the open panel is replaced with the working one; if power comes first,
        // RemoveCap shows the working panel itself.
        if (panelClosed == null)
        {
            Destroy(panelOpen);
            panelWorking.SetActive(true);
        }

        // The close-ups keep their own power flags and panel objects, so each one is updated here.
        Closeup2_5.instance.TurnPowerOn();
        Closeup2_4.instance.TurnPowerOn();
    }

    public void RemoveCap()
    {
        Destroy(panelClosed);

        if (powerOn)
        {
            panelWorking.SetActive(true);
        }
        else
        {
            panelOpen.SetActive(true);
        }

        // The same cap removal is passed on to Closeup2_4's copy of the panel.
        Closeup2_4.instance.RemoveCap();
    }

    IEnumerator StartWater()
    {
        waterRunning = true;
        // StartMoving comes first, and it can send "powerOn" straight back into CloseupAction if
        // the belt and piston are already fitted.
        Closeup2_3.instance.StartMoving();
        // The water and animators start 0.8 seconds after the machinery starts moving.
        yield return new WaitForSeconds(0.8f);
        water.Play();
        water.enableEmission = true;
        holderAnimator.enabled = true;
        wheelAnimator.enabled = true;
        pistonAnimator.enabled = true;
        OpenMainCamera();
    }
}

/*
 * Coordinates level 15. Closeups report progress as strings through CloseupAction, and the level
 * updates its own scene objects and calls into other closeups through their static instance
 * fields, which Init sets. Releasing the briefcase lever lowers the barrier and tells the train
 * closeup. Finishing the machine puzzle enables that lever. Once the turret laser is magnified it
 * melts the gate after 1.6 seconds, frees the train wheel, then retracts and hides the laser.
 * Action strings not listed in the switch are ignored.
 */
using UnityEngine;

public class Level15 : Level
{
    public GameObject capLightsBox;
    public GameObject bigChestClosed;
    public GameObject barrier;
    public GameObject laserTurret;
    public GameObject turretLever;
    public GameObject turretMagnifier;
    public GameObject capElectricityPuzzle;
    public GameObject gate;
    public GameObject laserHit;
    public GameObject laserTarget;

    public GameObject electricity;

    public TwoDLaserPack.LineBasedLaser laser;
    public LineRenderer laserLine;

    private bool leverOn;
    private bool turretInstalled;

    public override void InitLevel()
    {
        levelId = 15;
    }

    public override void CloseupAction(string action)
    {
        switch (action)
        {


            case "ringsPuzzlecomplete":
                OnRingsPuzzlecomplete();
                break;
            case "lightsBoxOpen":
                OnLightsBoxOpen();
                break;
            case "contactsPuzzleComplete":
                OnContactsPuzzleComplete();
                break;

            case "largeChestUnlocked":
                OnLargeChestUnlocked();
                break;

            case "turretInstalled":
                OnTurretInstalled();
                break;
            case "turretMagnifierInstalled":
                OnMagnifierInstalled();
                break;
            case "turretLeverPulled":
                OnLeverPulled();
                break;
            case "electricityPuzzleCoverOpen":
                OnElectricityCoverOpen();
                break;

            case "machinePuzzleComplete":
                OnMachinePuzzleComplete();
                break;
            case "lowerBarrier":
                LowerBarrier();
                break;
            case "barrierDown":
                break;
            case "startMeltingDoor":
                // The 1.6-second delay lets the magnified beam show before the melt sequence runs.
                Invoke("MeltDoor", 1.6f);
                break;
            case "electricityOn":
                ElectricityOn();

                break;

            case "startLaser":
                StartLaser();
                break;

            case "updateLaser":
                UpdateLaser();
                break;

            case "resetLightsPuzzle":
                Closeup15_2.instance.Reset();

                break;
        }
    }

    void StartLaser()
    {
        shakeAllowed = false;
        laser.gameObject.SetActive(true);
    }

    public void UpdateLaser()
    {
        // The main-scene beam keeps a fixed width whatever closeup 9's laserSize is; only its arc
        // follows the magnifier.
        laserLine.startWidth = 0.35f;
        laserLine.endWidth = 0.35f;
        laser.useArc = Closeup15_9.instance.magnifierInstalled;
    }


    void ElectricityOn()
    {
        // This applies the same rule as closeup 9, showing the effect only while no turret is
        // installed, and then passes the call on.
        if (!turretInstalled)
        {
            electricity.SetActive(true);
        }
        Closeup15_9.instance.ElectricityOn();
    }

    void MeltDoor()
    {
        // Returns to the main view first so the melt plays there.
        GoBack();
        Utils.Fade(gate, 0f, 2f, 0f);
        Closeup15_3.instance.OnDoorMelted();
        // The train closeup's wheel activates here if the barrier is already down.
        Closeup15_11.instance.OnDoorMelted();
        EnableTapAreas(false);
        // Timeline from this call: at 1 second MeltOver hides the hit, restores taps and disables
        // closeup 9. At 3 seconds StopLaser pulls the target back to the laser over 0.6 seconds,
        // and at 4 seconds the laser is hidden.
        iTween.MoveTo(laserTarget, iTween.Hash("x", -1.01, "isLocal", true, "time", 2f));
        Explode(1.5f, 1f, 0f, 0.1f);
        Invoke("MeltOver", 1f);
    }

    void MeltOver()
    {
        laserHit.SetActive(false);
        EnableTapAreas(true);
        EnableCloseup(9, false);
        Invoke("StopLaser", 2f);
    }

    void StopLaser()
    {
        iTween.MoveTo(laserTarget, laser.gameObject.transform.position, 0.6f);
        Invoke("HideLaser", 1f);
    }

    void HideLaser()
    {
        laser.gameObject.SetActive(false);
    }

    void LowerBarrier()
    {
        // Removing the barrier first sets the train closeup's flag. Opening closeup 3 before its
        // barriers tween keeps the animation in view, and the back button stays hidden for 5
        // seconds while they move.
        OnBarrierDown();
        OpenCloseup(3);
        Closeup15_3.instance.TweenBarriers();
        HideBackButton();
        Invoke("ShowButton", 5f);
    }

    void ShowButton()
    {
        ShowBackButton();
    }

    void OnMachinePuzzleComplete()
    {
        OpenCloseup(3);
        Closeup15_3.instance.OnMachinePuzzleComplete();
        Closeup15_7.instance.ActivateBarrier(); 
    }

    void OnBarrierDown()
    {
        barrier.SetActive(false);
        Closeup15_11.instance.RemoveBarrier();
    }

    void OnElectricityCoverOpen()
    {
        capElectricityPuzzle.SetActive(false);
    }

    void OnTurretInstalled()
    {
        turretInstalled = true;
        laserTurret.SetActive(true);
        electricity.SetActive(false);
    }

    void OnMagnifierInstalled()
    {
        turretMagnifier.SetActive(true);
    }

    void OnLeverPulled()
    {
        // This mirrors closeup 9's lever, which sends this action once per toggle, so the two
        // states stay in step.
        leverOn = !leverOn;
        turretLever.SetActive(leverOn);
    }


    void OnLargeChestUnlocked()
    {
        bigChestClosed.SetActive(false);
        OpenCloseup(6);
        Closeup15_6.instance.OnChestOpen();
    }

    void OnLightsBoxOpen()
    {
        OpenCloseup(1);
        Closeup15_1.instance.OnLightsBoxPuzzlComplete();
        capLightsBox.SetActive(false);
    }

    void OnRingsPuzzlecomplete()
    {
        OpenCloseup(3);
        Closeup15_3.instance.OnRingsPuzzleComplete();
        // Steam starts together with the rings result, so machine-puzzle pressures register from
        // this point.
        Closeup15_5.instance.ActivateSteam();

    }

    void OnContactsPuzzleComplete()
    {

        // Returns to the main view after one second.
        Invoke("GoBack", 1f);
    }
}

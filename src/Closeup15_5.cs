/*
 * Runs the steam pressure puzzle. Each gauge gets a base pressure plus 12 for each active switch
 * in its pair, and the two gauges share a handle value. Both read zero until steam is on, and the
 * second also until the steam cap is plugged in. UpdatePressure runs after every switch toggle,
 * handle move or plug installation. It sets the gauge arrows and the pump speeds that UpdateChild
 * animates, and completes the puzzle when both pressures lie within 23 to 27.
 */
using UnityEngine;
using System;

public class Closeup15_5 : Closeup
{
    public static Closeup15_5 instance;

    public GameObject pressurePlug;
    public GameObject pump1;
    public GameObject pump2;
    public GameObject centralSteam;
    public GameObject sideSteam;

    public Rotator handleBar;

    private bool pump1Active;
    private bool pump2Active;

    private bool plugInstalled;
    private bool steamIsOn;
    private bool puzzleIsActive;
    private bool puzzleComplete;


    public Switch[] switches;

    public PressureArrow[] arrows;

    /// <summary>
    /// ComponentAction maps the handle to 0..1; at 0 all of handleValue goes to gauge 2, at 1 all
    /// of it goes to gauge 1.
    /// </summary>
    public float handleState;
    public float handleValue = 6;

    private float[] startPressure = new float[] { 1, 6 };

    private float[] pressure = new float[2];
    private float pressurePerSwitch = 12;

    private float minValue = 23;
    private float maxValue = 27;

    /// <summary>
    /// These are the rates in radians per second for the pumps' sine motion; UpdatePressure sets
    /// each to its pressure divided by 5.
    /// </summary>
    private float[] pumpSpeed = new float[] { 0.1f, 0.1f };
    private float[] pumpAngle = new float[] { 1, 1 };

    /// <summary>
    /// Each pump's local y swings between pumpStart - pumpLength and pumpStart + pumpLength, which
    /// is -0.61 to 0.07.
    /// </summary>
    float pumpStart = -0.27f;
    float pumpLength = 0.34f;

    public override void Init()
    {
        instance = this;
    }

    public override void UpdateChild()
    {
        if (steamIsOn)
        {
            // The angles advance only while steam is on, so the pumps stay still before
            // ActivateSteam.
            pumpAngle[0] += pumpSpeed[0] * Time.deltaTime;

            pumpAngle[1] += pumpSpeed[1] * Time.deltaTime;

            pump1.transform.localPosition = new Vector3(0, (float)(pumpStart + Math.Sin(pumpAngle[0]) * pumpLength), 0);
            pump2.transform.localPosition = new Vector3(0, (float)(pumpStart + Math.Sin(pumpAngle[1]) * pumpLength), 0);

        }

    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {

            case "plugTap":
                OnPlugTap();
                break;

        }
    }

    internal void SwitchToggled(Switch which)
    {
        if (Main.debug)
        {
            PuzzleComplete();
        }
        else
        {
            UpdatePressure();
        }
    }

    void UpdatePressure()
    {
        float plugI = plugInstalled ? 1 : 0;

        float steamI = steamIsOn ? 1 : 0;


        pressure[0] = startPressure[0] + (switches[0].isOn ? pressurePerSwitch : 0) + (switches[1].isOn ? pressurePerSwitch : 0);
        pressure[1] = startPressure[1] + (switches[2].isOn ? pressurePerSwitch : 0) + (switches[3].isOn ? pressurePerSwitch : 0);


        // Gauge 1 gets handleState of the handle value and gauge 2 the rest; for example, with the
        // handle at 0 gauge 1 gets nothing and gauge 2 gets all 6.
        pressure[0] += handleState * handleValue;
        // Gauge 2's share of the handle counts only once the plug is installed.
        pressure[1] += (1 - handleState) * handleValue * plugI;

        // Without steam both gauges read zero, and gauge 2 also needs the plug.
        pressure[0] *= steamI;
        pressure[1] *= steamI * plugI;

        arrows[0].SetValue(pressure[0]);
        arrows[1].SetValue(pressure[1]);



        pumpSpeed[0] = pressure[0] / 5;
        pumpSpeed[1] = pressure[1] / 5;

        // For example, switches 0 and 1 on, one of switches 2 and 3 on, handle at 0, plug in and
        // steam on gives 1+12+12+0 = 25 and 6+12+6 = 24, both in range. Gauge 2 needs handleState
        // at or below 1/6 to reach 23.
        if (pressure[0] <= maxValue && pressure[0] >= minValue && pressure[1] <= maxValue && pressure[1] >= minValue)
        {
            PuzzleComplete();
        }
    }

    public void OnPlugTap()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room15SteamCap")
        {
            Sounds.instance.Play("Woosh", 0.6f, true, false);
            plugInstalled = true;
            pressurePlug.SetActive(true);
            // Side steam shows only while the plug is missing, the same rule that ActivateSteam
            // applies.
            sideSteam.SetActive(!plugInstalled);
            Inventory.instance.RemoveItemOfType("Room15SteamCap");
            // Gauge 2 starts shaking only if steam is already on; otherwise ActivateSteam sets it
            // later.
            arrows[1].shake = steamIsOn;

            UpdatePressure();
        }
    }


    float GetNewPos(GameObject target, float increment)
    {
        float newPos = increment;
        if (target.GetComponent<PressurePump>().isReversed)
        {
            newPos = -newPos;
        }
        return newPos;
    }


    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        // Maps a handle value of -40..40 to 0..1: -40 gives 0, 0 gives 0.5 and 40 gives 1.
        handleState = (value - (-40)) / 80;

        UpdatePressure();

    }



    void PuzzleComplete()
    {
        // This guard makes the puzzle finish once even if further toggles or debug completions
        // arrive.
        if (puzzleComplete) return;
        puzzleComplete = true;
        for (int i = 0; i < switches.Length; i += 1)
        {
            switches[i].Enable(false, true);
        }

        handleBar.doUpdate = false;
        handleBar.Enable(false, true);
        //play sound / animation
        Sounds.instance.Play("TrainSteam", 0.5f, true, false);
        Invoke("HidePuzzle", 2f);
    }

    public void HidePuzzle()
    {
        level.CloseupAction("machinePuzzleComplete");
    }

    internal void ActivateSteam()
    {
        steamIsOn = true;
        centralSteam.SetActive(true);
        sideSteam.SetActive(!plugInstalled);
        arrows[0].shake = true;
        arrows[1].shake = plugInstalled;
    }
}

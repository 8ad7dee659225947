/*
 * Runs a three-meter puzzle that shares one lever close-up (close-up 2). Tapping a meter records
 * it as currentMeter, loads that meter's stored angle into Closeup2_2's lever and opens close-up
 * 2. Closeup2_2 sends lever snaps back here; each snap stores the value and turns that meter's
 * lever. When all three values equal correctRotations, the meters and lever are disabled, and one
 * second later the level gets "meterPuzzleReady" and the note is removed from the inventory.
 */
using UnityEngine;

public class Closeup2_1 : Closeup
{
    public static Closeup2_1 instance;

    private float[] rotations;
    private float[] correctRotations;

    public GameObject[] levers;

    private int currentMeter;

    public override void Init()
    {
        instance = this;
        // All meters start at 90, which AngleAxis(value - 90) draws as an unrotated lever.
        rotations = new float[] { 90, 90, 90 };

        correctRotations = new float[] { -47, 18, -92 };
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "meter1":
                // currentMeter is set on every tap, so later lever snaps go to the meter that was
                // tapped last.
                currentMeter = 0;
                Closeup2_2.instance.SetRotation(rotations[0]);
                level.OpenCloseup(2);
                break;

            case "meter2":
                Closeup2_2.instance.SetRotation(rotations[1]);
                currentMeter = 1;
                level.OpenCloseup(2);
                break;

            case "meter3":
                currentMeter = 2;
                Closeup2_2.instance.SetRotation(rotations[2]);
                level.OpenCloseup(2);
                break;
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "lever" && action == "snap")
        {
            Debug.Log(value);
            rotations[currentMeter] = value;

            // Example: a snap value of -47 turns the meter's lever by -137 degrees.
            Quaternion q = Quaternion.AngleAxis(value - 90, Vector3.forward);
            levers[currentMeter].transform.rotation = q;

            // The comparison is exact, so snapped values must equal these numbers exactly.
            if (rotations[0] == correctRotations[0] && rotations[1] == correctRotations[1] && rotations[2] == correctRotations[2])
            {
                EnableTapArea("meter1", false);
                EnableTapArea("meter2", false);
                EnableTapArea("meter3", false);
                Sounds.instance.Play("ReleaseSlider");
                Closeup2_2.instance.DisableLever();
                // Invoke finds DelayedComplete by name; it runs one second later.
                Invoke("DelayedComplete", 1.0f);
            }

        }
    }

    private void DelayedComplete()
    {
        level.CloseupAction("meterPuzzleReady");
        Inventory.instance.RemoveItemOfType("Level2Note");
    }

    /// <summary>
    /// Open and Close are overridden with empty bodies and do not call the base methods.
    /// </summary>
    public override void Open()
    {
    }

    public override void Close()
    {
    }

}

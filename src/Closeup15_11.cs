/*
 * Drives the final train closeup. The steering wheel becomes turnable only once both the barrier
 * is removed and the door has melted. RemoveBarrier and OnDoorMelted each set their own flag and
 * check the other, so whichever runs second calls ActivateWheel. Releasing the wheel past -180
 * degrees starts the train: the gate background zooms and moves, the arrow swings, and the level
 * completes eight seconds later.
 */
using UnityEngine;
using System.Collections;

public class Closeup15_11 : Closeup
{
    public static Closeup15_11 instance;

    public GameObject wheel;
    public GameObject barrier;
    public GameObject doorCover;
    public GameObject gateBackground;
    public GameObject arrow;
    public GameObject wheelTap;

    /// <summary>
    /// barrierDown and doorMelted together gate the wheel, and the two callers may arrive in either
    /// order.
    /// </summary>
    private bool barrierDown;
    private bool doorMelted;
    public override void Init()
    {
        instance = this;
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "wheel" && action == "release")
        {
            // This is checked only on release; a wheel let go at -170 does nothing and can be
            // turned further.
            if (component.gameObject.GetComponent<Rotator>().currentAngle < -180)
            {
                StartTrain(component.gameObject);
            }
        }
    }

    void StartTrain(GameObject steeringWheel)
    {
        // Disabling the Rotator here keeps a second release from starting the train again.
        steeringWheel.GetComponent<Rotator>().isEnabled = false;
        //start torrein
        Sounds.instance.Play("Train", 0.6f, true, false);

        Hashtable ht = new Hashtable();
        ht.Add("scale", new Vector3(3.85f, 3.85f, 2.02f));
        ht.Add("time", 10f);
        ht.Add("easeType", iTween.EaseType.easeInQuad);
        iTween.ScaleTo(gateBackground, ht);

        Hashtable moveTween = new Hashtable();

        moveTween.Add("y", 3.67f);
        moveTween.Add("x", 4.60f);
        moveTween.Add("time", 10f);
        moveTween.Add("easeType", iTween.EaseType.easeInQuad);
        iTween.MoveTo(gateBackground, moveTween);

        Vector3 angles = arrow.transform.rotation.eulerAngles;
        // The angle is rounded to whole degrees; for example, an arrow at z=300 is tweened toward
        // 180.
        float arrowAngle = Mathf.Round(angles.z - 120);


        iTween.RotateTo(arrow, iTween.Hash("z", arrowAngle, "time", 8f, "easetype", iTween.EaseType.easeInQuad));



        // This matches the arrow's 8-second tween, so the level completes before the 10-second
        // background zoom ends.
        Invoke("LevelComplete", 8f);

        level.HideBackButton();
    }

    void LevelComplete()
    {
        level.LevelComplete();
    }

    public void RemoveBarrier()
    {
        barrier.SetActive(false);
        barrierDown = true;
        if (doorMelted)
        {
            ActivateWheel();
        }
    }

    public void OnDoorMelted()
    {
        doorCover.SetActive(false);
        doorMelted = true;
        if (barrierDown)
        {         
            ActivateWheel();
        }
    }

    public void ActivateWheel()
    {
        Debug.Log("ACTIVATE WHEEL");
        // The "wheelTap" area only plays a deny sound in Tapped, so both the area and its object
        // are switched off once the wheel works.
        EnableTapArea("wheelTap", false);
        wheelTap.SetActive(false);
        wheel.GetComponent<Rotator>().isEnabled = true;
        wheel.GetComponent<Rotator>().doUpdate = true;
    }

    public override void Tapped(string tapId)
    {

        switch (tapId)
        {
            case "wheelTap":
                Sounds.instance.Play("Deny", 0.6f, true, false);
                break;


        }
    }
}

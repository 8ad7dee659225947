/*
 * Controls a valve wheel driven by a Rotator component. A drag switches the Rotator's updating on,
 * and release switches it off and tweens the wheel to a rest angle. That angle is 0 until
 * EnableValve marks the oil pump active, and -180 after. When the tween ends, OnRotateComplete
 * writes the final angle back into the Rotator. If the pump is active, it also reports valveTurned
 * and locks the wheel.
 */
using UnityEngine;
public class Closeup13_2 : Closeup
{

    public static Closeup13_2 instance;
    public GameObject wheel;
    public GameObject redLamp;
    public GameObject greenLamp;

    bool oilPumpIsActive;

    public override void Init()
    {
        instance = this;
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (action == "startDrag")
        {
            component.GetComponent<Rotator>().doUpdate = true;
        }
        if (action == "release")
        {
            HandleRelease();
            component.GetComponent<Rotator>().doUpdate = false;
        }
    }

    void HandleRelease()
    {
        //we reset only if pusher not activated
        if (oilPumpIsActive)
        {
            // The -180 rest angle is used only after EnableValve has lowered the Rotator's
            // minAngle to -180.
            iTween.RotateTo(wheel, iTween.Hash("z", -180,
                                               "time", 0.5f,
                                               "easetype", iTween.EaseType.linear,
                                               "oncomplete", "OnRotateComplete",
                                               "oncompletetarget", gameObject
                                              ));
        }
        else
        {
            iTween.RotateTo(wheel, iTween.Hash("z", 0,
                                               "time", 0.5f,
                                               "easetype", iTween.EaseType.linear,
                                               "oncomplete", "OnRotateComplete",
                                               "oncompletetarget", gameObject
                                              ));
        }

    }

    void OnRotateComplete()
    {
        Sounds.instance.Play("MechSound3", 0.6f, true, false);
        float angle = oilPumpIsActive ? -180 : 0;
        // Both target and current angle are set to the tweened end value. This keeps the Rotator's
        // own state in step with the wheel's actual rotation.
        wheel.GetComponent<Rotator>().targetAngle = angle;
        wheel.GetComponent<Rotator>().currentAngle = angle;
        if (oilPumpIsActive)
        {
            level.CloseupAction("valveTurned");
            // Disabling the Rotator after the valve has turned keeps the wheel fixed at -180.
            wheel.GetComponent<Rotator>().isEnabled = false;
        }
    }

    internal void EnableValve()
    {
        oilPumpIsActive = true;
        wheel.GetComponent<Rotator>().minAngle = -180;
    }
}

/*
 * Drives the locomotive cab, where the train starts only once several conditions are met. Level14
 * sets the connected and electricity flags and calls EnableLight, which lights the green lamp and
 * changes the wheel's snap angle once both flags are set. Separately, the wheel is enabled once
 * the steering is unlocked and the dirty window is cleaned, in either order. Releasing the wheel
 * below -180 starts the train, releasing the lever above 0.5 lifts the connector, and any action
 * from the dirty window cleans it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Closeup14_9 : Closeup
{
    public static Closeup14_9 instance;
    public GameObject key, lightGreen, bridge, arrow, wheel, dirtyWindow;
    private bool isConnected;
    private bool hasElectricity;
    private bool steeringUnlocked;
    private bool windowCleaned;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "keyTap":
                level.OpenCloseup(10);
                break;
        }
    }

    public void OnKeyPlaced()
    {
        key.SetActive(true);
    }

    public void OnElectricityEnabled()
    {
        hasElectricity = true;
    }

    public void OnTrainConnected()
    {
        isConnected = true;
    }

    public void OnSteeringUnlocked()
    {
        // After steering is unlocked, the key tap is disabled, so closeup 10 is no longer opened
        // from here.
        EnableTapArea("keyTap", false);
        steeringUnlocked = true;
        if(windowCleaned)
        {
            wheel.GetComponent<Rotator>().isEnabled = true;
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "wheel")
        {
            // The -360 set in EnableLight is the only snap angle shown that lies below -180.
            if (action == "release" && value < -180f)
            {
                StartTrain(component.gameObject);
            }
        }
        if (component.gameObject.name == "windowDirty")
        {
            Clean();
        }
        if (component.gameObject.name == "lever")
        {
            // Once the lever has been released above 0.5, LiftConnector disables it, so the
            // connector is lifted only once.
            if (action == "release" && value > 0.5f)
            {
                LiftConnector(component.gameObject);
            }
        }
    }

    public void EnableLight()
    {
        if(isConnected && hasElectricity)
        {
            lightGreen.SetActive(true);
            wheel.GetComponent<Rotator>().snapAngles[1] = -360f;
        }
    }

    private void LiftConnector(GameObject lever)
    {
        lever.GetComponent<Slider>().isEnabled = false;
        level.CloseupAction("connectorLifted");
    }

    private void StartTrain(GameObject steeringWheel)
    {
        steeringWheel.GetComponent<Rotator>().isEnabled = false;
        Sounds.instance.Play("Train");
        Hashtable scaleTween = new Hashtable();
        scaleTween.Add("scale", new Vector3(3.55f, 3.55f, 1));
        scaleTween.Add("time", 7f);
        scaleTween.Add("easeType", iTween.EaseType.easeInQuad);
        iTween.ScaleTo(bridge, scaleTween);
        Hashtable moveTween = new Hashtable();
        moveTween.Add("y", 1.6f);
        moveTween.Add("x", 0f);
        moveTween.Add("time", 7f);
        moveTween.Add("easeType", iTween.EaseType.easeInQuad);
        iTween.MoveTo(bridge, moveTween);
        Vector3 euler = arrow.transform.rotation.eulerAngles;
        // The arrow turns 120 degrees back from its current z, rounded: from z = 90, it tweens to
        // -30.
        float roundedAngle = Mathf.Round(euler.z - 120);
        iTween.RotateTo(arrow, iTween.Hash("z", roundedAngle, "time", 7f, "easetype", iTween.EaseType.easeInQuad));
        // Level completion is called at 6.5 s, half a second before the 7 s bridge and arrow
        // tweens end.
        Invoke("LevelComplete", 6.5f);
        level.HideBackButton();
    }

    internal void Clean()
    {
        windowCleaned = true;
        Utils.Fade(dirtyWindow, 0f, 0.6f, 0);
        if(steeringUnlocked)
        {
            wheel.GetComponent<Rotator>().isEnabled = true;
        }
    }

    void LevelComplete()
    {
        level.LevelComplete();
    }
}

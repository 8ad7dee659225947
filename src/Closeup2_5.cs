/*
 * Runs the panel close-up. Snapping the four sliders to 1, 1, 0, 0 enables the cap. Removing the
 * cap hides those sliders, tells the level "panelRemoved", forwards the action to parentCloseup,
 * and enables slider02 and the button. The button starts the machine only once power is on and
 * slider02 has snapped to 0. The gear then turns, slider02 and both pistons follow it, and the
 * level gets "openDoor".
 */
using UnityEngine;

public class Closeup2_5 : Closeup
{
    public static Closeup2_5 instance;
    public Slider[] sliders;
    public Slider slider2;
    public BaseComponent cap;

    public GameObject greenLight;

    public GameObject leftPiston;
    public GameObject rightPiston;

    public SpriteButton button;

    public bool powerOn;
    public bool sliderComplete;
    public bool moving;
    private float rotation;
    private float rotation2;

    public GameObject gear;

    float speed = 50f;
    float sliderRadius = 1.66f;

    float pistonRadius = 1.86f;

    public override void Init()
    {
        instance = this;
    }

    public override void UpdateChild()
    {
        // Runs every frame so the left piston follows slider02 while the player drags it, even
        // before the gear moves.
        UpdatePiston();

        if (moving)
        {
            // The gear turns at 50 degrees per second, with rotation accumulating without
            // wrapping.
            rotation += speed * Time.deltaTime;
            Quaternion q = Quaternion.AngleAxis(rotation, Vector3.forward);
            gear.transform.rotation = q;

            // slider02 sits on a circle of radius 1.66 at rotation - 90; at rotation 0 that is
            // 1.66 straight below the gear's centre.
            float rot2 = (rotation - 90) * Mathf.Deg2Rad;
            float x = gear.transform.localPosition.x + Mathf.Cos(rot2) * sliderRadius;
            float y = gear.transform.localPosition.y + Mathf.Sin(rot2) * sliderRadius;

            slider2.transform.localPosition = new Vector3(x, y, 0);
            UpdatePiston();

            // The right piston is placed on the opposite side of the gear (rotation + 90) at
            // radius 1.86, then shifted 3 to the right.
            rot2 = (rotation + 90) * Mathf.Deg2Rad;

            x = gear.transform.localPosition.x + Mathf.Cos(rot2) * pistonRadius;
            y = gear.transform.localPosition.y + Mathf.Sin(rot2) * pistonRadius;

            rightPiston.transform.localPosition = new Vector3(x + 3, y, 0);
        }
    }

    public void UpdatePiston()
    {
        // The left piston is kept 3 to the left of slider02 at the same height.
        leftPiston.transform.localPosition = new Vector3(slider2.gameObject.transform.localPosition.x - 3, slider2.gameObject.transform.localPosition.y, 0);
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "door":
                level.OpenCloseup(5);
                break;
        }
    }

    public void TurnPowerOn()
    {
        powerOn = true;
        greenLight.SetActive(true);
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "button" && action == "down")
        {
            StartAction();
        }
        else if (component.gameObject.name == "slider02")
        {
            UpdatePiston();

            // Only a snap to 0 completes the slider; it is then disabled so it cannot be moved
            // again.
            if (action == "snap" && value == 0)
            {
                component.Enable(false);
                sliderComplete = true;
            }
            // slider02's name contains "slider", so without this return it would also run the
            // four-slider combination check below.
            return;
        }
        else if (component.gameObject.name == "cap")
        {
            for (int i = 0; i < sliders.Length; i++)
            {
                sliders[i].gameObject.SetActive(false);
            }
            level.CloseupAction("panelRemoved");
            parentCloseup.ComponentAction(component, value, action);
            slider2.Enable(true);
            button.gameObject.SetActive(true);

            return;
        }
        // Any other component with "slider" in its name triggers the check; sliders needs at least
        // four entries.
        if (component.gameObject.name.IndexOf("slider") > -1 && action == "snap")
        {
            if (sliders[0].value ==1 && sliders[1].value == 1 && sliders[2].value == 0 && sliders[3].value == 0)
            {
                cap.Enable(true);
            }
            else
            {
                // The cap is disabled again whenever the sliders leave the combination, so it can
                // only be taken off while 1, 1, 0, 0 is set.
                cap.Enable(false);
            }
        }
    }

    private void StartAction()
    {
        if (powerOn && sliderComplete)
        {
            moving = true;
            button.Enable(false);
            slider2.doUpdate = false;
            button.SetState(true);
            Sounds.instance.Play("Click", 0.8f);
            level.CloseupAction("openDoor");
        }
        else
        {
            Sounds.instance.Play("Deny", 0.8f);
        }
    }
}

/*
 * Runs the main door close-up. Tapping "puzzle" opens close-up 5 unless the door is moving.
 * OpenDoor starts the door rising in UpdateChild. Once the door is high enough, the door tap area
 * is enabled in place of the puzzle tap area, and tapping it completes the level. RemoveCap and
 * TurnPowerOn together switch the panel from closed to open to working in either order.
 */
using UnityEngine;

public class Closeup2_4 : Closeup
{
    public static Closeup2_4 instance;

    public GameObject panelClosed;
    public GameObject panelOpen;
    public GameObject panelWorking;
    public GameObject door;

    public bool moving;
    public bool powerOn;

    public float doorPosition;
    public float doorSpeed = 6f;

    public override void Init()
    {
        instance = this;
        // The door cannot be tapped until it has finished rising.
        EnableTapArea("door", false);
    }
    
    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "puzzle":

                if (!moving)
                {
                    level.OpenCloseup(5);
                }
                break;

            case "door":
                level.LevelComplete();
                break;
        }
    }

    public void OpenDoor()
    {
        moving = true;
    }

    public override void UpdateChild()
    {
        if (moving)
        {
            // Translate works in the door's own space by default, so as the door tilts at -0.9
            // degrees per second it rises along its tilted up axis at doorSpeed units per second.
            door.transform.Translate(Vector3.up * Time.deltaTime * doorSpeed);
            door.transform.Rotate(Vector3.forward * Time.deltaTime * -0.9f);

            // Stops once local y passes 5.5; at 6 units per second that takes about a second from
            // y 0.
            if (door.transform.localPosition.y > 5.5f)
            {
                moving = false;
                EnableTapArea("door", true);
                EnableTapArea("puzzle", false);
            }
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "cap")
        {
            Destroy(panelClosed);
            panelOpen.SetActive(true);
        }

    }

    public void TurnPowerOn()
    {

        powerOn = true;

        // A destroyed Unity object compares equal to null once the Destroy has taken effect, so
        // this detects that RemoveCap already ran.
        if (panelClosed == null)
        {
            Destroy(panelOpen);
            panelWorking.SetActive(true);
        }
    }

    public void RemoveCap()
    {
        // Example: if power came first, panelWorking is shown here; otherwise panelOpen is shown
        // and TurnPowerOn later swaps it for panelWorking.
        Destroy(panelClosed);

        if (powerOn)
        {
            panelWorking.SetActive(true);
        }
        else
        {
            panelOpen.SetActive(true);
        }
    }
}

/*
 * Runs the firebox close-up. Tapping "puzzle" opens close-up 5 until LightsOn is called. The fire
 * tap area shows the fire and sends "startFire" to the level. The coal tap area reveals a hole and
 * puts coal into the inventory.
 */
using UnityEngine;

public class Closeup3_4 : Closeup
{
    public static Closeup3_4 instance;

    public GameObject fire;
    public GameObject hole;

    /// <summary>
    /// Once true, the "puzzle" tap does nothing.
    /// </summary>
    public bool lightsOn;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "puzzle":
                if (!lightsOn)
                {
                    level.OpenCloseup(5);
                }
                break;

        }
    }

    internal void LightsOn()
    {
        lightsOn = true;
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "fireTapArea")
        {
            // Each tap area disables itself on first use, so fire and coal each happen only once.
            component.Enable(false);
            fire.SetActive(true);
            level.CloseupAction("startFire");
        }

        if (component.gameObject.name == "coalTapArea")
        {
            component.Enable(false);
            hole.SetActive(true);
            // Converts the hole's world position to a canvas position so the collected item starts
            // from the hole on screen.
            Inventory.instance.CollectItem("Level3Coal", Utils.WorldToCanvasPosition(hole.transform.position), false);
        }
    }
}

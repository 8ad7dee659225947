/*
 * Keeps only its singleton; taps and component actions reach handlers whose branches do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Closeup14_8 : Closeup
{
    /// <summary>
    /// Set in Init like the other closeups, so level code can reach this closeup through the static
    /// field.
    /// </summary>
    public static Closeup14_8 instance;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "dummy":
                break;
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (action == "startDrag")
        {

        }
        if (action == "release")
        {

        }
    }
}

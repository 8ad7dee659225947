/*
 * Turns taps on the garbage area into opening closeup 5; component actions are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Closeup14_4 : Closeup
{
    public static Closeup14_4 instance;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "garbageTap":
                level.OpenCloseup(5);
                break;
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
    }
}

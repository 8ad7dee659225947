/*
 * Registers itself as the shared instance. Its tap and component handlers take no action for any
 * tap id or drag event.
 */
using UnityEngine;
using UnityEngine.UI;

public class Closeup13_7 : Closeup
{

    public static Closeup13_7 instance;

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

/*
 * Registers its static instance only: the "puzzle" tap and the "panelDoor" component action have
 * empty handlers, so every tap and action is ignored.
 */
using UnityEngine;

public class Closeup3_3 : Closeup
{
    public static Closeup3_3 instance;


    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "puzzle":

                break;

        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "panelDoor")
        {

        }
    }
}

/*
 * Runs a close-up whose door tap opens close-up 5; component actions are ignored, and Open and
 * Close are overridden with empty bodies.
 */
using UnityEngine;

public class Closeup2_6 : Closeup
{
    public static Closeup2_6 instance;

    public override void Init()
    {
        instance = this;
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

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
    }

    public override void Open()
    {
    }

    public override void Close()
    {
    }
}

/*
 * Holds the single lever that Closeup2_1 uses for all three meters: Closeup2_1 sets the lever's
 * angle before opening this close-up. Lever snaps are sent back to Closeup2_1, which keeps the
 * puzzle state.
 */
using UnityEngine;

public class Closeup2_2 : Closeup
{
    public static Closeup2_2 instance;
    public Rotator lever;

    public override void Init()
    {
        instance = this;
    }

    public void SetRotation(float r)
    {
        lever.SetRotation(r);
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "lever" && action == "snap")
        {
            // Passes the same component on, so Closeup2_1's check for the name "lever" and the
            // "snap" action also matches.
            Closeup2_1.instance.ComponentAction(component, value, action);
        }
    }

    internal void DisableLever()
    {
        lever.Enable(false);
    }

    public override void Open()
    {
    }

    public override void Close()
    {
    }
}

/*
 * Holds draggable garbage that freezes once the paper clips are reached: any component action from
 * an object named "paperClips" disables the BoxCollider2D of every garbage child.
 */
using UnityEngine;

public class Closeup14_5 : Closeup
{
    public static Closeup14_5 instance;
    public GameObject garbage, paperClips;

    public override void Init()
    {
        instance = this;
    }

    int counter = 0;

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "dummy":
                break;
        }
    }

    private void DisableGarbage()
    {
        int count = garbage.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject item = garbage.transform.GetChild(i).gameObject;
            // Without its collider, a garbage item no longer gets the mouse events that Draggable
            // listens for.
            item.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "paperClips")
        {
            DisableGarbage();
        }
    }
}

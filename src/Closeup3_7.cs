/*
 * Runs the side-door close-up. Tapping the door opens close-up 8. OpenDoor fades the door, enables
 * the rope and wheel interactables and sends "sodeDoorOpen" to the level. PutVinkel shows
 * vinkelUp, and RotateVinkel swaps it for vinkelDown and sends "vinkelDone".
 */
using UnityEngine;

public class Closeup3_7 : Closeup
{
    public static Closeup3_7 instance;

    public Interactable rope;
    public Interactable wheel;

    public GameObject vinkelUp;
    public GameObject vinkelDown;

    public GameObject door;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "door":
                level.OpenCloseup(8);
                break;

        }
    }

    public void OpenDoor()
    {
        
        Utils.Fade(door, 0, 0.6f);
        // vinkelDown is hidden and the door tap area disabled, so OpenDoor leaves no way to
        // re-enter close-up 8 from here.
        vinkelDown.SetActive(false);
        EnableTapArea("door", false);
        rope.Enable(true);
        wheel.Enable(true);
        level.CloseupAction("sodeDoorOpen");
        Sounds.instance.Play("HeavyDoor", 1, true, false);
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "panelDoor")
        {
            
        }
    }

    internal void PutVinkel()
    {
        vinkelUp.SetActive(true);
    }

    internal void RotateVinkel()
    {
        vinkelUp.SetActive(false);
        vinkelDown.SetActive(true);
        level.CloseupAction("vinkelDone");
    }
}

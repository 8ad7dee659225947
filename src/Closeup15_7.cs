/*
 * Handles the briefcase and the barrier lever. Briefcase-cover taps first need the cutter selected
 * to cut the wires; after that a tap opens the case and enables the powder cup, brush and
 * magnifier. The lever is a dummy that denies taps until the level calls ActivateBarrier after the
 * machine puzzle. Releasing the lever below half then lowers the barrier through the level a
 * second later.
 */
using UnityEngine;

public class Closeup15_7 : Closeup
{
    public static Closeup15_7 instance;

    public GameObject wire1;
    public GameObject wire2;
    public GameObject bothWiresCut;

    public GameObject briefcaseCover;

    public GameObject powderCup;
    public GameObject brush;
    public GameObject magnifier;

    public GameObject barrierLever;

    private bool wiresCut;
    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {

            case "briefCaseCover":
                // Until the wires are cut every tap goes to CutWires, which does nothing unless
                // the cutter is selected.
                if (wiresCut)
                {
                    OpenBriefCase();
                }
                else
                {
                    CutWires();
                }


                break;

            case "leverDummy":
                Sounds.instance.Play("Deny", 0.6f, true, false);
                break;
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {

        if (action == "release")
        {
            // A value below 0.5 counts as pulled; releasing at 0.6 leaves the lever active so it
            // can be tried again.
            if (value < 0.5)
            {
                // Disabling the slider keeps a later release from lowering the barrier a second
                // time.
                component.gameObject.GetComponent<Slider>().isEnabled = false;

                Invoke("LowerBarrier", 1f);
            }
        }
    }

    void LowerBarrier()
    {
        level.CloseupAction("lowerBarrier");
    }

    void CutWires()
    {

        if (Inventory.instance.GetSelectedItemType() == "Room15Cutter")
        {
            wiresCut = true;
            Utils.Fade(wire1, 0f, 0.6f, 0f);
            Utils.Fade(wire2, 0f, 0.6f, 0f);
            Sounds.instance.Play("Trigger", 0.6f, true, false);
            // The cutter is used up only when the wires are actually cut.
            Inventory.instance.RemoveItemOfType("Room15Cutter");
        }
    }

    void SwitchTaps()
    {
        EnableTapArea("briefCaseCover", true);
    }

    void OpenBriefCase()
    {
        Sounds.instance.Play("ButtonMech", 0.6f, true, false);
        EnableTapArea("briefCaseCover", false);
        Utils.Fade(briefcaseCover, 0f, 0.6f, 0f);
        Utils.Fade(bothWiresCut, 0f, 0.6f, 0f);
        powderCup.GetComponent<Interactable>().isEnabled = true;
        brush.GetComponent<Interactable>().isEnabled = true;
        magnifier.GetComponent<Interactable>().isEnabled = true;

    }

    public void ActivateBarrier()
    {
        EnableTapArea("leverDummy", false);
        barrierLever.GetComponent<Slider>().isEnabled = true;
        barrierLever.GetComponent<Slider>().doUpdate = true;
    }
}

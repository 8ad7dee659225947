/*
 * Closeup holding an electric puzzle door and a telescope wheel that comes free over three taps.
 * The electric puzzle tap opens closeup 2 until WirePuzzleComplete marks it done. Each public door
 * method swaps which door-state object is shown.
 */
using UnityEngine;

public class Closeup8_1 : Closeup
{
    #region properties
    public static Closeup8_1 instance;
    public GameObject PuzzleLocked, PuzzleClosed, PuzzleOpen, PuzzleSoleved;
    public GameObject screw, holder, wheelBig;

    bool screwOff;
    bool holderOff;
    bool electricPuzzleComplete;

    #endregion

    #region initor
    public override void Init()
    {
        instance = this;
    }
    #endregion

    #region TapDetection
    // CALLED BY CLOSEUP TAP
    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "electricPuzzle":
                if (electricPuzzleComplete == false)
                {
                    level.OpenCloseup(2);
                }
                break;

            case "wheelTap":
                RemoveWheel();
                break;
        }
    }

    /// <summary>
    /// Each tap advances one step and returns: with the hacksaw selected, the tap removes the screw
    /// and uses up the hacksaw; after that, any tap removes the holder; the next tap takes the
    /// wheel.
    /// </summary>
    private void RemoveWheel()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room8hacksaw")
        {
            Utils.Fade(screw, 0f, 0.5f);
            screwOff = true;
            Sounds.instance.Play("Woosh", 0.6f, true, false);
            Inventory.instance.RemoveItemOfType("Room8hacksaw");
            return;
        }

        if (screwOff == true && holderOff == false)
        {
            Utils.Fade(holder, 0f, 0.5f);
            holderOff = true;
            Sounds.instance.Play("MechSound3", 0.6f, true, false);
            return;
        }

        if (holderOff == true)
        {
            wheelBig.SetActive(false);
            level.CloseupAction("wheelRemoved");
            EnableTapArea("wheelTap", false);
            // The wheel is collected at the holder's position in canvas coordinates, and the tap
            // area is disabled so it cannot be collected twice.
            Inventory.instance.CollectItem("Room8telescopeWheel", Utils.WorldToCanvasPosition(holder.transform.position), false);
        }
    }

    public void UnlockPuzzleDoors()
    {
        PuzzleLocked.SetActive(false);
        PuzzleClosed.SetActive(true);
    }

    public void OpenPuzzleDoors()
    {
        PuzzleClosed.SetActive(false);
        PuzzleOpen.SetActive(true);
    }

    /// <summary>
    /// Setting the flag stops the electric puzzle tap from reopening closeup 2.
    /// </summary>
    public void WirePuzzleComplete()
    { 
        PuzzleClosed.SetActive(false);
        PuzzleSoleved.SetActive(true);
        electricPuzzleComplete = true;
    }
    #endregion

    #region component interactions
    // GLOBAL FUNCTION CALLED BY ANY COMPONENT WHEN IT IS CHANGED
    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (action == "startDrag")
        {

        }
    }
    #endregion
}

/*
 * Pipe closeup solved with two items in order: the mask must be showing before the sceptre item
 * cuts the cover. Success fades the cover, reports "pipeCover" to the level, consumes both items
 * and makes the crystal interactable. Inventory select and deselect events keep the mask visible
 * only while a relevant item is held.
 */
using UnityEngine;

public class Closeup7_6 : Closeup
{
    #region properties
    public static Closeup7_6 instance;

    public GameObject pipeCover;
    public GameObject crystal;
    public GameObject mask;
    string previousSelected;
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
            case "pipe":
                HandleTap();
                break;
        }
    }

    private void HandleTap()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room7Mask")
        {
            if (mask.activeSelf == false)
            {
                Sounds.instance.Play("Click", 0.6f, true, false);
                mask.SetActive(true);
            }
        }

        else if (Inventory.instance.GetSelectedItemType() == "Room7Scipter")
        {
            if (mask.activeSelf == true)
            {
                Sounds.instance.Play("CutMetal", 0.6f, true, false);
                Utils.Fade(pipeCover, 0f, 0.6f);
                // Disabling the tap area means the cut can happen only once.
                EnableTapArea("pipe", false);
                level.CloseupAction("pipeCover");
                Inventory.instance.RemoveItemOfType("Room7Scipter");
                Inventory.instance.RemoveItemOfType("Room7Mask");
                crystal.GetComponent<Interactable>().isEnabled = true;
            }
        }
    }
    #endregion

    #region item interactions
    /// <summary>
    /// Subscribed only while enabled, so inventory events are ignored while this closeup is
    /// inactive.
    /// </summary>
    void OnEnable()
    {
        EventManager.OnInventoryEvent += HandleInventoryEvent;
    }

    void OnDisable()
    {
        EventManager.OnInventoryEvent -= HandleInventoryEvent;
    }

    void HandleInventoryEvent(EventManager.InventoryEventType type, InventoryItem item)
    {
        if (type == EventManager.InventoryEventType.Select && Inventory.instance.GetSelectedItemType() == "Room7Mask")
        {
            mask.SetActive(true);
            previousSelected = "Room7Mask";
        }

        // Any deselect hides the mask, whichever item was held.
        if (type == EventManager.InventoryEventType.Deselect)
        {
            mask.SetActive(false);
        }

        // Selecting the sceptre shows the mask only if previousSelected is set, which happens once
        // the mask has been selected at least once.
        if (type == EventManager.InventoryEventType.Select && Inventory.instance.GetSelectedItemType() == "Room7Scipter" && previousSelected != null)
        {
            mask.SetActive(true);
            previousSelected = "Room7Scipter";
        }
    }
    #endregion
}

/*
 * Closeup where tapping the UV bucket with the flashlight selected trades the flashlight for the
 * UV flashlight item.
 */
using UnityEngine;

public class Closeup8_10 : Closeup
{
    #region properties
    public static Closeup8_10 instance;
    public GameObject bucketCollectionPoint;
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
            case "uvBucket":
                PlaceFlashlight();
                break;
        }
    }

    private void PlaceFlashlight()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room8flashlight")
        {
            // The tap area is disabled first so the trade happens only once; other items leave the
            // tap and the inventory unchanged.
            EnableTapArea("uvBucket", false);
            Sounds.instance.Play("Squish", 0.6f, true, false);
            Inventory.instance.RemoveItemOfType("Room8flashlight");
            // The new item is collected at the bucket collection point, converted from world to
            // canvas coordinates.
            Inventory.instance.CollectItem("Room8flashlightUV", Utils.WorldToCanvasPosition(bucketCollectionPoint.transform.position), false);
        }
            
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

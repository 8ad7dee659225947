/*
 * Handles the door closeup. A box tap opens closeup 7. Door taps first place the full barrel and
 * then, only once the barrel is in, the fuse, with each taken from the inventory and reported to
 * the level. After OnDoorExploded swaps in the open door, a door tap completes the level.
 */
using UnityEngine;
public class Closeup13_6 : Closeup
{

    public static Closeup13_6 instance;
    public GameObject fuse;
    public GameObject barrelDoor;
    public GameObject doorOpen;
    bool barrelPlaced;
    bool doorExploded;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "boxTap":
                level.OpenCloseup(7);
                break;
            case "doorTap":
                OnDoorTap();
                break;
        }
    }

    void OnDoorTap()
    {
        //when the door is exploded, complete the level
        if (doorExploded)
        {
            level.LevelComplete();
        }
        //we put barrel
        if (Inventory.instance.GetSelectedItemType() == "Room13BarrelFull")
        {
            Sounds.instance.Play("SnapWoosh", 0.6f, true, false);
            barrelPlaced = true;
            barrelDoor.SetActive(true);
            level.CloseupAction("barrelPlaced");
            Inventory.instance.RemoveItemOfType("Room13BarrelFull");
        }
        else if (Inventory.instance.GetSelectedItemType() == "Room13Fitil" && barrelPlaced)
        {
            Sounds.instance.Play("SnapWoosh", 0.6f, true, false);
            fuse.SetActive(true);
            level.CloseupAction("fusePlaced");
            Inventory.instance.RemoveItemOfType("Room13Fitil");
        }
    }

    public void OnDoorExploded()
    {
        // The fuse and barrel are hidden and the open door is shown, so the door's next tap goes
        // to LevelComplete.
        doorExploded = true;
        fuse.SetActive(false);
        barrelDoor.SetActive(false);
        doorOpen.SetActive(true);
    }
}

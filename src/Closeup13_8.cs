/*
 * Installs a pipe. A tap on pipeTap with the pipe item selected shows the installed pipe, reports
 * pipeInstalled to the level and removes the item from the inventory.
 */
using UnityEngine;
public class Closeup13_8 : Closeup {

    public static Closeup13_8 instance;
    public GameObject pipeInstalled;
    bool pipePlaced;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "pipeTap":
                OnPipeTap();
                break;
        }
    }

    void OnPipeTap()
    {
        // With any other item, or none, selected, the tap does nothing, and a pipe can be
        // installed again while one is still in the inventory.
        if (Inventory.instance.GetSelectedItemType() == "Room13Pipe")
        {
            Sounds.instance.Play("SnapWoosh", 0.6f, true, false);
            pipePlaced = true;
            pipeInstalled.SetActive(true);
            level.CloseupAction("pipeInstalled");
            Inventory.instance.RemoveItemOfType("Room13Pipe");
        }
    }
}

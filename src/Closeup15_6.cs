/*
 * Handles the chest-and-controls closeup: taps open closeups 7 and 8. OnChestOpen is called by the
 * level once the chest code is entered; it fades the closed chest out, turns off its tap and
 * enables the laser gun's Interactable.
 */
using UnityEngine;

public class Closeup15_6 : Closeup
{
    public static Closeup15_6 instance;

    public GameObject chestClosed;
    public GameObject laserGun;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {

            case "controlsTap":
                level.OpenCloseup(7);
                break;
            case "chestTap":
                level.OpenCloseup(8);
                break;


        }
    }

    public void OnChestOpen()
    {
        Sounds.instance.Play("DoorCreak", 0.6f, true, false);
        EnableTapArea("chestTap", false);
        Utils.Fade(chestClosed, 0f, 0.6f, 0f);
        laserGun.GetComponent<Interactable>().isEnabled = true;
    }

    
}

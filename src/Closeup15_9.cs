/*
 * Runs the laser turret closeup in steps. First the turret item is installed, then the level
 * switches electricity on. After that, tapping the turret either fits the magnifier (if it is
 * selected) or pulls the lever that starts the laser. Each step is mirrored on the level through
 * CloseupAction strings. UpdateLaser sets the beam width and arc, and once both laserStarted and
 * magnifierInstalled hold it starts the door melt, once only because doorMelted is then set.
 */
using UnityEngine;

public class Closeup15_9 : Closeup
{
    public static Closeup15_9 instance;

    public GameObject laserTurret;
    public GameObject turretLever;
    public GameObject turretMagnifier;

    public TwoDLaserPack.LineBasedLaser laser;
    public LineRenderer laserLine;

    public GameObject hider;
    public GameObject electricity;

    private bool turretInstalled;

    /// <summary>
    /// Public because Level15.UpdateLaser reads it to set the main-scene beam's arc.
    /// </summary>
    public bool magnifierInstalled;

    private bool leverOn;

    /// <summary>
    /// This is the beam width: 0.4 without the magnifier and 1 once it is fitted.
    /// </summary>
    public float laserSize = 0.4f;




    private bool electricityOn;
    private bool doorMelted;

    private bool laserStarted;
    public override void Init()
    {
        instance = this;
    }

    void AddItems()
    {

        Inventory.instance.CollectItem("Room15Turret", Utils.WorldToCanvasPosition(transform.position), false);
        Inventory.instance.CollectItem("Room15Magnifier", Utils.WorldToCanvasPosition(transform.position), false);
    }

    public override void Tapped(string tapId)
    {

        switch (tapId)
        {

            case "turretTap":

                // Tap order: install the turret first, then taps are denied until power is on,
                // then the magnifier or the lever.
                if (!turretInstalled)
                {
                    InstallTurret();
                }
                else if (!electricityOn)
                {
                    Sounds.instance.Play("Deny", 0.6f, true, false);
                }
                else
                {
                    OnTurretTap();
                }
                break;
        }

    }

    private void InstallTurret()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room15Turret")
        {
            Sounds.instance.Play("MechSound1", 0.6f, true, false);
            turretInstalled = true;
            laserTurret.SetActive(true);
            level.CloseupAction("turretInstalled");
            // The electricity effect is hidden once the turret is in, and ElectricityOn skips it
            // after installation.
            electricity.SetActive(false);
            Inventory.instance.RemoveItemOfType("Room15Turret");
        }
    }


    private void OnTurretTap()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room15Magnifier")
        {

            Sounds.instance.Play("MechSound3", 0.6f, true, false);
            magnifierInstalled = true;
            turretMagnifier.SetActive(true);
            level.CloseupAction("turretMagnifierInstalled");
            Inventory.instance.RemoveItemOfType("Room15Magnifier");
            // The magnifier can go in before or after the laser starts; if the laser is already
            // running, this UpdateLaser starts the melt at once.
            laserSize = 1;
            UpdateLaser();
        }
        else
        {

            ToggleLever();
        }
    }

    private void ToggleLever()
    {

        // Once the laser has started the lever no longer responds, so it goes on and never back
        // off.
        if (doorMelted || laserStarted)
        {
            return;
        }

        Sounds.instance.Play("LeverPulled", 0.6f, true, false);
        leverOn = !leverOn;
        turretLever.SetActive(leverOn);
        level.CloseupAction("turretLeverPulled");

        if (leverOn)
        {
            StartLaser();
        }
    }

    private void StartLaser()
    {
        laserStarted = true;
        laser.gameObject.SetActive(true);
        hider.SetActive(true);
        level.CloseupAction("startLaser");
        UpdateLaser();
    }

 

    private void UpdateLaser()
    {
        if (magnifierInstalled)
        {
            Sounds.instance.Play("CharceLong", 0.6f, true, false);
        }
        else
        {
            Sounds.instance.Play("Laser", 0.6f, true, false);
        }    

        laserLine.startWidth = laserSize;
        laserLine.endWidth = laserSize;
        laser.useArc = magnifierInstalled;

        level.CloseupAction("updateLaser");

        // Either order leads to one melt: lever then magnifier melts on the magnifier's
        // UpdateLaser, and magnifier then lever melts on StartLaser's UpdateLaser.
        if (!doorMelted)
        {
            if (magnifierInstalled && laserStarted)
            {
                MeltDoor();
            }
        }
    }

    private void MeltDoor()
    {
        doorMelted = true;

        level.CloseupAction("startMeltingDoor");
    }

    public void ElectricityOn()
    {
        electricityOn = true;
        if (!turretInstalled)
        {
            electricity.SetActive(true);
        }
    }
}

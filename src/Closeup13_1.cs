/*
 * Runs the oil tank closeup: the player places a barrel and a hose from the inventory, the barrel
 * fills once petrol flows, and the full barrel is then collected. Filling happens in FillBarrel
 * and can be reached from two places. OnOilTankTap calls it when the hose goes up while petrol is
 * already flowing, and EnablePetrol calls it when petrol starts after barrel and hose are in
 * place. The flags barrelPlaced, hoseUpPlaced, hasPetrol and barrelIsFull carry this progress
 * between taps. ComponentAction handles lighting the fuse, and progress is reported to the level
 * as CloseupAction strings.
 */
using UnityEngine;
public class Closeup13_1 : Closeup
{
    public static Closeup13_1 instance;

    public GameObject fuse;
    public GameObject barrelEmpty;
    public GameObject barrelFull;
    public GameObject hoseDown;
    public GameObject hoseUp;
    public GameObject spark;
    public GameObject redLamp;
    public GameObject greenLamp;
    public UseTarget matchTapArea;

    bool barrelPlaced;
    bool hoseDownPlaced;
    bool hoseUpPlaced;
    bool valveActivated;
    bool barrelIsFull;
    bool lampActivated;
    bool hasPetrol;

    public override void Init()
    {
        instance = this;
    }

    public void ActivateLamp()
    {
        lampActivated = true;
    }

    /// <summary>
    /// Tap ids other than the two handled here are ignored.
    /// </summary>
    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "hydrantTap":
                level.OpenCloseup(2);
                break;
            case "oilTankTap":
                OnOilTankTap();
                break;
        }
    }

    public void OnFusePlaced()
    {
        fuse.SetActive(true);
        // The fuse only becomes visible here, and only then is the match tap area switched on, so
        // the fuse can be lit only after it has been placed.
        matchTapArea.Enable(true, true);
    }

    public void OnValveActivated()
    {
        valveActivated = true;
    }

    public void OnOilTankTap()
    {
        //here we collect the full barrel
        if (barrelIsFull)
        {
            CollectBarrel();
            return;
        }
        //we put barrel
        if (Inventory.instance.GetSelectedItemType() == "Room13Barrel")
        {
            Sounds.instance.Play("SnapWoosh", 0.6f, true, false);
            barrelPlaced = true;
            barrelEmpty.SetActive(true);
            level.CloseupAction("barrelLeftPlaced");
            Inventory.instance.RemoveItemOfType("Room13Barrel");
        }
        //we put hose
        else if (Inventory.instance.GetSelectedItemType() == "Room13Hose")
        {
            //we put up side
            if (barrelPlaced)
            {
                hoseUpPlaced = true;
                hoseUp.SetActive(true);
                level.CloseupAction("hoseUpLeftPlaced");

                // Petrol may already be flowing when the hose is attached, so the barrel fills at
                // once. Otherwise EnablePetrol fills it later.
                if (hasPetrol)
                {
                    FillBarrel();
                }
            }
            //we put down side
            else
            {
                hoseDownPlaced = true;
                hoseDown.SetActive(true);
                level.CloseupAction("hoseDownLeftPlaced");
            }
            Sounds.instance.Play("SnapWoosh", 0.6f, true, false);
            Inventory.instance.RemoveItemOfType("Room13Hose");

        }
        else if (barrelPlaced && hoseDownPlaced && !hoseUpPlaced)
        {
            Sounds.instance.Play("SnapWoosh", 0.6f, true, false);
            hoseDown.SetActive(false);
            hoseUpPlaced = true;
            hoseUp.SetActive(true);
            Utils.FadeFrom(hoseUp, 1, 0.5f, 0);
            level.CloseupAction("hoseUpLeftPlaced");

            if (hasPetrol)
            {
                FillBarrel();
            }
        }
        else if (barrelPlaced && hoseUpPlaced)
        {

        }
    }

    /// <summary>
    /// Setting barrelIsFull makes the next tank tap take the collect path in OnOilTankTap.
    /// </summary>
    void FillBarrel()
    {

        Debug.Log("FILL BARREL");
        Sounds.instance.Play("Lava1", 0.6f, true, false);
        barrelIsFull = true;
        barrelFull.SetActive(true);
        Utils.FadeFrom(barrelFull, 0, 1, 0.5f);

        level.CloseupAction("barrelFull");
    }

    /// <summary>
    /// Every component action here is treated as the fuse being lit. The component is disabled so
    /// it cannot fire again, and both tap areas are closed for the cut scene.
    /// </summary>
    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        //fuse burning
        component.enabled = false;
        spark.SetActive(true);
        EnableTapArea("hydrantTap", false);
        EnableTapArea("oilTankTap", false);

        level.StartCutScene();
        level.CloseupAction("lighted");
        // Invoke finds the method by name string, so renaming StartFuseSound stops the sound
        // without a compile error.
        Invoke("StartFuseSound", 1);
    }

    void StartFuseSound()
    {
        Sounds.instance.Play("FuseBurning", 0.8f, true, false);
    }

    void CollectBarrel()
    {
        // Closing the tank tap area ends all further barrel and hose handling in this closeup.
        EnableTapArea("oilTankTap", false);

        Utils.Fade(hoseUp, 0, 0.5f, 0);
        hoseDown.SetActive(true);
        Utils.FadeFrom(hoseDown, 1, 0.5f, 0);
        barrelEmpty.SetActive(false);
        barrelFull.SetActive(false);

        // The canvas start point for the collect animation is read from barrelFull's transform.
        // That transform still has its position even though the object was just deactivated.
        Inventory.instance.CollectItem("Room13BarrelFull", Utils.WorldToCanvasPosition(barrelFull.transform.position), false);

        level.CloseupAction("barrelCollected");
    }

    internal void EnablePetrol()
    {
        print("flooooow");
        // The flag is kept so that a hose placed later can still trigger FillBarrel.
        hasPetrol = true;
        // The barrel fills only when both the barrel and the upper hose are in place. If either is
        // missing, the fill waits for that placement.
        if (barrelPlaced && hoseUpPlaced)
        {
            FillBarrel();
        }
    }

    internal void LightLamp()
    {
        // The green lamp is activated before fading so it is visible while the red lamp fades out.
        greenLamp.SetActive(true);
        lampActivated = true;
        Utils.Fade(redLamp, 0, 0.6f, 0);
        Utils.FadeFrom(greenLamp, 0, 0.6f, 0);
    }
}

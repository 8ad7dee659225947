/*
 * Runs the train close-up, which keeps one flag per prerequisite (rope, wheel, lights, rails,
 * fire) set by calls from elsewhere. StartFire, LightsOn and MoveRails set their flags, and
 * ComponentAction handles fitting the wheel and the rope. Init disables the rope tap area; fitting
 * the wheel enables it, so the wheel must come before the rope. Tapping the train once lights,
 * rope, rails and fire are all set moves the car, and any earlier tap opens close-up 4. When the
 * car's tween ends, the door tap area is enabled, and tapping the door completes the level.
 */
using System.Collections;
using UnityEngine;

public class Closeup3_1 : Closeup
{
    public static Closeup3_1 instance;

    public bool hasRope;
    public bool hasWheel;
    public bool hasLights;
    public bool railsDone;
    public bool hasFire;

    public bool carMoved;

    public UseTarget ropeTapArea;

    public GameObject rope;
    public GameObject rope2;
    public GameObject wheel;
    public GameObject wheelHider;

    public GameObject lights;

    public GameObject railsStraight;
    public GameObject railsRight;

    public GameObject arrowRightGreen;
    public GameObject arrowStraightGreen;

    public GameObject car;
    public GameObject door;
    public GameObject ropeRenderer;
    public GameObject sparks;

    public GameObject electricity;

    public ParticleSystem smoke;

    public Material ropeMaterial;
    public Texture ropeTexture;

    /// <summary>
    /// Stays null until CreateRope runs, which tells UpdateChild whether there is a rope to redraw.
    /// </summary>
    private LineRenderer line;

    public override void Init()
    {
        instance = this;

        ropeTapArea.Enable(false);
        EnableTapArea("door", false);
        smoke.enableEmission = false;
        electricity.SetActive(false);

    }

    public override void UpdateChild()
    {
        // Redraws the rope every frame after it exists, so it keeps following its three anchor
        // transforms.
        if (line)
        {
            UpdateRope();
        }
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "train":
                // hasWheel is not tested here, but the rope can only be fitted after the wheel,
                // because fitting the wheel is what enables the rope tap area.
                if (hasLights && hasRope && hasLights && railsDone && hasFire)
                {
                    // Repeated taps during or after the move are ignored, so the tween is started
                    // only once.
                    if (!carMoved)
                    {
                        MoveCar();
                    }
                }
                else
                {
                    level.OpenCloseup(4);
                }
                break;

            case "door":
                level.LevelComplete();
                break;
        }
    }

    public void StartFire()
    {
        hasFire = true;
        smoke.enableEmission = true;
        Sounds.instance.Play("TrainSteam", 0.5f);
    }

    private void MoveCar()
    {
        // Set before the tween starts, so taps during the five-second move do not restart it.
        carMoved = true;
        Hashtable args = new Hashtable();

        args.Add("x", -2.84);
        args.Add("y", -1.3);
        args.Add("time", 5);
        args.Add("easeType", iTween.EaseType.easeInOutCubic);
        // iTween calls MoveComplete on this object by name when the car arrives; renaming that
        // method breaks the door unlock.
        args.Add("oncomplete", "MoveComplete");
        args.Add("oncompletetarget", gameObject);

        iTween.MoveTo(car, args);

        Sounds.instance.Play("Train", 1f, false);

        Hashtable doorArgs = new Hashtable();

        // The door tween moves only y and runs alongside the car with the same duration and
        // easing.
        doorArgs.Add("y", 3.52);
        doorArgs.Add("time", 5);
        doorArgs.Add("easeType", iTween.EaseType.easeInOutCubic);

        iTween.MoveTo(door, doorArgs);

        level.HideBackButton();
    }

    public void MoveComplete()
    {
        EnableTapArea("door", true);
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "ropeTapArea")
        {
            // The tap area is disabled and hidden, so the rope and its LineRenderer are created
            // only once.
            component.Enable(false);
            component.gameObject.SetActive(false);
            hasRope = true;
            rope.SetActive(true);
            rope2.SetActive(true);
            CreateRope();
        }

        if (component.gameObject.name == "wheelTapArea")
        {
            wheel.SetActive(true);
            wheelHider.SetActive(true);
            component.Enable(false);
            component.gameObject.SetActive(false);
            ropeTapArea.Enable(true);
            hasWheel = true;
        }
    }

    private void CreateRope()
    {
        line = ropeRenderer.AddComponent<LineRenderer>();

        line.sortingOrder = 115;

        // The three points run rope2 to wheel to rope, so the line bends over the wheel.
        line.numPositions = 3;
        line.startWidth = 0.05f;
        line.endWidth = 0.05f;
        line.useWorldSpace = true;

        UpdateRope();

        line.sortingOrder = 12;
        line.sortingLayerName = "Default";
        ropeMaterial.mainTexture = ropeTexture;
        line.material = ropeMaterial;
    }

    /// <summary>
    /// Needs line to be assigned; only UpdateChild's null check and CreateRope call it.
    /// </summary>
    void UpdateRope()
    {

        line.SetPosition(0, rope2.transform.position);
        line.SetPosition(1, wheel.transform.position);
        line.SetPosition(2, rope.transform.position);
    }

    internal void LightsOn()
    {
        // hasLights becomes true only after the 0.8-second delay that PlayElectricitySound starts,
        // not here.
        electricity.SetActive(true);
        Utils.FadeFrom(lights, 0, 0.8f);
        PlayElectricitySound();
    }

    internal void PlayElectricitySound()
    {
        Sounds.instance.Play("ElectricBurst", 0.15f);
        // Invoke finds TurnOnLights by name, so that method's name must match this string.
        Invoke("TurnOnLights", 0.8f);
    }

    internal void TurnOnLights()
    {
        lights.SetActive(true);
        Sounds.instance.Play("ButtonClean", 0.6f);
        hasLights = true;
    }

    /// <summary>
    /// Swaps the right-hand arrow and rails for the straight ones with fades. The two sounds are
    /// staggered by 0.1 s and 1 s using Invoke by name.
    /// </summary>
    internal void MoveRails()
    {
        Utils.Fade(arrowRightGreen, 0, 0.6f);
        arrowStraightGreen.SetActive(true);
        Utils.FadeFrom(arrowStraightGreen, 0, 0.2f);
        Utils.Fade(railsRight, 0, 0.8f, 1);
        Utils.FadeFrom(railsStraight, 0, 0.8f, 1);
        railsStraight.SetActive(true);
        Invoke("ArrowSound", 0.1f);
        Invoke("MoveSound", 1f);

        // Set at once rather than after the fades, so the train check passes straight away.
        railsDone = true;
        sparks.SetActive(true);
    }

    internal void ArrowSound()
    {
        Sounds.instance.Play("ButtonClean");
    }

    internal void MoveSound()
    {
        Sounds.instance.Play("doorHeavy");
    }

}

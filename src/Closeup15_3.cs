/*
 * Acts as the hub closeup for the machine area: taps open closeup 4 (rings) and closeup 5
 * (machine), and the level calls back in as those puzzles finish. Finishing the rings starts the
 * first shaft bouncing and briefly locks taps. Finishing the machine starts the second shaft and
 * both smoke effects. TweenBarriers lowers the barriers one after another with a sound for each,
 * and OnDoorMelted hides the gate.
 */
using UnityEngine;
using System.Collections;

public class Closeup15_3 : Closeup
{
    public static Closeup15_3 instance;
    public GameObject schaft1;
    public GameObject schaft2;
    public GameObject gate;

    public GameObject smoke1;
    public GameObject smoke2;


    public GameObject[] barriers;
    private float[] barrierPositions;


    private bool doorMelted;
    private bool barrierDown;



    public override void Init()
    {
        instance = this;
        // Holds one target local y per barrier; TweenBarriers indexes this array by barrier, so
        // each barrier needs an entry here.
        barrierPositions = new float[3] { -2.9f, -3.21f, -3.53f };


    }
    public override void Tapped(string tapId)
    {

        switch (tapId)
        {

            case "puzzleTap":
                level.OpenCloseup(4);
                break;
            case "machineTap":
                level.OpenCloseup(5);

                break;

            case "gate":
                break;
        }
    }

    public void TweenBarriers()
    {

        barrierDown = true;


        int length = barriers.Length;
        int startDelay = 1;
        for (int i = 0; i < length; i += 1)
        {

            Hashtable ht = new Hashtable();
            ht.Add("y", barrierPositions[i]);
            ht.Add("time", 3f);
            // Staggers the barriers: with startDelay 1 they start at 1, 2 and 3 seconds and each
            // moves for 3 seconds, so the last lands at 6 seconds.
            ht.Add("delay", startDelay + i);
            ht.Add("isLocal", true);
            ht.Add("easeType", iTween.EaseType.easeInOutCubic);
            ht.Add("oncomplete", "OnTweenComplete");
            // iTween calls OnTweenComplete on this closeup rather than on the barrier, passing the
            // barrier as the parameter.
            ht.Add("oncompletetarget", gameObject);
            ht.Add("oncompleteparams", barriers[i]);


            iTween.MoveTo(barriers[i], ht);

            // Invoking with the same delay plays each sound as its barrier starts moving.
            Invoke("BarrierSound", startDelay + i);
        }

        LoopFirstSchaft();
    }

    void BarrierSound()
    {
        Sounds.instance.Play("MechSound5", 0.6f, true, false);
    }

    void OnTweenComplete(GameObject target)
    {

        // Only the last barrier's arrival is acted on.
        if (target == barriers[barriers.Length - 1])
        {

            barrierDown = true;

        }
    }

    public void OnRingsPuzzleComplete()
    {
        // All three areas go off; after 2 seconds only machineTap and gate come back, so puzzleTap
        // stays off.
        EnableTapArea("puzzleTap", false);
        EnableTapArea("machineTap", false);
        EnableTapArea("gate", false);

        LoopFirstSchaft();
        Invoke("EnableTaps", 2f);


    }

    void EnableTaps()
    {
        EnableTapArea("machineTap", true);
        EnableTapArea("gate", true);
    }

    public void OnMachinePuzzleComplete()
    {
        // The level calls this after reopening closeup 3, so the shaft and smoke start in view.
        EnableTapArea("machineTap", false); LoopSecondSchaft(); smoke1.SetActive(true);
        smoke2.SetActive(true);
    }


    void LoopFirstSchaft()
    {
        Hashtable ht = new Hashtable();
        ht.Add("y", 2.4f);
        ht.Add("time", 1f);
        ht.Add("isLocal", true);

        ht.Add("easeType", "linear");
        // With pingPong the shaft moves to local y 2.4 and back, one second each way, with no end.
        ht.Add("looptype", iTween.LoopType.pingPong);

        iTween.MoveTo(schaft1, ht);
    }

    void LoopSecondSchaft()
    {
        Hashtable ht = new Hashtable();
        ht.Add("x", 0.19f);
        ht.Add("y", -2.03f);
        ht.Add("time", 1f);
        ht.Add("isLocal", true);

        ht.Add("easeType", "linear");
        ht.Add("looptype", iTween.LoopType.pingPong);

        iTween.MoveTo(schaft2, ht);
    }

    public void OnDoorMelted()
    {
        gate.SetActive(false);
        doorMelted = true;
    }
}

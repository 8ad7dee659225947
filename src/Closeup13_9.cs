/*
 * Checks a rotating lock with three side rotators and a middle one. StartRotation and StopRotation
 * toggle canRotate, which is false while a rotation runs. ResetSideRotators resets the three
 * LockRotator components. CheckComplete succeeds when each side rotator's first three children
 * carry one color name, and then disables all four colliders and reports pumpPuzzleComplete.
 */
using UnityEngine;
public class Closeup13_9 : Closeup
{

    public static Closeup13_9 instance;
    public GameObject rotatorHolder;
    public GameObject rotator1;
    public GameObject rotator2;
    public GameObject rotator3;
    public GameObject middleRotator;
    public bool canRotate;

    public override void Init()
    {
        instance = this;
        canRotate = true;
    }

    public void StartRotation()
    {
        canRotate = false;
    }

    public void StopRotation()
    {
        canRotate = true;
    }

    public void ResetSideRotators()
    {
        rotator1.GetComponent<LockRotator>().ResetStatus();
        rotator2.GetComponent<LockRotator>().ResetStatus();
        rotator3.GetComponent<LockRotator>().ResetStatus();
    }

    public void CheckComplete()
    {
        // The child order is what gets checked, so each side rotator needs at least three
        // children. The first mismatch returns without completing the puzzle.
        for (int i = 0; i < 3; ++i)
        {
            if (rotator1.transform.GetChild(i).gameObject.name != "teal")
            {
                return;
            }
            if (rotator2.transform.GetChild(i).gameObject.name != "red")
            {
                return;
            }
            if (rotator3.transform.GetChild(i).gameObject.name != "yellow")
            {
                return;
            }
        }
        PuzzleComplete();
    }

    void PuzzleComplete()
    {
        Sounds.instance.Play("MachinePressLight", 1, true, false);
        // Turning off the colliders stops further mouse input on the rotators once the lock is
        // solved.
        rotator1.GetComponent<BoxCollider>().enabled = false;
        rotator2.GetComponent<BoxCollider>().enabled = false;
        rotator3.GetComponent<BoxCollider>().enabled = false;
        middleRotator.GetComponent<BoxCollider>().enabled = false;
        level.CloseupAction("pumpPuzzleComplete");
    }
}

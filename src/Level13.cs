/*
 * Level 13 routes closeup reports to the closeups they affect. The lights on closeup 3 depend on
 * the number of timing puzzle completions and on whether the pipes puzzle is done, and both are
 * passed on every update. The pump leads to the valve and the valve to the petrol. Lighting the
 * fuse opens closeup 6 three seconds later with the door exploded.
 */
using UnityEngine;

public class Level13 : Level
{
    public int timingPuzzleState;
    public bool pipesPuzzleComplete;

    public override void InitLevel()
    {
        levelId = 13;
    }

    public override void CloseupAction(string action)
    {
        switch (action)
        {
            case "pipesPuzzleComplete":
                pipesPuzzleComplete = true;
                Closeup13_3.instance.OnPipesPuzzleComplete();
                Closeup13_3.instance.UpdateLights(timingPuzzleState, pipesPuzzleComplete);
                break;
            case "timingPuzzleComplete":
                // Each report adds one, so a second timing completion gives state 2 rather than
                // repeating 1.
                timingPuzzleState++;
                Closeup13_3.instance.UpdateLights(timingPuzzleState, pipesPuzzleComplete);
                break;
            case "pumpPuzzleComplete":
                Closeup13_2.instance.EnableValve();
                break;
            case "valveTurned":
                Closeup13_1.instance.OnValveActivated();
                Closeup13_1.instance.EnablePetrol();
                break;
            case "fusePlaced":
                Closeup13_1.instance.OnFusePlaced();
                break;
            case "lighted":
                // Invoke finds ExplodeDoor by its name, so the method name must match this string.
                Invoke("ExplodeDoor", 3f);
                break;
        }
    }

    void ExplodeDoor()
    {
        OpenCloseup(6);
        Closeup13_6.instance.OnDoorExploded();
    }
}

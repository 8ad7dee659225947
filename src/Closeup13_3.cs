/*
 * Acts as the hub of the panel. The pipes tap opens closeup 4. Every other tap id starts with a
 * digit that picks which timing puzzle closeup 5 should show. UpdateLights sets six indicator
 * slots from the level's timing progress.
 */
using UnityEngine;
public class Closeup13_3 : Closeup
{

    public static Closeup13_3 instance;
    public GameObject pipesComplete;
    public GameObject[] redLights;
    public GameObject[] yellowLights;
    public GameObject[] greenLights;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        //if we clicked on pipes
        if (tapId == "pipesTap")
        {
            level.OpenCloseup(4);
            return;
        }
        //we open the puzzle
        int puzzleNumber = int.Parse(tapId.Substring(0, 1));
        Closeup13_5.instance.SetPuzzle(puzzleNumber);
        level.OpenCloseup(5);
    }

    public void OnPipesPuzzleComplete()
    {
        pipesComplete.SetActive(true);
        EnableTapArea("pipesTap", false);
    }

    internal void UpdateLights(int timingPuzzleState, bool pipesPuzzleComplete)
    {
        // Each light array needs at least six entries. For example, with state 2 and the pipes
        // done, slots 0–1 are green, slot 2 is yellow and slots 3–5 are red. All slots stay off
        // until the pipes puzzle is complete.
        for (int i = 0; i < 6; ++i)
        {
            redLights[i].SetActive(timingPuzzleState < i && pipesPuzzleComplete);
            yellowLights[i].SetActive(timingPuzzleState == i && pipesPuzzleComplete);
            greenLights[i].SetActive(timingPuzzleState > i && pipesPuzzleComplete);
        }
    }
}

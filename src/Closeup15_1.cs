/*
 * Shows the lights box; its tap opens closeup 2 and resets that puzzle every time. When the puzzle
 * is solved, OnLightsBoxPuzzlComplete disables the tap, swaps the start and solved visuals, fades
 * the cap, and makes the hammer and cutter interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Closeup15_1 : Closeup
{
    public static Closeup15_1 instance;
    public GameObject capLightsBox, hammer, cutter, puzzleStart, puzzleSolved;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "puzzleTap":
                level.OpenCloseup(2);
                level.CloseupAction("resetLightsPuzzle");
                break;
        }
    }

    public void OnLightsBoxPuzzlComplete()
    {
        EnableTapArea("puzzleTap", false);
        Sounds.instance.Play("MetalHatch");
        puzzleSolved.SetActive(true);
        puzzleStart.SetActive(false);
        Utils.Fade(capLightsBox, 0f, 0.6f, 0);
        hammer.GetComponent<Interactable>().isEnabled = true;
        cutter.GetComponent<Interactable>().isEnabled = true;
    }
}

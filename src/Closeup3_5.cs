/*
 * Runs a four-wire puzzle. Each tap toggles its own wire and some of its neighbours, and the
 * puzzle is solved when all four wires are inactive. The level is then told "wirePuzzleComplete"
 * and later taps are ignored.
 */
using UnityEngine;

public class Closeup3_5 : Closeup
{
    public static Closeup3_5 instance;

    public GameObject[] wires;

    public bool puzzleComplete;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        if (puzzleComplete)
        {
            return;
        }

        // Reads the digit at index 3, so tap ids must be at least four characters long with a
        // digit there, otherwise this throws; digits 1 to 4 index wires 0 to 3.
        int wireNumber = int.Parse(tapId.Substring(3,1));

        ToggleWire(wireNumber - 1);

        switch (wireNumber)
        {

            // Tap 1 toggles wire 0, and then switches wire 1 off only if it is on; it never turns
            // wire 1 on.
            case 1:
                if (wires[1].activeSelf)
                {
                    ToggleWire(1);
                }
                break;

            case 2:
                // Example: tap 2 toggles wire 1 and then wires 0 and 2, so three wires flip at
                // once.
                ToggleWire(0);
                ToggleWire(2);
                
                break;

            case 3:
                ToggleWire(1);
                break;

            case 4:
                ToggleWire(2);
                break;

        }
        Sounds.instance.Play("Click", 0.8f);
        CheckForComplete();

    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "panelDoor")
        {
        }
    }

    private void ToggleWire(int n)
    {
        wires[n].SetActive(!wires[n].activeSelf);
    }

    public void CheckForComplete()
    {
        // Uses activeInHierarchy, so a wire whose parent is inactive also counts as off.
        if (!wires[0].activeInHierarchy && !wires[1].activeInHierarchy && !wires[2].activeInHierarchy && !wires[3].activeInHierarchy)
        {
            PuzzleDone();
        }
    }

    private void PuzzleDone()
    {
        puzzleComplete = true;
        level.CloseupAction("wirePuzzleComplete");
    }

}

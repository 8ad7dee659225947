/*
 * Runs a padlock puzzle followed by an electricity puzzle. Three taps with the hammer selected
 * break the padlock in stages and use up the hammer. A tap after that fades the cover away and
 * enables the contacts. Each contacts tap reads the symbol positions and lowers the contacts; when
 * the tween ends, one match or mismatch lamp lights per column in turn. Four matches finish the
 * puzzle, and anything else resets the symbols, lamps and contacts, as does closing the closeup
 * before it is solved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Closeup15_10 : Closeup
{
    public static Closeup15_10 instance;
    public GameObject puzzleCover, padlock1, padlock2, padlock3;
    private bool padlockRemoved;
    /// <summary>
    /// Counts hammer hits: 0 and 1 swap to the next padlock image, and 2 removes the last one.
    /// </summary>
    private int padlockCounter;
    public GameObject puzzleTaps, symbols, contacts, lights;
    private bool puzzleDone;
    /// <summary>
    /// Holds the number of matching columns in the current check; it is cleared only in
    /// EnablePuzzle, once the contacts have moved back.
    /// </summary>
    private int counter = 0;
    private int[] correctCombo, currentCombo;
    /// <summary>
    /// Blocks further contacts taps from the press until the reset tween ends, so checks cannot
    /// overlap.
    /// </summary>
    private bool contactActive = true;

    public override void Init()
    {
        instance = this;
        // Target SymbolToggle positions per column, compared index by index with currentCombo;
        // both arrays hold four slots, matching four symbol children.
        correctCombo = new int[4] { 2, 2, 0, 0 };
        currentCombo = new int[4] { -1, -1, -1, -1 };
    }

    private void CollectHammer()
    {
        Inventory.instance.CollectItem("Room15Hammer", Utils.WorldToCanvasPosition(transform.position), false);
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "contactsTap":
                OnContactsTap();
                break;
            case "padlockTap":
                OnPadlockTap();
                break;
        }
    }

    private void OnPadlockTap()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room15Hammer")
        {
            Sounds.instance.Play("LeverPulled", 0.5f);
            switch (padlockCounter)
            {
                case 0:
                    Utils.Fade(padlock1, 0f, 0.6f, 0f);
                    padlock2.SetActive(true);
                    Utils.FadeFrom(padlock2, 0f, 0.2f, 0f);
                    break;
                case 1:
                    Utils.Fade(padlock2, 0f, 0.6f, 0f);
                    padlock3.SetActive(true);
                    Utils.FadeFrom(padlock3, 0f, 0.2f, 0f);
                    break;
                case 2:
                    Utils.Fade(padlock3, 0f, 0.6f, 0f);
                    padlockRemoved = true;
                    Inventory.instance.RemoveItemOfType("Room15Hammer");
                    break;
            }
            padlockCounter++;
        }
        else
        {
            // Any tap without the hammer selected opens the cover, but only once the padlock is
            // gone.
            if (padlockRemoved)
            {
                Sounds.instance.Play("MechSound3");
                StartElectricityPuzzle();
                Utils.Fade(puzzleCover, 0f, 0.6f, 0f);
                EnableTapArea("padlockTap", false);
                level.CloseupAction("electricityPuzzleCoverOpen");
            }
        }
    }

    private void StartElectricityPuzzle()
    {
        symbols.SetActive(true);
        EnableTapArea("contactsTap", true);
        EnableTapArea("padlockTap", false);
    }

    private void OnContactsTap()
    {
        if (!contactActive)
            return;
        contactActive = false;
        Sounds.instance.Play("ClickDistinct", 1f);
        UpdateCombo();
        Hashtable moveTween = new Hashtable();
        moveTween.Add("y", 1.5);
        moveTween.Add("time", 0.5f);
        moveTween.Add("easeType", iTween.EaseType.easeInOutCubic);
        moveTween.Add("oncompletetarget", gameObject);
        moveTween.Add("oncomplete", "CheckCombo");
        iTween.MoveTo(contacts, moveTween);
    }

    public void CheckCombo()
    {
        int count = symbols.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            // Runs for each symbol even after a mismatch, so every column shows a result.
            ActivateLight(currentCombo[i] == correctCombo[i], i);
        }
    }

    public void ActivateLight(bool isMatch, int index)
    {
        int value = isMatch ? 1 : 0;
        counter += value;
        GameObject column = lights.transform.GetChild(index).gameObject;
        // Child 1 of a column is the lamp shown for a match, and child 0 the lamp for a mismatch.
        GameObject light = column.transform.GetChild(value).gameObject;
        StartCoroutine(EnableLight(light, index));
    }

    IEnumerator EnableLight(GameObject light, int index)
    {
        // Columns light half a second apart: indices 0 to 3 light at 0, 0.5, 1 and 1.5 s.
        yield return new WaitForSeconds(0.5f * index);
        Sounds.instance.Play("ElectricClick", 1f);
        light.SetActive(true);
        Utils.FadeFrom(light, 0f, 0.2f, 0f);
        // Only the fourth column schedules the verdict; by then ActivateLight has already added
        // every column to counter.
        if (index == 3)
        {
            Invoke("CheckPuzzleComplete", 1f);
        }
    }

    private void CheckPuzzleComplete()
    {
        // Example: positions {2, 2, 0, 1} give three matches, so counter is 3 and the puzzle
        // resets.
        if (counter == 4)
        {
            PuzzleComplete();
        }
        else
        {
            ResetPuzzle();
        }
    }

    private void ResetPuzzle()
    {
        ResetSymbols();
        ResetLights();
        ResetContacts();
    }

    public override void Close()
    {
        if (!puzzleDone)
            ResetPuzzle();
    }

    private void PuzzleComplete()
    {
        level.CloseupAction("electricityOn");
        level.CloseupAction("contactsPuzzleComplete");
        EnableTapArea("contactsTap", false);
        puzzleDone = true;
        int count = symbols.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject symbol = symbols.transform.GetChild(i).gameObject;
            // The symbols stop taking input through their colliders, so the solved combination
            // stays in place.
            symbol.GetComponent<BoxCollider2D>().enabled = false;
        }
        Invoke("ElectricBurst", 1f);
    }

    void ElectricBurst()
    {
        Sounds.instance.Play("ElectricBurst", 0.2f);
    }

    private void ResetSymbols()
    {
        int count = symbols.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject symbol = symbols.transform.GetChild(i).gameObject;
            symbol.GetComponent<SymbolToggle>().Reset();
        }
    }

    private void ResetLights()
    {
        int colCount = lights.transform.childCount;
        for (int i = 0; i < colCount; i++)
        {
            GameObject col = lights.transform.GetChild(i).gameObject;
            int lightCount = col.transform.childCount;
            for (int j = 0; j < lightCount; j++)
            {
                GameObject light = col.transform.GetChild(j).gameObject;
                light.SetActive(false);
            }
        }
    }

    private void ResetContacts()
    {
        Sounds.instance.Play("ReleaseSlider", 1f);
        Hashtable moveTween = new Hashtable();
        // Moves the contacts from the pressed y of 1.5 back to 2.15 in 0.1 s; EnablePuzzle then
        // re-arms the taps.
        moveTween.Add("y", 2.15);
        moveTween.Add("time", 0.1f);
        moveTween.Add("easeType", iTween.EaseType.easeInOutCubic);
        moveTween.Add("oncompletetarget", gameObject);
        moveTween.Add("oncomplete", "EnablePuzzle");
        iTween.MoveTo(contacts, moveTween);
    }

    private void EnablePuzzle()
    {
        counter = 0;
        contactActive = true;
    }

    public void UpdateCombo()
    {
        int count = symbols.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject symbol = symbols.transform.GetChild(i).gameObject;
            currentCombo[i] = symbol.GetComponent<SymbolToggle>().currentPos;
        }
    }
}

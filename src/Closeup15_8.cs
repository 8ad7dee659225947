/*
 * Runs a three-digit code lock. Each tap id ends in its digit, and digits fill currentCombo and
 * the text boxes in order. After the third digit the keypad hides and the code is checked against
 * correctCombo. A wrong code clears and reshows the keypad a second later, and the right one
 * reports "largeChestUnlocked" to the level. A tap made while the brush powder is selected reveals
 * the powder overlay instead of entering a digit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Closeup15_8 : Closeup
{
    public static Closeup15_8 instance;

    private int[] currentCombo;
    private int[] correctCombo;
    public GameObject puzzleTaps;
    public GameObject powder;



    public Text[] textBoxes;
    private int counter;
    public override void Init()
    {
        instance = this;
        currentCombo = new int[3] { 0, 0, 0 };

        correctCombo = new int[3] { 6, 2, 7 };

    }

    public override void Tapped(string tapId)
    {
        // Such a tap is used up by applying the powder and enters no digit.
        if (HasPowder())
        {
            return;
        }

        // Only the last character is read, so an id like "key6" gives 6; int.Parse throws if that
        // character is not a digit.
        string id = tapId.Substring(tapId.Length - 1);
        int digit = int.Parse(id);
        UpdateCombo(digit);
    }

    bool HasPowder()
    {

        bool powderUsed = false;
        if (Inventory.instance.GetSelectedItemType() == "Room15BrushPowder")
        {
            Sounds.instance.Play("Woosh", 0.6f, true, false);
            powderUsed = true;
            powder.SetActive(true);
            Utils.FadeFrom(powder, 0f, 0.2f, 0f);
            Inventory.instance.RemoveItemOfType("Room15BrushPowder");
        }

        return powderUsed;

    }

    void UpdateCombo(int digit)
    {
        Sounds.instance.Play("uiBeep2", 0.6f, true, false);
        currentCombo[counter] = digit;

        textBoxes[counter].text = digit.ToString();
        Debug.Log(currentCombo[counter]);

        counter++;

        // Hiding the keypad in CheckComplete stops further taps, so counter never passes 3 and
        // never indexes past the arrays.
        if (counter == 3)
        {
            CheckComplete();
        }

    }

    private void CheckComplete()
    {
        puzzleTaps.SetActive(false);
        for (int i = 0, lenght = correctCombo.Length; i < lenght; i += 1)
        {
            if (currentCombo[i] != correctCombo[i])
            {
                Invoke("ResetCombo", 1f);
                return;
            }
        }

        UnlockComplete();
    }

    void ResetCombo()
    {
        Sounds.instance.Play("uiBeep", 0.6f, true, false);
        for (int i = 0, length = textBoxes.Length; i < length; i += 1)
        {
            textBoxes[i].text = "-";
        }

        counter = 0;
        // A fresh array holds zeros, and with counter at 0 entry restarts at the first box.
        currentCombo = new int[3];

        puzzleTaps.SetActive(true);
    }

    void UnlockComplete()
    {
        Sounds.instance.Play("MechSound3", 0.6f, true, false);
        Invoke("OnUnlockComplete", 1f);
    }

    void OnUnlockComplete()
    {
        level.CloseupAction("largeChestUnlocked");
    }
}

/*
 * Sliding-arrows puzzle on seven slots: elements holds the arrow in each slot, with null for the
 * empty one, and each arrow's world X follows its slot. Tapping a slot's button moves its arrow in
 * a fixed direction, either one slot into an empty neighbour or two slots by jumping over one
 * arrow. The puzzle is solved when arrow4-6 fill slots 0-2 and arrow1-3 fill slots 4-6; reset
 * restores the starting layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class Closeup7_7 : Closeup
{
    #region properties
    public static Closeup7_7 instance;

    public GameObject arrow1, arrow2, arrow3, arrow4, arrow5, arrow6;
    private GameObject targetArrow;
    private float moveAmount;

    /// <summary>
    /// Seven entries indexed 0-6, matching buttons b1-b7; an empty slot is null.
    /// </summary>
    public List<GameObject> elements = new List<GameObject>();

    float startX = -3.35f;
    float fieldWidth = 1.13f;
    #endregion

    #region initor
    public override void Init()
    {
        instance = this;
    }
    #endregion

    #region TapDetection
    // CALLED BY CLOSEUP TAP
    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "reset":
                ResetPuzzle();
                break;
            case "b1":
                GetTargetArrow(0);
                break;
            case "b2":
                GetTargetArrow(1);
                break;
            case "b3":
                GetTargetArrow(2);
                break;
            case "b4":
                GetTargetArrow(3);
                break;
            case "b5":
                GetTargetArrow(4);
                break;
            case "b6":
                GetTargetArrow(5);
                break;
            case "b7":
                GetTargetArrow(6);
                break;
        }
    }

    private void GetTargetArrow(int index)
    {
        targetArrow = elements[index];
        // Tapping the empty slot's button does nothing.
        if (targetArrow != null)
        {
            TryToMoveArrow(index);
        }
    }

    private void TryToMoveArrow(int index)
    {
        GetMoveAmount(index);
        Sounds.instance.Play("ButtonBright", 0.6f, true, false);
        // moveAmount is 0 when no move is possible, so the arrow stays put but the click sound
        // still plays.
        targetArrow.transform.position = new Vector3(targetArrow.transform.position.x + moveAmount, targetArrow.transform.position.y, targetArrow.transform.position.z);
        CheckComplete();
    }

    private void GetMoveAmount(int index)
    {
        string dir = GetMovementDirection();
        if (dir == "right")
        {
            // The one-step move is tried first: for example, if the arrow in slot 2 moves right
            // and slot 3 is empty, it moves one slot, by 1.13.
            if (index + 1 <= 6 && elements[index + 1] == null)
            {
                elements[index] = null;
                elements[index + 1] = targetArrow;
                moveAmount = fieldWidth;
                return;
            }
            if (index + 2 <= 6 && elements[index + 2] == null && index + 2 <= elements.Count)
            {
                elements[index] = null;
                elements[index + 2] = targetArrow;
                moveAmount = fieldWidth*2;
                return;
            }
        }

        if (dir == "left")
        {
            if (index - 1 >= 0 && elements[index - 1] == null && index - 1 >= 0)
            {
                elements[index] = null;
                elements[index - 1] = targetArrow;
                moveAmount = -fieldWidth;
                return;
            }
            // Jump example: a left-moving arrow in slot 4, with slot 3 taken and slot 2 empty,
            // jumps to slot 2 and moves by -2.26.
            if (index - 2 >= 0 && elements[index - 2] == null && index - 2 >= 0)
            {
                elements[index] = null;
                elements[index - 2] = targetArrow;
                moveAmount = -fieldWidth * 2;
                return;
            }
        }
        moveAmount = 0;
    }

    private string GetMovementDirection()
    {
        // The arrow's GameObject name must end in a digit, or int.Parse throws; digits 1-3 move
        // right, and 4 and up move left.
        string digit = targetArrow.name.Substring(targetArrow.name.Length - 1);
        int index = int.Parse(digit);
        if (index < 4)
        {
            return "right";
        }
        return "left";
    }
    #endregion

    #region puzzle setup and reset
    private void ResetPuzzle()
    {
        ResetElements();
        for (int i = 0; i < 7; i++)
        {
            if (elements[i] != null)
            {
                // Slot i sits at startX + i*fieldWidth; for example, slot 4 is at -3.35 + 4.52 =
                // 1.17.
                elements[i].transform.position = new Vector3(startX + i * fieldWidth, elements[i].transform.position.y, elements[i].transform.position.z);
            }
        }
    }

    private void ResetElements()
    {
        Sounds.instance.Play("Trigger", 0.6f, true, false);
        elements[0] = arrow1;
        elements[1] = arrow2;
        elements[2] = arrow3;
        elements[3] = null;
        elements[4] = arrow4;
        elements[5] = arrow5;
        elements[6] = arrow6;
    }
    #endregion

    #region PuzzleComplete
    private void CheckComplete()
    {
        // Slot 3 is not checked: with the six arrows in the other six slots, it must be empty.
        if (elements[0] == arrow4 && elements[1] == arrow5 && elements[2] == arrow6 && elements[4] == arrow1 && elements[5] == arrow2 && elements[6] == arrow3)
        {
            EnableTapArea("reset", false);
            level.CloseupAction("doorUnlocked");
            Sounds.instance.Play("Trigger", 0.6f, true, false);
        }
    }
    #endregion
}

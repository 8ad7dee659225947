/*
 * Runs a sign-row puzzle with five rows, each with a slot from 0 to 4 and a y position of slot ×
 * itemDistance. Each tap advances one row by one slot and wraps after slot 4. The puzzle is solved
 * when every slot equals targetPositions. Taps are refused until ActivateMe is called, while a
 * tween is running (busy), and after the puzzle is solved. MoveComplete clears busy and snaps a
 * wrapped row back to y 0.
 */
using System.Collections;
using UnityEngine;

public class Closeup3_6 : Closeup
{
    public static Closeup3_6 instance;

    public GameObject[] signs;

    public bool puzzleComplete;
    public bool busy;

    /// <summary>
    /// Starting slots per row; in Init, row 0 at slot 2 is placed at y 2 × 1.32 = 2.64.
    /// </summary>
    private int[] positions = new int[] { 2, 1, 4, 0, 1 };
    private int[] targetPositions = new int[] { 1, 3, 2, 4, 3 };
    public bool activated;

    public GameObject greenStraight;
    public GameObject greenCurve;
    public GameObject redRound;
    public GameObject redStraight;

    /// <summary>
    /// The row most recently tweened, which MoveComplete uses to detect a wrap.
    /// </summary>
    public int targetId = -1;

    private float itemDistance = 1.32f;


    public override void Init()
    {
        instance = this;

        // Init shows the lights for whichever state activated is in, so re-initialising after
        // ActivateMe keeps the lights on.
        if (!activated)
        {
            greenCurve.SetActive(false);
            greenStraight.SetActive(false);
            redRound.SetActive(false);
            redStraight.SetActive(false);
        }
        else
        {
            redRound.SetActive(true);
            redStraight.SetActive(true);
            greenCurve.SetActive(true);
            greenStraight.SetActive(false);
        }

        for (int i = 0; i < positions.Length; i++)
        {
            MoveRowToPosition(i, (positions[i] * itemDistance), true);
        }
    }

    public void ActivateMe()
    {
        activated = true;
        greenCurve.SetActive(true);
        greenStraight.SetActive(false);
        redRound.SetActive(true);
        redStraight.SetActive(true);
    }

    public override void Tapped(string tapId)
    {
        if (puzzleComplete || busy || !activated)
        {
            return;
        }

        // Same id parsing as the wire puzzle: the digit at index 3, from 1 to 5, picks row 0 to 4.
        int rowNumber = int.Parse(tapId.Substring(3, 1));

        MoveSigns(rowNumber - 1);
    }

    private void MoveSigns(int row)
    {
        // Incremented before the tween. Example: a row at slot 4 becomes 5 and slides to y 6.6,
        // then its slot is reset to 0 and MoveComplete snaps it to y 0.
        positions[row]++;
        Sounds.instance.Play("Click", 0.5f);

        MoveRowToPosition(row, (positions[row] * itemDistance));

        if (positions[row] == 5)
        {
            positions[row] = 0;
        }

        // Assumes the puzzle is solved and clears the flag on any mismatch. The loop runs over
        // signs.Length, so signs must not have more than five entries.
        puzzleComplete = true;

        for (int i = 0; i < signs.Length; i++)
        {
            if (positions[i] != targetPositions[i])
            {
                puzzleComplete = false;
            }
        }

        if (puzzleComplete)
        {
            FinishPuzzle();
        }
        else
        {
            RandomLights();
        }
    }

    private void RandomLights()
    {

    }

    private void FinishPuzzle()
    {
        Sounds.instance.Play("MachinePressLight", 0.5f);
        Utils.Fade(greenCurve, 0, 0.6f);
        Utils.FadeFrom(greenStraight, 0, 0.6f, 1);
        greenStraight.SetActive(true);
        level.CloseupAction("signPuzzleComplete");
        // Plays the same press sound a second time one second later, calling RepeatSound by name.
        Invoke("RepeatSound", 1f);
    }

    void RepeatSound()
    {
        Sounds.instance.Play("MachinePressLight", 0.5f);
    }

    private void MoveRowToPosition(int row, float position, bool instant = false)
    {

        if (instant)
        {
            // The two-argument Vector3 keeps x, sets y and makes z zero.
            signs[row].transform.position = new Vector3(signs[row].transform.position.x, position);
        }
        else
        {
            // busy is cleared only in MoveComplete, which iTween calls by name when the tween
            // ends.
            busy = true;
            targetId = row;
            Hashtable args = new Hashtable();

            args.Add("y", position);
            args.Add("time", 0.2f);
            args.Add("easeType", iTween.EaseType.easeInOutCirc);
            args.Add("oncomplete", "MoveComplete");
            args.Add("oncompletetarget", gameObject);

            iTween.MoveTo(signs[row], args);
        }
    }
    public void MoveComplete()
    {
        busy = false;

        // Only a row whose slot has wrapped to 0 is snapped, which hides the slide past the last
        // slot.
        if (targetId > -1 && positions[targetId] == 0)
        {
            signs[targetId].transform.position = new Vector3(signs[targetId].transform.position.x, 0);
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "panelDoor")
        {
        }
    }
}

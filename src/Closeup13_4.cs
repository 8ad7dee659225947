/*
 * Checks a pipe-rotation puzzle with two possible correct layouts. Init walks the pipes hierarchy,
 * two levels deep as segments then pipes, and counts how many RotatingPipe parts belong to combo 1
 * and to combo 2. Each UpdateCombo call recounts the correctly rotated members of each combo.
 * CheckComplete accepts the puzzle when either combo is fully correct, playing a sound and
 * reporting completion one second later.
 */
using UnityEngine;
public class Closeup13_4 : Closeup {

    public static Closeup13_4 instance;
    public GameObject pipes;

    int comboPipes1;
    int comboPipes2;
    int counter1;
    int counter2;

    public override void Init()
    {
        instance = this;
        comboPipes1 = 0;
        comboPipes2 = 0;
        counter1 = 0;
        counter2 = 0;
        // The totals are fixed at Init. Adding or removing pipes afterwards would make the
        // comparison in CheckComplete wrong.
        GetComboPipesCount();
    }

    void GetComboPipesCount()
    {
        int segmentCount = pipes.transform.childCount;
        for (int i = 0; i < segmentCount; ++i)
        {
            GameObject segment = pipes.transform.GetChild(i).gameObject;
            int pipeCount = segment.transform.childCount;
            for (int j = 0; j < pipeCount; ++j)
            {
                GameObject pipe = segment.transform.GetChild(j).gameObject;
                if (pipe.GetComponent<RotatingPipe>().isPartOfCombo1)
                {
                    comboPipes1++;
                }
                if (pipe.GetComponent<RotatingPipe>().isPartOfCombo2)
                {
                    comboPipes2++;
                }
            }
        }
    }

    /// <summary>
    /// The counters must be zero on entry. CheckComplete clears them after a failed check but
    /// leaves them as they are after a successful one.
    /// </summary>
    public void UpdateCombo()
    {
        int segmentCount = pipes.transform.childCount;
        for (int i = 0; i < segmentCount; ++i)
        {
            GameObject segment = pipes.transform.GetChild(i).gameObject;
            int pipeCount = segment.transform.childCount;
            for (int j = 0; j < pipeCount; ++j)
            {
                GameObject pipe = segment.transform.GetChild(j).gameObject;
                if (pipe.GetComponent<RotatingPipe>().isRotatedCorrectly1 && pipe.GetComponent<RotatingPipe>().isPartOfCombo1)
                {
                    counter1++;
                }
                if (pipe.GetComponent<RotatingPipe>().isRotatedCorrectly2 && pipe.GetComponent<RotatingPipe>().isPartOfCombo2)
                {
                    counter2++;
                }
            }
        }
        CheckComplete();
    }

    void CheckComplete()
    {
        // Either combo is enough. A combo with no member pipes compares 0 == 0 and counts as
        // complete on the first check.
        if (counter1 == comboPipes1 || counter2 == comboPipes2)
        {
            Sounds.instance.Play("MechSound1", 0.8f, true, false);
            // Invoke calls DelayedComplete by name one second later, so the sound plays before the
            // level is told.
            Invoke("DelayedComplete", 1);
        }
        else
        {
            counter1 = 0;
            counter2 = 0;
        }
    }

    void DelayedComplete()
    {
        level.CloseupAction("pipesPuzzleComplete");
    }
}

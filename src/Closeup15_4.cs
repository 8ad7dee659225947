/*
 * Checks the rings puzzle. Each child of rings is turned 72 degrees per click by PuzzleRing, which
 * calls CheckComplete when its turn ends. When every ring sits at zero degrees, a sound plays and
 * "ringsPuzzlecomplete" goes to the level half a second later.
 */
using UnityEngine;

public class Closeup15_4 : Closeup
{
    public static Closeup15_4 instance;
    public GameObject rings;

    public void Start()
    {

    }

    void ShuffleRings()
    {

        int length = rings.transform.childCount;

        for (int i = 0; i < length; i += 1)
        {
            float targetAngle = 72 * i;
            GameObject current = rings.transform.GetChild(i).gameObject;

           
        }

    }

    public override void Init()
    {
        instance = this;
    }

    public void CheckComplete()
    {


        int length = rings.transform.childCount;

        for (int i = 0; i < length; i += 1)
        {

            
            GameObject current = rings.transform.GetChild(i).gameObject;

            // Rounding absorbs tween error: 359.6 rounds to 360, and % 360 gives 0, so it counts
            // as aligned. Five 72-degree steps bring a ring back to 0.
            float ringAngle = Mathf.Round(current.transform.rotation.eulerAngles.z) % 360;
            if (ringAngle != 0)
            {
                return;
            }
            
        }

        PuzzleComplete();
    }

    void PuzzleComplete()
    {
        Invoke("OnPuzzleComplete", 0.5f);
        Sounds.instance.Play("MachinePressLight", 0.4f, true, false);
    }

    void OnPuzzleComplete()
    {
        level.CloseupAction("ringsPuzzlecomplete");
    }
}

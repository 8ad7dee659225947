/*
 * Flips one switch of the lights puzzle. Each click spins the switch half a turn and at once tells
 * Closeup15_2 to rotate the sprites at rendererIndexes. Clicks are ignored until the 0.15-second
 * spin ends.
 */
using UnityEngine;
using System.Collections;

public class SwitchRotator : MonoBehaviour
{

    bool canRotate = true;

    public Closeup15_2 main;
    public int[] rendererIndexes;
    public int id;

    void OnMouseDown()
    {
        if (canRotate)
        {
           
            TweenRing();
        }
    }

    public void TweenRing()
    {
        Sounds.instance.Play("ClickDistinct", 1f, true, false);
        canRotate = false;
        // The combo updates at the start of the spin, so the puzzle may complete while the switch
        // is still turning.
        main.UpdateCombo(rendererIndexes);

        // The switch turns 180 degrees per click, so two clicks bring it back to its start.
        float angle = transform.rotation.eulerAngles.z - 180;
        Hashtable ht = new Hashtable();
        ht.Add("z", angle);
        ht.Add("time", 0.15f);
        ht.Add("easeType", iTween.EaseType.easeInOutCubic);
        ht.Add("isLocal", true);
        ht.Add("oncomplete", "OnRotateEnd");
        ht.Add("oncompletetarget", gameObject);


        iTween.RotateTo(gameObject, ht);
    }

    void OnRotateEnd()
    {
        canRotate = true;
    }
}

/*
 * Turns one ring of the rings puzzle 72 degrees per click, ignoring clicks until the tween ends,
 * then asks Closeup15_4 to check every ring.
 */
using UnityEngine;
using System.Collections;

public class PuzzleRing : MonoBehaviour
{

    bool canRotate = true;

    public Closeup15_4 main;

    void OnMouseDown()
    {
        if (canRotate)
        {

            TweenRing();
        }
    }

    public void TweenRing()
    {
        canRotate = false;
        // The target is the current angle minus 72; from 0 the ring goes to -72, that is 288, and
        // five clicks bring it back to 0.
        float angle = transform.rotation.eulerAngles.z - 72;
        Sounds.instance.Play("MotorClicking", 0.4f, true, false);
        Hashtable ht = new Hashtable();
        ht.Add("z", angle);
        ht.Add("time", 0.3f);
        ht.Add("easeType", iTween.EaseType.easeInOutCubic);
        ht.Add("isLocal", true);
        ht.Add("oncomplete", "OnRotateEnd");
        ht.Add("oncompletetarget", gameObject);


        iTween.RotateTo(gameObject, ht);
    }

    void OnRotateEnd()
    {
        // Checking only after the tween ends means the ring angles are final when compared.
        canRotate = true;
        main.CheckComplete();
    }
}

/*
 * A pipe piece that turns 90 degrees clockwise per tap. It keeps two flags saying whether it sits
 * at its correct angle for each of two combinations. Taps are ignored while a turn runs. When the
 * turn ends, the flags are refreshed and Closeup13_4 rechecks the combination, and Start refreshes
 * the flags once for the placed angle.
 */
using UnityEngine;
using System.Collections;

public class RotatingPipe : MonoBehaviour
{

    public bool isPartOfCombo1;
    public bool isPartOfCombo2;
    public int correctAngle1;
    public int correctAngle2;
    public bool isRotatedCorrectly1;
    public bool isRotatedCorrectly2;

    bool canRotate = true;

    void Start()
    {
        UpdateStatus();
    }

    void OnMouseDown()
    {
        if (canRotate)
        {
            TweenPipe();
        }
    }

    void TweenPipe()
    {
        canRotate = false;
        // localEulerAngles.z reads back between 0 and 360, so a pipe at 90 goes to 0 and one at 0
        // goes to -90.
        float angle = transform.localEulerAngles.z - 90;
        Sounds.instance.Play("MotorClicking", 0.4f, true, false);
        Hashtable ht = new Hashtable();
        ht.Add("z", angle);
        ht.Add("time", 0.2f);
        ht.Add("easeType", iTween.EaseType.easeInOutCubic);
        ht.Add("isLocal", true);
        ht.Add("oncomplete", "OnRotateEnd");
        ht.Add("oncompletetarget", gameObject);
        iTween.RotateTo(gameObject, ht);
    }

    void OnRotateEnd()
    {
        canRotate = true;
        UpdateStatus();
        Closeup13_4.instance.UpdateCombo();
    }

    void UpdateStatus()
    {
        // Rounding comes before the modulo, so 359.7 becomes 360 and then 0. A tween to -90 reads
        // back as 270, which means quarter turns from 0 only ever compare 0, 90, 180 or 270
        // against the correct angles.
        int angle = (int)Mathf.Round(transform.localEulerAngles.z) % 360;
        isRotatedCorrectly1 = angle == correctAngle1;
        isRotatedCorrectly2 = angle == correctAngle2;
    }
}

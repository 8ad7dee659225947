/*
 * One ring of a lock puzzle run by Closeup13_9. Each tap, while the closeup allows rotation, turns
 * the ring clockwise by 360 divided by its child count. The closeup is told when the turn starts
 * and when it stops, and then checks the whole lock. After each turn the segments' sibling order
 * follows the rotation.
 */
using UnityEngine;
using System.Collections;

public class LockRotator : MonoBehaviour
{

    Quaternion startRotation;
    Transform[] segments;

    void Start()
    {
        // The placed rotation and child order recorded here are what ResetStatus restores, so
        // ResetStatus needs Start to have run.
        startRotation = transform.localRotation;
        segments = new Transform[transform.childCount];
        for (int i = 0; i < segments.Length; ++i)
        {
            segments[i] = transform.GetChild(i);
        }
    }

    void OnMouseDown()
    {
        if (Closeup13_9.instance.canRotate)
        {
            TweenRing();
        }
    }

    void TweenRing()
    {
        Closeup13_9.instance.StartRotation();
        // With 6 segments the step is 60 degrees. A ring at z 0 goes to -60, and one read back at
        // 300 goes to 240.
        float angle = transform.localEulerAngles.z - 360f / transform.childCount;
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

    /// <summary>
    /// After a turn, child order [a, b, c, d] becomes [d, a, b, c]. The closeup is released and the
    /// lock checked only after that, so CheckComplete sees the new order.
    /// </summary>
    void OnRotateEnd()
    {
        //the last segment has come round to the first place
        transform.GetChild(transform.childCount - 1).SetSiblingIndex(0);
        Closeup13_9.instance.StopRotation();
        Closeup13_9.instance.CheckComplete();
    }

    public void ResetStatus()
    {
        // Each segment goes back to its index from Start, which undoes any number of turns at
        // once.
        transform.localRotation = startRotation;
        for (int i = 0; i < segments.Length; ++i)
        {
            segments[i].SetSiblingIndex(i);
        }
    }
}

/*
 * Tapping the middle piece asks Closeup13_9 to reset the side rotators, but only while rotation is
 * allowed.
 */
using UnityEngine;

public class MiddleRotator : MonoBehaviour
{

    void OnMouseDown()
    {
        if (Closeup13_9.instance.canRotate)
        {
            Closeup13_9.instance.ResetSideRotators();
        }
    }
}

/*
 * Tracks a pump's direction by its inner part's world y: rising above maxY sets isReversed and
 * dropping below minY clears it. Between the limits the last direction is kept, and
 * Closeup15_5.GetNewPos reads the flag to flip a move.
 */
using UnityEngine;

public class PressurePump : MonoBehaviour
{

    public GameObject inner;

    public float maxY;
    public float minY;

    public bool isReversed;

    public Closeup15_5 main;

    void Update()
    {
        if (inner.transform.position.y > maxY)
        {
            isReversed = true;
        }

        if (inner.transform.position.y < minY)
        {
            if (isReversed)
            {
                isReversed = false;
            }
        }
    }
}

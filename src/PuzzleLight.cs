/*
 * Shows either onState or offState, never both; TurnOn(false) switches it off.
 */
using UnityEngine;

public class PuzzleLight : MonoBehaviour
{
    public GameObject onState, offState;

    public void TurnOn(bool on = true)
    {
        onState.SetActive(on);
        offState.SetActive(!on);
    }
}

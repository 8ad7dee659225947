using UnityEngine;

public class PuzzleLight : MonoBehaviour
{
    public GameObject onState, offState;

    public void TurnOn(bool flag = true)
    {
        onState.SetActive(flag);
        offState.SetActive(!flag);
    }
}

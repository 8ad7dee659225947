/*
 * Spins the inner and outer graphics in opposite directions at 100 degrees per second, independent
 * of frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialCircle : MonoBehaviour
{
    public GameObject inner;
    public GameObject outer;
    float speed = 100;
    void Update()
    {
        inner.transform.Rotate(Vector3.forward * Time.deltaTime * speed);
        outer.transform.Rotate(-Vector3.forward * Time.deltaTime * speed);
    }
}

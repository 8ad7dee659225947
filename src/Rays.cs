/*
 * Spins this object about its z axis at speed degrees per second.
 */
using UnityEngine;

public class Rays : MonoBehaviour
{
    public float speed = -180f;

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(Vector3.forward*-speed*Time.deltaTime);
    }
}

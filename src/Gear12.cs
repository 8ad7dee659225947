/*
 * Controls a gear that reports clicks on itself to its main closeup through GearClicked. Animate
 * spins the gear with a tween and plays a motor sound. isRotating keeps the sound from restarting
 * while a spin is still running. Move orbits the gear around a center point by one sixth of a
 * turn.
 */
using UnityEngine;

public class Gear12 : MonoBehaviour
{

    public Closeup12_5 main;
    public int id;
    private bool isRotating;
    public float radius = 1.2f;
    void OnMouseDown()
    {
        main.GearClicked(this);
    }

    internal void Animate()
    {
        // The sound check runs before isRotating is set, so a new Animate call during a spin skips
        // the sound but still adds another rotation.
        PlayRotateSound();
        isRotating = true;
        iTween.RotateBy(gameObject, iTween.Hash(
          "z", 1.4f, "time", 0.4f, "easeType", iTween.EaseType.easeInOutCubic,
          "oncomplete", "OnRotateEnd", "oncompletetarget", gameObject));
    }

    internal void PlayRotateSound()
    {
        if (!isRotating) {
            Sounds.instance.Play("MotorClicking", 0.5f, true, false);
        }
       
    }

    internal void OnRotateEnd()
    {
        isRotating = false;
    }

    internal void Move(Vector3 center)
    {
        float dx = transform.position.x - center.x;
        float dy = transform.position.y - center.y;
        // The added 1.0471976 radians is 60 degrees counter-clockwise. For example, a gear at
        // (1.2, 0) around the origin heads to about (0.6, 1.039).
        float theta = (float) System.Math.Atan2(dy, dx) + 1.0471976f;
        float x = center.x + Mathf.Cos(theta) * radius;
        // The target always lies at radius from the center, whatever the gear's current distance.
        float y = center.y + Mathf.Sin(theta) * radius;

        iTween.MoveTo(gameObject, iTween.Hash(
          "x", x, "y", y, "time", 0.4f, "easeType", iTween.EaseType.easeInOutCubic));
    }
}

/*
 * Drives the water-powered machinery once StartMoving is called. Each frame it advances a crank
 * angle, moves piston2 and piston1 up and down with it and, once the piston is fitted, turns
 * wheel1 and angles piston1 toward the crank point. Once the belt is fitted, wheel2 follows wheel1
 * and piston3 rides on wheel2's rim. The level gets "powerOn" from whichever of StartMoving,
 * fitting the belt or fitting the piston completes the set of all three.
 */
using System;
using UnityEngine;

public class Closeup2_3 : Closeup
{
    public static Closeup2_3 instance;

    public bool moving;
    public bool hasBelt;
    public bool hasPiston;

    private float rotation;
    private float rotation2;

    public GameObject wheel1;
    public GameObject wheel2;
    public GameObject belt;
    public GameObject beltTapArea;
    public GameObject pistonTapArea;
    public GameObject piston1;
    public GameObject piston2;
    public GameObject piston3;

    private float beltOffset;
    float angle;

    float speed = 100f;
    float wheel1Radius = 1.1f;
    float wheel2Radius = 1.44f;

    float angleSpeed = 2.0f;
    float pistonRadius = 1.1f;

    public override void Init()
    {
        instance = this;
    }

    internal void StartMoving()
    {
        moving = true;

        if (hasBelt && hasPiston)
        {
            level.CloseupAction("powerOn");
        }
    }

    public override void UpdateChild()
    {
        if (moving)
        {

            // angle is in radians and advances 2 rad/s; subtracting a full turn after it passes 2π
            // keeps it small.
            angle += angleSpeed * Time.deltaTime;
            if (angle > 6.28318530718f)
            {
                angle = angle - 6.28318530718f;
            }

            // piston2 y = -3.94 - sin(angle) × 1.1, so it moves between -5.04 and -2.84 at a fixed
            // x of 1.85.
            piston2.transform.localPosition = new Vector3(1.85f, -3.94f - Mathf.Sin(angle) * pistonRadius);
            // piston1 is kept 0.82 above piston2.
            piston1.transform.localPosition = new Vector3(piston2.transform.localPosition.x, piston2.transform.localPosition.y + 0.82f, 0);

            // Without the piston only the two pistons bob; the wheels and piston3 stay still.
            if (!hasPiston)
            {
                return;
            }

            // Example: angle 0 gives wheel1 a rotation of 90 degrees.
            rotation = angle * Mathf.Rad2Deg + 90;
            Quaternion q = Quaternion.AngleAxis(rotation, Vector3.forward);
            wheel1.transform.rotation = q;

            // The crank point sits a further 90 degrees around; at angle 0 that is 180 degrees,
            // i.e. 1.1 to the left of wheel1's centre.
            rotation = (rotation + 90) * Mathf.Deg2Rad;

            Vector3 endPos = new Vector3(wheel1.transform.localPosition.x + Mathf.Cos(rotation) * wheel1Radius, wheel1.transform.localPosition.y + Mathf.Sin(rotation) * wheel1Radius);

            float dx = piston1.transform.localPosition.x - endPos.x;
            float dy = piston1.transform.localPosition.y - endPos.y;
            // d is the direction from the crank point to piston1. Rotating by d + 90 points
            // piston1's local up axis back at the crank point.
            float d = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;

            piston1.transform.rotation = Quaternion.AngleAxis(d + 90, Vector3.forward);


            if (hasBelt)
            {
                // Subtracting beltOffset, wheel1's angle when the belt was fitted, starts wheel2
                // at 0 degrees and then turns it with wheel1. Example: a belt fitted at 120
                // degrees leaves wheel2 at 0 until wheel1 moves on.
                wheel2.transform.rotation = Quaternion.AngleAxis(wheel1.transform.rotation.eulerAngles.z - beltOffset, Vector3.forward);

                float rot2 = wheel2.transform.rotation.eulerAngles.z * Mathf.Deg2Rad;

                // piston3 is placed on wheel2's rim at radius 1.44 and wheel2's current angle,
                // using System.Math doubles cast back to float.
                float wx = (float)(wheel2.transform.localPosition.x + Math.Cos(rot2) * wheel2Radius);
                float wy = (float)(wheel2.transform.localPosition.y + Math.Sin(rot2) * wheel2Radius);

                piston3.transform.localPosition = new Vector3(wx, wy);

            }
        }
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "door":
                level.OpenCloseup(5);
                break;

        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "beltTapArea")
        {
            belt.SetActive(true);
            beltTapArea.SetActive(false);

            hasBelt = true;
            // Captures the offset once, at fitting time, so wheel2 keeps its pose instead of
            // jumping to wheel1's angle.
            beltOffset = wheel1.transform.rotation.eulerAngles.z;

            if (moving && hasPiston)
            {
                level.CloseupAction("powerOn");
            }
        }

        if (component.gameObject.name == "pistonTapArea")
        {
            piston1.SetActive(true);
            pistonTapArea.SetActive(false);

            hasPiston = true;

            if (moving && hasBelt)
            {
                level.CloseupAction("powerOn");
            }
        }
    }
}

/*
 * Rotates a gauge needle between startAngle and endAngle, easing the shown value toward the
 * clamped target each frame, with optional jitter.
 */
using UnityEngine;

public class PressureArrow : MonoBehaviour
{

    public float startAngle;
    public float endAngle;
    public float angleDistance;
    public float maxValue = 40f;
    public float value;
    public float renderValue;
    public float percent;
    public float easing = 10f;
    public bool shake;
	
    void Start()
	{
		angleDistance = endAngle - startAngle;
	}

    public void SetValue(float newValue)
	{
        value = newValue;
        value = Mathf.Clamp(value, 0f, maxValue);
	}
    
    void Update()
	{
        // Each frame closes 1/easing of the gap, e.g. with easing 10 going from 0 toward 40 the
        // value is 4 after one frame.
        renderValue += (value - renderValue)/easing;
        percent = renderValue/maxValue;
        float angle = startAngle + (angleDistance * percent);
        if(shake)
			angle += -2 + Random.Range(0, 4);
		Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
		
		transform.rotation = rot;
	}
}

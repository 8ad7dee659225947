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

    public void SetValue(float n)
	{
        value = n;
        value = Mathf.Clamp(value, 0f, maxValue);
	}
    
    void Update()
	{
        renderValue += (value - renderValue)/easing;
        percent = renderValue/maxValue;
        float a = startAngle + (angleDistance * percent);
        if(shake)
			a += -2 + Random.Range(0, 4);
		Quaternion rot = Quaternion.AngleAxis(a, Vector3.forward);
		
		transform.rotation = rot;
	}
}

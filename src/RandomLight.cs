/*
 * Periodically tweens this object's z toward maxIntensity and back toward minIntensity, setting
 * the light to full intensity each cycle.
 */
using UnityEngine;

public class RandomLight : MonoBehaviour
{
	public Light theLight;
	public float startRange = 1f;
	public float minIntensity = 0.2f;
	public float maxIntensity = 1f;

	// Use this for initialization
	void Start ()
	{
		// A random delay up to startRange, then a repeat interval of 3, 4 or 5 seconds; integer
		// Random.Range excludes 6.
		InvokeRepeating("FadeIn", Random.Range(0f, startRange), Random.Range(3, 6));
	}

	public void FadeIn()
	{
		print("fadeIn");
		iTween.MoveTo(gameObject,iTween.Hash("z", maxIntensity, "time", .6f, "easeType",iTween.EaseType.easeInBack, "oncomplete", "FadeOut"));

		theLight.intensity = 1f;
	}

	public void FadeOut()
	{
				
		iTween.MoveTo(gameObject,iTween.Hash("z", minIntensity, "time", .6f,"easeType",iTween.EaseType.easeOutBack));
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

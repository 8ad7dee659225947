/*
 * Clickable letter wheel for Closeup10_8: each click advances position through 1 to 9, reports it
 * to main, and tweens band to the matching local height.
 */
using UnityEngine;
using System.Collections;

public class LetterToggle : MonoBehaviour
{

	public int id;
	public GameObject band;
	public Closeup10_8 main;
	public int position = 1;
	bool isActive = true;
	float startY;
	float rowHeight = 0.58f;



	void OnMouseDown ()
	{
		if (!isActive)
			return;



		Sounds.instance.Play ("Click", 0.6f);

		// Position wraps from 9 back to 1, so 0 is never reported.
		position++;
		if (position == 10)
			position = 1;

		main.LetterChanged (this, startY);

		// Band height is startY plus position rows; position 3, for example, gives startY + 1.74.
		float newY = startY + position * rowHeight;

	
		Hashtable settings = new Hashtable ();
		settings.Add ("y", newY);
		settings.Add ("time", 0.1);

		settings.Add ("easeType", iTween.EaseType.easeInOutCubic);
		settings.Add ("isLocal", true);
		settings.Add ("oncomplete", "TweenComplete");
		settings.Add ("oncompletetarget", gameObject);
		iTween.MoveTo (band, settings);




	}

	void Start ()
	{
		startY = band.transform.localPosition.y;
	}
}

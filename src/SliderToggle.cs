/*
 * Tap toggle that slides a band between rows 0.93 local units apart, notifying Closeup11_4 before
 * each move.
 */
using UnityEngine;
using System.Collections;

public class SliderToggle : MonoBehaviour {
	public int id;
	public int position;
	public GameObject band;
	public Closeup11_4 main;
	private bool isReversed;
	private float startX;
	private float rowWidth = 0.93f;

	void OnMouseDown(){
		Sounds.instance.Play("Click", 0.6f, true);
		// From 0 the band steps to 1, and from 1 it steps back to 0, so a slider starting at 0 or
		// 1 alternates between those two rows.
		if (position == 1) isReversed = true;
		if (isReversed && position == 0) isReversed = false;
		if (!isReversed){
			position ++;
		} else {
			position --;
		}
		print(position);

		main.LetterChanged(this, startX);
		float x = startX + (position * rowWidth);
		Hashtable properties = new Hashtable();
		properties.Add("x", x);
		properties.Add("time", 0.5);
		properties.Add("easeType", iTween.EaseType.easeInOutCubic);
		properties.Add("isLocal", true);
		properties.Add("oncomplete", "TweenComplete");
		properties.Add("oncompletetarget", gameObject);
		
		iTween.MoveTo(band, properties);
	}
	void Start () {
		startX = band.transform.localPosition.x;
	}
}

/*
 * Tapping the door opens closeup 4 until StartDelayedOpen runs, and closeup 5 after that. The flag
 * flips at once, before the 0.5 s delay and the 2.5 s slide, so the door leads to the new closeup
 * even while it is still moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Closeup7_3 : Closeup {

	public static Closeup7_3 instance;

	public GameObject door;

	public GameObject puzzleClosed;
	public GameObject puzzleOpen;

	bool doorOpen;

	public override void Init(){
		instance = this;
	}

	public override void Tapped(string tapId){
		switch(tapId){
		case "door":
			if (!doorOpen) {
				level.OpenCloseup(4);
			}
			else {
				level.OpenCloseup(5);
			}
			break;
		}
	}

	public void StartDelayedOpen() {
		doorOpen = true;
		StartCoroutine (OpenDoor ());
	}

	IEnumerator OpenDoor() {
		yield return new WaitForSeconds (0.5f);
		Sounds.instance.Play("ElectricDoor", 0.6f);
		iTween.MoveTo (door, iTween.Hash ("x", -4.5, "time", 2.5f, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "tweenComplete", "oncompletetarget", gameObject));
	}

	public void OpenCover() {
		puzzleOpen.SetActive (true);
	}

}

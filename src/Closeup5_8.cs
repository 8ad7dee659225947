/*
 * Exit door closeup. Tapping the door opens closeup 9 until the door has finished sliding open,
 * and from then on completes the level.
 */
using UnityEngine;
using System.Collections;

public class Closeup5_8 : Closeup {

	public static Closeup5_8 instance;

	public GameObject exitDoor;
	public GameObject circlePiece;

	bool doorOpen = false;

	public override void Init() {
		instance = this;
	}

	public override void Tapped(string tapId) {
		switch (tapId) {
		case "door":
			if (doorOpen) {
				level.LevelComplete ();
			} else {
				level.OpenCloseup (9);
			}
			break;
		}
	}

	public void HideCirclePiece() {
		circlePiece.SetActive (false);
	}

	public void DelayedOpen() {
		StartCoroutine (OpenDoor ());
	}

	IEnumerator OpenDoor() {
		yield return new WaitForSeconds (0.5f);
		Sounds.instance.Play ("doorHeavy", 0.6f);
		// iTween calls DoorOpened by name on this object when the move ends. Until then doorOpen
		// stays false, so for the whole 2.5 seconds a tap still opens closeup 9.
		iTween.MoveTo (exitDoor, iTween.Hash ("x", -4.5f, "time", 2f, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "DoorOpened", "oncompletetarget", gameObject));
	}

	void DoorOpened() {
		doorOpen = true;
	}
}

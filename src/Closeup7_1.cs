/*
 * Runs the throne closeup as a chain of tweens gated by flags. The glass opening enables the
 * scipter and the throne tap area. Placing a Room7Crystal lowers the throne and then the bridge,
 * after which a throne tap opens closeup 7. The door animation marks the puzzle complete at once,
 * but sets doorsOpen only when the right door's tween ends, so the next throne tap finishes the
 * level.
 */
using System.Collections;
using UnityEngine;

public class Closeup7_1 : Closeup {

	public static Closeup7_1 instance;
	
	public GameObject glass;
	public GameObject scipter;
	public GameObject crystal;
	public GameObject throne;
	public GameObject doorLeft;
	public GameObject doorRight;
	public GameObject bridge;

	bool bridgeActive = false;
	bool doorsOpen;
	bool puzzleComplete;

	public override void Init(){
		instance = this;
	}

	public override void Tapped(string tapId) {
		switch(tapId) {
		// Checks run from the latest stage back: open doors finish the level, a solved puzzle with
		// the doors still moving ignores the tap, an active bridge opens the puzzle, and otherwise
		// a crystal placement is tried.
		case "throne":
			if (doorsOpen) {
				LevelComplete ();
			} else if (puzzleComplete) {
				return;
			} else if (bridgeActive) {
				ShowPuzzle ();
			} else {
				PlaceCrystal ();
			}
			break;
		}
	}

	public void DelayedGlassAnimation() {
		StartCoroutine (OpenGlass ());
	}

	IEnumerator OpenGlass() {
		yield return new WaitForSeconds (.5f);
		Sounds.instance.Play("MachineLoop", 0.6f);
		iTween.MoveTo (glass, iTween.Hash ("y", -4.03, "time", 3f, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "GlassOpenComplete", "oncompletetarget", gameObject));
	}

	void GlassOpenComplete() {
		scipter.GetComponent<Interactable>().isEnabled = true;
		EnableTapArea ("throne", true);
	}

	/// <summary>
	/// Does nothing unless the inventory's selected item is of type Room7Crystal, which is then
	/// removed.
	/// </summary>
	void PlaceCrystal() {
		if (Inventory.instance.GetSelectedItemType () == "Room7Crystal") {
			Sounds.instance.Play ("Click", 0.6f);
			Inventory.instance.RemoveItemOfType ("Room7Crystal");
			crystal.SetActive (true);
			StartCoroutine (AnimateThrone ());
			level.CloseupAction ("throneDown");
		}

	}

	IEnumerator AnimateThrone() {
		yield return new WaitForSeconds (.5f);
		Sounds.instance.Play("MachineLoop", 0.6f);
		iTween.MoveTo (throne, iTween.Hash ("y", -4.35, "time", 3.5f, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "AnimateThroneComplete", "oncompletetarget", gameObject));
	}

	void AnimateThroneComplete() {
		StartCoroutine (AnimateBridge ());
	}

	IEnumerator AnimateBridge() {
		yield return new WaitForSeconds (0f);
		Sounds.instance.Play("MachineLoop", 0.6f);
		iTween.MoveTo (bridge, iTween.Hash ("y", -1.7, "x", -.385, "time", 2f, "oncomplete", "AnimateBridgeComplete", "oncompletetarget", gameObject));
	}

	void AnimateBridgeComplete() {
		bridgeActive = true;
	}

	void ShowPuzzle() {
		level.OpenCloseup (7);
	}

	public void DelayedDoorAnimation() {
		StartCoroutine (AnimateDoors ());
	}

	IEnumerator AnimateDoors() {
		// Set before the wait, so throne taps during the 0.5 s delay and the 3 s slide are
		// ignored.
		puzzleComplete = true;
		yield return new WaitForSeconds (.5f);
		Sounds.instance.Play("MachineLoop", 0.6f);
		iTween.MoveTo (doorLeft, iTween.Hash ("x", -3, "time", 3f, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveTo (doorRight, iTween.Hash ("x", 1.1, "time", 3f, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "DoorsOpen", "oncompletetarget", gameObject));
	}

	void DoorsOpen() {
		doorsOpen = true;
	}

	void LevelComplete() {
		level.LevelComplete ();
	}

}

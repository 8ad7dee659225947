/*
 * Routes string actions from level 6 closeups to handlers that switch this scene's objects on and
 * off and call into other closeups' singleton instances, often opening a closeup by number.
 * Opening an elevator first sets the door-puzzle sprites on Closeup6_4. After 0.5 s it opens
 * closeup 4, starts that closeup's door animation and mirrors the state on this level's own
 * objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level6 : Level {

	public GameObject cardInserted;
	public GameObject doorPuzzleClosed;
	public GameObject doorPuzzleRight;
	public GameObject doorPuzzleLeft;
	public GameObject doorPuzzleCentral;
	public GameObject paperUp;
	public GameObject paperDown;
	public GameObject knife;
	public GameObject pencil;
	public GameObject door02;
	public GameObject door01;
	public GameObject gauge02;
	public GameObject gauge01;

	public GameObject elevator01;

	public override void InitLevel(){
		levelId = 6;
	}

	public override void CloseupAction(string action){
		// Unknown action strings fall through and do nothing.
		switch (action) {
		case "elevator1":
			ShowElevator(1);
			break;
		case "elevator2":
			ShowElevator(2);
			break;
		case "showGauge":
			ShowGauge ();
			break;
		case "cardPuzzleComplete":
			CardPuzzleComplete ();
			break;
		case "cardPlaced":
			ShowCard ();
			break;
		case "paperUp":
			RemovePaperUp ();
			break;
		case "paperDown":
			RemovePaperDown ();
			break;
		case "elevatorOn":
			ElevatorPuzzleComplete ();
			break;
		case "openLeft":
			OpenLeft ();
			break;
		case "openRight":
			OpenRight ();
			break;
		}
	}

	IEnumerator OpenElevator(int index){
		yield return new WaitForSeconds (0.5f);
		OpenCloseup (4);
		Closeup6_4.instance.OpenElevatorDoor (index);
		// open the doors
		if (index == 1) {
			doorPuzzleRight.SetActive (false);
			doorPuzzleLeft.SetActive (true);
			door01.SetActive (false);
		} else {
			doorPuzzleRight.SetActive (true);
			doorPuzzleLeft.SetActive (false);
			door02.SetActive (false);
		}
	}

	void OpenLeft(){
		Closeup6_4.instance.doorPuzzleRight.SetActive (false);
		Closeup6_4.instance.doorPuzzleLeft.SetActive (true);
		StartCoroutine (OpenElevator (1));
	}

	void OpenRight(){
		Closeup6_4.instance.doorPuzzleRight.SetActive (true);
		Closeup6_4.instance.doorPuzzleLeft.SetActive (false);
		StartCoroutine (OpenElevator (2));

	}

	/// <summary>
	/// Opens closeup 4 with the back button hidden and sets Closeup6_4's levelComplete flag.
	/// </summary>
	void ElevatorPuzzleComplete(){
		OpenCloseup (4);
		HideBackButton ();
		Closeup6_4.instance.levelComplete = true;
	}

	void RemovePaperUp(){
		paperUp.SetActive (false);
	}

	void RemovePaperDown(){
		paperDown.SetActive (false);
	}

	/// <summary>
	/// The elevator index is passed to Closeup6_5 before closeup 5 is opened.
	/// </summary>
	void ShowElevator(int index){
		Closeup6_5.instance.ShowElevator (index);
		OpenCloseup (5);
	}

	void ShowGauge(){
		gauge01.SetActive (true);
		Closeup6_4.instance.ShowGauge ();
	}

	void CardPuzzleComplete(){
		Closeup6_1.instance.Puzzle1Complete ();
		OpenCloseup (1);
	}

	void ShowCard(){
		cardInserted.SetActive (true);
		doorPuzzleClosed.SetActive (false);
	}
}

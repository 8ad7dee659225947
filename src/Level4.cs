/*
 * Receives action strings from the level 4 closeups and shows or hides scene objects to match. For
 * finished puzzles and the melted lock, it waits a second and then opens the related closeup.
 * After a puzzle it also calls that closeup's OpenMe.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level4 : Level {

	public GameObject doorOpenRight;
	public GameObject doorOpenLeft;
	public GameObject barOpen;
	public GameObject barClosed;
	public GameObject cap;
	public GameObject doorMain;

	public override void InitLevel () {
		levelId = 4;


		
	}


	

	public override void CloseupAction(string action) {
		
		switch (action)
		{
			

			
			case "colorPuzzleComplete":
				StartCoroutine(OpenPuzzleDoor());
				break;

			case "numbersPuzzleComplete":
				StartCoroutine(OpenNumbersPuzzleDoor());
				break;


			case "openLeftDoor":
				doorOpenLeft.SetActive(true);
				break;

			case "openRightDoor":
				doorOpenRight.SetActive(true);
				break;

			case "barSlide":
				barOpen.SetActive(true);
				barClosed.SetActive(false);
				break;

			case "breakDoor":
				// Closeup4_3 moves to doorState 1 at once, and its closeup is shown a second
				// later.
				Closeup4_3.instance.BreakDoor();
				StartCoroutine(OpenDoorCloseup());
				break;

			case "mainDoorOpen":
				OnMainDoorOpen();
				break;
			

				

		}


	}

	private void OnMainDoorOpen() {
		doorMain.SetActive(false);
	}

	private IEnumerator OpenDoorCloseup() {
		
		yield return new WaitForSeconds(1f);
		OpenCloseup(3);

	}

	private IEnumerator OpenPuzzleDoor() {
		
		// The cap in the level scene hides at once; closeup 6 opens after one second.
		cap.SetActive(false);
		yield return new WaitForSeconds(1f);
		OpenCloseup(6);
		Closeup4_6.instance.OpenMe();


	}

	private IEnumerator OpenNumbersPuzzleDoor() {

		
		yield return new WaitForSeconds(1f);
		OpenCloseup(8);
		Closeup4_8.instance.OpenMe();


	}


}

/*
 * Receives action strings from the level 3 closeups and reacts by setting level state or showing
 * objects. For some actions it waits, opens a closeup and calls that closeup's static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level3 : Level {
	
	public bool lightsOn;
	public bool railsMoved;

	public GameObject lights;
	public GameObject sideDoor;
	

	public override void InitLevel () {
		levelId = 3;


		
	}
	

	public override void CloseupAction(string action) {
		
		switch (action)
		{
			case "vinkelDone":
				StartCoroutine(OpenDoor());
				break;

			case "startFire":
				StartCoroutine(StartFire());
				break;

			case "wirePuzzleComplete":
				StartCoroutine(PutLightsOn());
				break;

			case "signPuzzleComplete":
				railsMoved = true;
				// Invoke finds MoveRails by name, so the method must keep that name.
				Invoke("MoveRails", 2f);
				break;

			case "sodeDoorOpen":
				sideDoor.SetActive(true);
				break;



		}


	}

	private IEnumerator StartFire() {
		
		yield return new WaitForSeconds(1f);
		// The closeup is opened before its instance is told to act.
		OpenCloseup(1);
		Closeup3_1.instance.StartFire();

	}

	private IEnumerator PutLightsOn() {

		lightsOn = true;
		lights.SetActive(true);
		yield return new WaitForSeconds(1f);
		OpenCloseup(1);
		Closeup3_1.instance.LightsOn();
		Closeup3_4.instance.LightsOn();
		
	}
	public void MoveRails() {
		OpenCloseup(1);

		Closeup3_1.instance.MoveRails();
	}

	private IEnumerator OpenDoor() {

		yield return new WaitForSeconds(1f);
		OpenCloseup(7);
		Closeup3_7.instance.OpenDoor();
	}

}

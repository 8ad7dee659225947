/*
 * Handles the exit door closeup. Until the door is unlocked, the exit tap opens closeup 2; after
 * that it completes the level. UnlockPuzzle swaps the locked puzzle sprite for the unlocked one,
 * and MainDoorUnocked fades the door.
 */
using UnityEngine;

public class Closeup12_1 : Closeup {


	public static Closeup12_1 instance;
	public GameObject doorClosed;
	public GameObject puzzleLocked;
	public GameObject puzzleUnlocked;
	bool doorUnlocked;



	public override void Init(){

		instance = this;


	}



	public override void Tapped(string tapId){


		switch (tapId){

		case "exitTap":

			if(!doorUnlocked){

				level.OpenCloseup(2);

			}else{

				level.LevelComplete();

			}

			break;

		case "mainCamTap":

			level.OpenMainCamera();

			break;

		}

		


	}


	public void MainDoorUnocked(){

		Sounds.instance.Play ("doorHeavy");
		Utils.Fade (doorClosed, 0, 0.5f);

		// doorUnlocked is set only when the 0.5 second fade ends, so an exit tap during the fade
		// still opens closeup 2.
		Invoke ("UnlockDoor", 0.5f);

		puzzleLocked.SetActive (false);
		puzzleUnlocked.SetActive (false);

	}


	public void UnlockDoor(){

		doorUnlocked = true;
	}


	public void UnlockPuzzle(){

		puzzleLocked.SetActive (false);
		puzzleUnlocked.SetActive (true);
		

	}


}

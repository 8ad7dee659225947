/*
 * Room 10 hub that turns action strings from its closeups into changes on the room and on other
 * closeups, reached through their static instance fields. Door and container unlocks wait one
 * second, through Invoke or a coroutine, before the matching object is hidden and closeup 2 or 5
 * is opened. Any action not listed is read as a lens cap index for Closeup10_9.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level10 : Level
{


	public GameObject leftSeat, middleSeat, rightSeat;
	public GameObject carpet;
	public GameObject containerClosed;
	public GameObject doorMain;
	public GameObject doorRight;
	public GameObject curtain1, curtain2;
	public SpriteAnim movie;


	#region implemented abstract members of Level

	public override void InitLevel ()
	{
		levelId = 10;

	}

	public override void CloseupAction (string action)
	{
		switch (action) {
		case "seatLeft":
			leftSeat.SetActive (true);
			break;
		case "seatMiddle":
			middleSeat.SetActive (true);
			break;
		case "seatRight":
			rightSeat.SetActive (true);
			break;
		case "stitchesCut":
			Closeup10_5.instance.ShowNote ();
			break;
		case "collectNote":
			Closeup10_5.instance.HideNote ();
			break;
		case "removeCarpet":
			carpet.SetActive (false);
			break;
		case "unlockPuzzleComplete":
			StartCoroutine (OnUnlockComplete ());
			break;
		// "doorUnlocked" comes from Closeup10_6 and "rightDoorUnlocked" from Closeup10_8; each
		// handler runs by name one second later.
		case "doorUnlocked":
			Invoke ("OnDoorUnlock", 1f);
			break;
		case "partsPlaced":
			OnPartsPlaced ();
			break;
		case "cameraUnlocked":
			OnCameraUnlock ();
			break;
		case "rightDoorUnlocked":
			Invoke ("OnRightDoorUnlock", 1f);
			break;
		// Listed so this action is not parsed as a number by the default case.
		case "cameraOnOffToggle":
			break;

		case "startMovie":
			StartMovie ();
			// Starting or stopping the movie also shows or hides the on button in Closeup10_9.
			OnCameraToggle (true);
			break;

		case "stopMovie":
			StopMovie ();
			OnCameraToggle (false);
			break;
		case "removeRolls":
			Closeup10_9.instance.ToggleRolls (true);
			break;
		// Removing and placing film keep the movie renderer, the film in Closeup10_9 and the movie
		// in Closeup10_1 in step.
		case "removeFilm":
			movie.GetComponent<MeshRenderer> ().enabled = false;
			Closeup10_9.instance.ToggleFilm (false);
			Closeup10_1.instance.ToggleMovieVisibility (false);
			break;
		case "placeFilm":
			Debug.Log ("PLACE FILM");
			movie.GetComponent<MeshRenderer> ().enabled = true;
			Closeup10_9.instance.ToggleFilm (true);
			Closeup10_11.instance.ChangeMovie ();
			Closeup10_1.instance.ToggleMovieVisibility (true);
			Closeup10_1.instance.ChangeMovie ();
			movie.SetAnimation (1);
			break;
		case "placeRolls":
			Closeup10_9.instance.ToggleRolls (false);
			break;
		case "startRollSpin":
			Closeup10_9.instance.StartRollSpin ();
			break;
		case "stopRollSpin":
			Closeup10_9.instance.StopRollSpin ();
			break;
		case "updatePuzzleState":
			Closeup10_2.instance.UpdatePuzzleState ();
			break;
		case "curtainLeft":
			curtain1.SetActive (false);
			break;
		case "curtainRight":
			curtain2.SetActive (false);
			break;
		case "removeSmallCover":
			OnSmallCoverRemoved ();
			break;
		case "filmButtonToggle":
			OnFilmButtonToggle ();
			break;
		default:
			// The action must be a numeric string here; int.Parse throws FormatException for any
			// other unlisted action.
			int index = int.Parse (action);
			Closeup10_9.instance.RemoveCap (index);
			break;
		}
	}

	#endregion

	void OnFilmButtonToggle ()
	{
		Closeup10_11.instance.ToggleElements ();
	}

	void OnSmallCoverRemoved ()
	{
		Closeup10_5.instance.RemoveComboCover ();

	}

	void StopMovie ()
	{
		Closeup10_11.instance.ToggleMovie (false);
		Closeup10_1.instance.ToggleMovie (false);
		movie.Stop (-1);

	}

	void StartMovie ()
	{
		Closeup10_11.instance.ToggleMovie (true);
		Closeup10_1.instance.ToggleMovie (true);
		movie.Play ();
	
		
	}

	void OnCameraToggle (bool cameraOn)
	{
		Closeup10_9.instance.ToggleCamera (cameraOn);

	}

	void OnRightDoorUnlock ()
	{
		doorRight.SetActive (false);
		Closeup10_5.instance.OnDoorRightUnlock ();
		OpenCloseup (5);

	}

	void OnPartsPlaced ()
	{
		Closeup10_11.instance.PartsPlaced ();

	}


	IEnumerator OnUnlockComplete ()
	{
		// One-second pause before the container hides and closeup 2 opens.
		yield return new WaitForSeconds (1f);
		containerClosed.SetActive (false);
		Closeup10_1.instance.OnUnlockComplete ();
		Closeup10_2.instance.OnUnlockComplete ();
		OpenCloseup (2);
	}

	void OnDoorUnlock ()
	{
		doorMain.SetActive (false);
		Closeup10_5.instance.OnDoorUnlock ();
		OpenCloseup (5);
	}

	void OnCameraUnlock ()
	{
		Closeup10_9.instance.CameraUnlocked ();
		Closeup10_11.instance.CameraUnlocked ();
		OpenCloseup (11);
	}

}

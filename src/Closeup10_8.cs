/*
 * Door lock in three stages. Tapping the shell slot with "Room10Shells" selected places the shells
 * and slides cover1 away. Tapping again with "Room10Key" shows the key and enables the door
 * slider. Dragging that slider past 0.85 slides cover2 away, turns on the letter colliders and
 * sends "removeSmallCover". Each LetterToggle then reports its position through LetterChanged, and
 * once all twelve match correctCombo the letters are frozen and "rightDoorUnlocked" is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Closeup10_8 : Closeup
{

	public GameObject shells;
	public GameObject key;
	public GameObject doorSlider;
	public GameObject cover1;
	public GameObject cover2;
	public GameObject canvas;
	public static Closeup10_8 instance;
	/// <summary>
	/// An entry stays 0 until its letter is first tapped, even though LetterToggle.position starts
	/// at 1.
	/// </summary>
	int[] currentCombo;
	int[] correctCombo;
	bool shellsPlaced;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
		correctCombo = new int[] {
			7,
			6,
			3,
			2,
			7,
			3,
			5,
			3,
			8,
			6,
			9,
			4
		};

		currentCombo = new int[12];
	}

	public void LetterChanged (LetterToggle letter, float startY)
	{
		
		// LetterToggle ids are 1-based, so id 1 writes index 0; an id outside 1 to 12 throws
		// IndexOutOfRangeException.
		currentCombo [letter.id - 1] = letter.position;


		CheckComplete ();
	}

	void CheckComplete ()
	{

		int length = currentCombo.Length;
		for (int i = 0; i < length; i++) {
			if (currentCombo [i] != correctCombo [i])
				return;
		}

		Sounds.instance.Play ("LeverPulled", 1f);
		// Turning off the colliders stops the letters' OnMouseDown, so positions can no longer
		// change after a match.
		DisableUnlockPuzzle ();
		level.CloseupAction ("rightDoorUnlocked");
		Inventory.instance.RemoveItemOfType ("Room10Note");
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "shellsTap":
			if (!shellsPlaced)
				PlaceShells ();
			else
				PlaceKey ();
			break;
		}
	}

	#endregion

	void PlaceShells ()
	{
		
		if (Inventory.instance.GetSelectedItemType () == "Room10Shells") {

			shellsPlaced = true;
			shells.SetActive (true);
			Sounds.instance.Play ("SnapClean", 0.6f);
		
			Inventory.instance.RemoveItemOfType ("Room10Shells");
			// Cover1 starts moving 0.25 s after the shells appear, because of the coroutine's
			// wait.
			StartCoroutine (TweenCover1 ());
		}

	}

	IEnumerator TweenCover1 ()
	{
		yield return new WaitForSeconds (0.25f);
		Sounds.instance.Play ("MechSound4", 1f);
		Hashtable settings = new Hashtable ();
		settings.Add ("x", 5.2);
		settings.Add ("time", 1);
		settings.Add ("easeType", iTween.EaseType.easeInOutCubic);
		iTween.MoveTo (cover1, settings);
	}

	void TweenCover2 ()
	{
		Sounds.instance.Play ("MechSound4", 1f);
		Hashtable settings = new Hashtable ();
		settings.Add ("x", 8.35);
		settings.Add ("time", 1);
		settings.Add ("easeType", iTween.EaseType.easeInOutCubic);
		iTween.MoveTo (cover2, settings);

		EnableUnlockPuzzle ();
	}

	void EnableUnlockPuzzle ()
	{

		// Every direct child of canvas needs a BoxCollider; otherwise GetComponent returns null
		// and the enable line throws.
		int length = canvas.transform.childCount;

		for (int i = 0; i < length; i++) {

			GameObject UIitem = canvas.transform.GetChild (i).gameObject;
			UIitem.GetComponent<BoxCollider> ().enabled = true;
		}

		level.CloseupAction ("removeSmallCover");



	}

	void DisableUnlockPuzzle ()
	{

		int length = canvas.transform.childCount;

		for (int i = 0; i < length; i++) {

			GameObject UIitem = canvas.transform.GetChild (i).gameObject;
			UIitem.GetComponent<BoxCollider> ().enabled = false;
		}



	}
		
	void PlaceKey ()
	{

		if (Inventory.instance.GetSelectedItemType () == "Room10Key") {
			key.SetActive (true);
			doorSlider.GetComponent<Slider> ().enabled = true;
			doorSlider.GetComponent<Slider> ().isEnabled = true;
			Sounds.instance.Play ("Spring", 0.6f);
			Inventory.instance.RemoveItemOfType ("Room10Key");
		}

	}

	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{


		// doUpdate is on only between "startDrag" and "release", and both checks run in the same
		// call as the threshold test below.
		if (action == "startDrag")
			component.GetComponent<Slider> ().doUpdate = true;

		// Past 0.85 the slider is switched off, cover2 opens and the slider object snaps to x 2.05
		// over half a second.
		if (value > 0.85) {
			component.GetComponent<Slider> ().isEnabled = false;

			TweenCover2 ();

			Hashtable settings = new Hashtable ();
			settings.Add ("x", 2.05);
			settings.Add ("time", 0.5);
			settings.Add ("easeType", iTween.EaseType.easeInOutCubic);
			iTween.MoveTo (component.gameObject, settings);
		}


		if (action == "release")
			component.GetComponent<Slider> ().doUpdate = false;

	}




}

/*
 * Runs the camera lock. Each tap on installBtn installs one gear wheel from the selected inventory
 * item. After that, the button slides the wheels in or out, and wheel taps turn a wheel 60
 * degrees. Each time the wheels finish sliding in, their angles are compared with
 * correctRotations, and a full match reports cameraUnlocked to the level one second later. Wheel
 * taps are disabled during each turn and re-enabled by the tween callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Closeup10_12 : Closeup 
{
	public static Closeup10_12 instance;

	public GameObject button;
	private int partsInstalled;
	public List<GameObject> wheels = new List<GameObject>();
	private int[] correctRotations ;
	private float[] currentRotations;
	private bool partsPlaced;
	private bool wheelsInserted;

	#region OVERRIDES
	public override void Init()
	{
		instance = this;
		ToggleTaps(false);
		// Three slots each, indexed in the same order as wheels.
		correctRotations = new int[3];
		currentRotations = new float[3];
	}

	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "button":
				OnButtonPress();
			break;

			case "wheelSmall" :
				RotateTarget(wheels[0]);
			break;

			case "wheelNormal" :
				RotateTarget(wheels[1]);
			break;

			case "wheelLarge" :
				RotateTarget(wheels[2]);
			break;

			case "installBtn" :
				PlacePart();
			break;
		}
	}

	#endregion

	private void PlacePart()
	{
		switch(Inventory.instance.GetSelectedItemType()) 
		{
			case "Room10GearLockSmall":
				// Only the three gear item types count; any other selected item leaves
				// partsInstalled unchanged.
				partsInstalled++;
				wheels[0].SetActive(true);
				Sounds.instance.Play("ButtonMech", 0.6f);
				Inventory.instance.RemoveItemOfType("Room10GearLockSmall");

			break;

			case "Room10GearLockMed":
				partsInstalled++;
				wheels[1].SetActive(true);
				Sounds.instance.Play("ButtonMech", 0.6f);
				Inventory.instance.RemoveItemOfType("Room10GearLockMed");

			break;

			case "Room10GearLockBig":
				partsInstalled++;
				wheels[2].SetActive(true);
				Sounds.instance.Play("ButtonMech", 0.6f);
				Inventory.instance.RemoveItemOfType("Room10GearLockBig");

			break;
		}

		// Once the count equals wheels.Count, the wheel taps open, the level hears partsPlaced,
		// and installBtn is switched off.
		if(partsInstalled == wheels.Count) 
		{
			EnablePuzzle();
		}

	}

	private void EnablePuzzle()
	{
		partsPlaced = true;
		ToggleTaps(true);
		level.CloseupAction("partsPlaced");
		EnableTapArea("installBtn", false);

	}

	private void OnButtonPress()
	{
		// Until all the parts are placed, the button only clicks.
		if(!partsPlaced) 
		{
			Sounds.instance.Play("Click", 0.6f);
			return;
		}

		Sounds.instance.Play("MachinePressLight", 0.6f);
		bool toggle = button.GetComponent<SpriteRenderer>().enabled;
		toggle = !toggle;
		button.GetComponent<SpriteRenderer>().enabled = toggle;
		level.CloseupAction("filmButtonToggle");
		// Taps follow the state before the flip. Pressing while the wheels are in enables taps as
		// they come out, and pressing while they are out disables taps as they go in. So wheels
		// can be turned only while extracted.
		ToggleTaps(wheelsInserted);
		wheelsInserted = !wheelsInserted;
		TweenWheels(wheelsInserted);



	}

	private void TweenWheels(bool toggle)
	{
		if(toggle) InsertWheels();
		else ExtractWheels();
	}

	private void InsertWheels()
	{
		// Only the wheels[2] tween calls CheckComplete, so the check runs once, after the inward
		// move.
		iTween.MoveTo(wheels[0], iTween.Hash("x", 0.33f, "y", 0.6f, "time", 0.3f ));
		iTween.MoveTo(wheels[1], iTween.Hash("x", 0.35f, "y", 0.65f, "time", 0.3f ));
		iTween.MoveTo(wheels[2], iTween.Hash("x", 0.38f, "y", 0.70f, "time", 0.3f, "oncomplete", "CheckComplete", "oncompletetarget",gameObject ));
	}

	private void ExtractWheels()
	{
		iTween.MoveTo(wheels[0], iTween.Hash("x", 2.25f, "y", 1.66f, "time", 0.3f ));
		iTween.MoveTo(wheels[1], iTween.Hash("x", 0.35f, "y", -1.57f, "time", 0.3f )); 
		iTween.MoveTo(wheels[2], iTween.Hash("x", -1.54f, "y", 1.75f, "time", 0.3f )); 
	}

	private void CheckComplete()
	{
		int l = wheels.Count;
		for(int i = 0; i<l; i++) 
		{
			GameObject wheel = wheels[i];
			Vector3 rot  = wheel.transform.rotation.eulerAngles;
			// Rounding and then taking mod 360 turns an angle of 299.6 into 300. The loop returns
			// at the first wheel that does not match.
			currentRotations[i]  = Mathf.Round(rot.z) % 360;
			
			if(currentRotations[i] != correctRotations[i]) 
			{
				return;
			}
		}
		
		PuzzleComplete();
	}

	private void PuzzleComplete()
	{
		Sounds.instance.Play("MechSound3",0.6f);
		StartCoroutine(OnCameraUnlocked());
	}

	IEnumerator OnCameraUnlocked()
	{
		// The level hears cameraUnlocked one second after the completion sound.
		yield return new WaitForSeconds(1);
		level.CloseupAction("cameraUnlocked");
		
	}

	private void RotateTarget(GameObject target)
	{
		ToggleTaps(false);
		Sounds.instance.Play("ClickDistinct",0.6f);
		Vector3 angle = target.transform.rotation.eulerAngles;
		// Each tap lowers the rounded z angle by 60, for example from 120 to 60, and all three
		// taps reopen when the tween ends.
		float end = Mathf.Round(angle.z - 60);
		iTween.RotateTo(target, iTween.Hash("z", end, "time", 0.3f, "oncomplete", "ToggleTaps", "oncompleteparams", true, "oncompletetarget", gameObject) );
	}

	private void ToggleTaps(bool toggle)
	{
		EnableTapArea("wheelSmall", toggle);
		EnableTapArea("wheelNormal", toggle);
		EnableTapArea("wheelLarge", toggle);
	}




}

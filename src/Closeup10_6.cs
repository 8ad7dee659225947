/*
 * Ten-button lock that records presses in order and checks the whole sequence once all ten are
 * down. Tapped maps the tap ids "b0" to "b9" to button indices. ToggleButton appends or removes
 * that index in currentCombo, using buttonCounter as its live length. At ten entries CheckComplete
 * compares the sequence with correctCombo, then either sends "doorUnlocked" to the level or
 * schedules ResetLock.
 */
using System.Collections.Generic;
using UnityEngine;

public class Closeup10_6 : Closeup
{

	public List<GameObject> buttons = new List<GameObject> ();
	public static Closeup10_6 instance;
	/// <summary>
	/// Count of valid entries at the front of currentCombo; anything past it is stale.
	/// </summary>
	int buttonCounter;
	int[] currentCombo;
	int[] correctCombo;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
		currentCombo = new int[10];
		correctCombo = new int[] {
			9,
			4,
			1,
			0,
			6,
			5,
			8,
			2,
			7,
			3
		};

	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "b1":
			ToggleButton (1);
			break;
		case "b2":
			ToggleButton (2);
			break;
		case "b3":
			ToggleButton (3);
			break;
		case "b4":
			ToggleButton (4);
			break;
		case "b5":
			ToggleButton (5);
			break;
		case "b6":
			ToggleButton (6);
			break;
		case "b7":
			ToggleButton (7);
			break;
		case "b8":
			ToggleButton (8);
			break;
		case "b9":
			ToggleButton (9);
			break;
		case "b0":
			ToggleButton (0);
			break;
		}
	}

	#endregion

	private void ToggleButton (int index)
	{
		Sounds.instance.Play ("ClickDistinct", 0.6f);

		// A shown child renderer marks an unpressed button; a press hides it and a second press
		// shows it again.
		GameObject o = buttons [index].transform.GetChild (0).gameObject;
		bool visible = o.GetComponent<Renderer> ().enabled;
		visible = !visible;

		if (visible) {
			// Un-pressing removes the index and shifts later presses left so their order is kept.
			// For example, with presses [3,5,7], un-pressing 5 gives at = 1, the counter drops to
			// 2 and one element is copied, leaving [3,7].
			int at = System.Array.IndexOf (currentCombo, index, 0, buttonCounter);
			System.Array.Copy (currentCombo, at + 1, currentCombo, at, --buttonCounter - at);
		} else
			currentCombo [buttonCounter++] = index;

		o.GetComponent<Renderer> ().enabled = visible;

		if (buttonCounter == 10) {

			CheckComplete ();
		}

	}

	private void CheckComplete ()
	{
		int correct = 0;
		for (int i = 0; i < buttons.Count; i++) {
			if (currentCombo [i] == correctCombo [i])
				correct++;

		}

		// All ten positions must match; a wrong sequence stays visible for one second before
		// ResetLock runs by name through Invoke.
		if (correct == 10) {
			Sounds.instance.Play ("unlock", 1f);
			level.CloseupAction ("doorUnlocked");

		} else
			Invoke ("ResetLock", 1f);

	}

	private void ResetLock ()
	{
		for (int i = 0; i < buttons.Count; i++) {
			GameObject o = buttons [i].transform.GetChild (0).gameObject;
			o.GetComponent<Renderer> ().enabled = true;
			// Resetting the counter is enough, because later presses overwrite the old
			// currentCombo entries.
			buttonCounter = 0;
		}
		Sounds.instance.Play ("Click", 0.6f);



	}
}

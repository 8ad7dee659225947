/*
 * Eight-switch lock: each SliderToggle reports its position through LetterChanged, and once all
 * eight entries match correctCombo a sound plays and "DoorUnlocked" is sent to the level.
 */
using UnityEngine;

public class Closeup11_4 : Closeup
{

	public static Closeup11_4 instance;
	int[] currentCombo;
	int[] correctCombo;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
		correctCombo = new int[] {
			0,
			1,
			1,
			0,
			0,
			1,
			1,
			0
		};

		// Starts all zero, so switches whose target is 0 already match before they are moved.
		currentCombo = new int[8];
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "dummy":
			break;
		}
	}

	public void LetterChanged (SliderToggle slider, float startX)
	{

		// SliderToggle ids are used directly as 0-based indices, unlike LetterToggle's, so valid
		// ids are 0 to 7.
		currentCombo [slider.id] = slider.position;


		CheckComplete ();
	}

	void CheckComplete ()
	{

		int length = currentCombo.Length;
		for (int i = 0; i < length; i++) {
			if (currentCombo [i] != correctCombo [i])
				return;
		}

		Sounds.instance.Play ("MachinePressLight", 1f);
		level.CloseupAction ("DoorUnlocked");
	}

	#endregion

	#region implemented abstract members of Closeup

	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "curtainSide02") {
			if (value >= 0.5) {
			}

		}
		if (action == "startDrag") {
		}
		if (action == "release") {
		}
	}

	#endregion



}

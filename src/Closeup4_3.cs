/*
 * Runs the main door through doorState. At 0 a tap opens closeup 4. BreakDoor, called from Level4
 * after the lock melts, hides the lock and moves the state to 1. The next tap fades the door and
 * tells the level, and the tap after that completes the level.
 */
using UnityEngine;
using System;

public class Closeup4_3 : Closeup {
	public static Closeup4_3 instance;

	public GameObject lockObject;
	public GameObject closedDoor;

	public int doorState;

	public Closeup4_3() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
	}
	
	public override void Tapped (String tapId)
	{
		switch (tapId)
		{
			
		case "door":
			if (doorState == 0) {
				level.OpenCloseup(4);
			}
			else if (doorState == 1) {
				Utils.Fade(closedDoor, 0, 0.6f, 0f);
				doorState++;
				level.CloseupAction("mainDoorOpen");
				Sounds.instance.Play("HeavyDoor", 0.5f, true);
				
			}
			else if (doorState == 2) {
				level.LevelComplete();
				// Moved past 2 so later taps match no branch.
				doorState++;
			}
			break;
		}
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "panelDoor")
		{
			
			
		}
		
		
	}
	#endregion

	public override void Open() {


	}

	internal void BreakDoor()
	{
		lockObject.SetActive(false);

		doorState++;
	}
}

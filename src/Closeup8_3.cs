/*
 * Handles the exit door: tapping it finishes the level once TweenExitDoor has slid the door open.
 * Before that, a tap opens closeup 11 while doorUnlocked is false.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Closeup8_3 : Closeup {

	public static Closeup8_3 instance;

	public GameObject 				exitDoor;

	bool							roomComplete			= false;
	public bool						doorUnlocked			= false;
	

	// CLICKAREAS
	// =========================================================================

	public override void Init()
	{
		instance = this;
	}


	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "door":
				// While doorUnlocked is set but the two-second door tween hasn't finished, a tap
				// does nothing.
				if(roomComplete)
				{
					level.LevelComplete();
				}
				else if(!doorUnlocked)
				{
					level.OpenCloseup(11);
				}
				break;
		}
	}

	public void TweenExitDoor()
	{
		Sounds.instance.Play("MachineLoop", 0.6f);
		Hashtable ht = new Hashtable();
		ht.Add("x",-4.7f);
		ht.Add("y",-0.25f);
		ht.Add("time",2.0f);
		ht.Add("easeType",iTween.EaseType.easeOutQuad);
		ht.Add("oncomplete","MainDoorOpened");
		ht.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(exitDoor, ht);
	}

	void MainDoorOpened()
	{
		roomComplete = true;
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if(action == "startDrag")
		{
		}
	}
}

/*
 * Runs the cabinet. Both doors start disabled until the metal bar snaps to 1. Opening a door shows
 * its open sprite, hides its handle and disables the door. It then enables the item behind it
 * (catcher on the left, knife on the right) and mirrors the change in Level4 through
 * CloseupAction.
 */
using UnityEngine;
using System;


public class Closeup4_5 : Closeup {
	public static Closeup4_5 instance;

	public Interactable leftDoor;
	public Interactable rightDoor;
	
	public GameObject doorOpenRight;
	public GameObject doorOpenLeft;
	public GameObject handleLeft;
	public GameObject handleRight;

	public Interactable knife;
	public Interactable catcher;



	public Closeup4_5() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
		// The doors stay locked until the bar slides.
		leftDoor.Enable(false, true);
		rightDoor.Enable(false, true);
		
	}
	
	public override void Tapped (String tapId)
	{
		switch (tapId)
		{
		case "door":
			
			
			break;
		}
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "doorClosedLeft")
		{
			doorOpenLeft.SetActive(true);
			handleLeft.SetActive(false);
			component.Enable(false, true);
			catcher.Enable(true, true);
			level.CloseupAction("openLeftDoor");
		}

		if (component.gameObject.name == "doorClosedRight")
		{
			level.CloseupAction("openRightDoor");
			handleRight.SetActive(false);
			doorOpenRight.SetActive(true);
			component.Enable(false, true);
			knife.Enable(true, true);
			
		}

		// The bar counts as slid only on a snap at value 1.
		if (component.gameObject.name == "metalBar" && action == "snap" && value == 1f)
		{
			component.Enable(false, true);
			leftDoor.Enable(true, true);
			rightDoor.Enable(true, true);
			level.CloseupAction("barSlide");
			
		}

		
	}
	#endregion
}

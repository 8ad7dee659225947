/*
 * Crane-area closeup that routes taps to closeups 2, 5 and 7; OpenDoor fades the door out, marks
 * it open and removes three room items from the inventory.
 */
using UnityEngine;

public class Closeup9_1 : Closeup 
{	
	public static Closeup9_1 instance;

	public GameObject door;
	private bool doorOpen;

	public GameObject pipe;

	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "crane":
				level.OpenCloseup(2);
				break;

			case "door":
				// Before OpenDoor runs the door tap leads to closeup 5, and afterward to closeup
				// 7.
				if (doorOpen)
				{
					level.OpenCloseup(7);
				}
				else
				{
					level.OpenCloseup(5);
				}
				break;
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "device")
		{
		
		}
	}

	public void OpenDoor()
	{
		Sounds.instance.Play("LeverPulled", 0.6f, true, false);

		doorOpen = true;

		Utils.Fade(door, 0, 0.4f);
		Inventory.instance.RemoveItemOfType("Room9Box");
		Inventory.instance.RemoveItemOfType("Room9Sperc");
		Inventory.instance.RemoveItemOfType("Room9Note");
	}
}

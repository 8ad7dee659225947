/*
 * Exit closeup whose exit button completes the level only after ShowMetalBridge has shown the
 * bridge; earlier taps do nothing.
 */
using UnityEngine;

public class Closeup9_10 : Closeup 
{	
	public static Closeup9_10 instance;

	public GameObject metalBridge;

	private bool roomComplete;

	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "exitBtn":
				ExitRoom();
				break;
		}
	}

	private void ExitRoom()
	{
		if (roomComplete)
		{
			level.LevelComplete();
		}
	}

	public void ShowMetalBridge()
	{
		metalBridge.SetActive(true);
		// This flag is the only gate checked by ExitRoom.
		roomComplete = true;
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "device")
		{
			
		}
	}
}

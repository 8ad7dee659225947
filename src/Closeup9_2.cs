/*
 * Closeup that opens closeup 3 for a cabin tap and closeup 4 for an engine tap; other taps and
 * component actions have no effect.
 */
using UnityEngine;

public class Closeup9_2 : Closeup 
{	
	public static Closeup9_2 instance;

	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "cabin":
				level.OpenCloseup(3);
				break;

			case "engine":
				level.OpenCloseup(4);
				break;
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "device")
		{
			
		}
	}
}

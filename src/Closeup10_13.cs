/*
 * Registers its static instance on Init; the tap case and component check shown take no action.
 */
using UnityEngine;

public class Closeup10_13 : Closeup 
{
	public static Closeup10_13 instance;

	#region OVERRIDES
	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "dummy":
			break;
		}
	}
	
	public override void ComponentAction(BaseComponent component, float value, string action = "" )
	{
		if(component.gameObject.name == "device") 
		{
			 
		}
	}
	#endregion
}

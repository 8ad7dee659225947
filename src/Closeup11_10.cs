/*
 * Registers itself as the static instance on Init; its "dummy" tap case and its ComponentAction
 * checks take no action for any input.
 */
using UnityEngine;

public class Closeup11_10 : Closeup
{

	public static Closeup11_10 instance;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "dummy":
			break;
		}
	}

	#endregion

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




}

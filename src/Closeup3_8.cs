/*
 * Reacts to two components. Tapping the vinkel area reveals the vinkel, hides that area and tells
 * Closeup3_7 to place it. Snapping vinkela to -180 locks it, tells Closeup3_7 to rotate its vinkel
 * and plays a trigger sound.
 */
using UnityEngine;
using System;

public class Closeup3_8 : Closeup {
	public static Closeup3_8 instance;

	public GameObject vinkel;

	public Closeup3_8() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
	}

	public override void Tapped (String tapId)
	{
		switch (tapId)
		{
			case "puzzle":
				break;			
		}
	}

	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "vinkelTapArea")
			{
			vinkel.SetActive(true);
			component.Enable(false, true);
			component.gameObject.SetActive(false);
			Closeup3_7.instance.PutVinkel();
		}

		// Only a snap that ends exactly at -180 counts; other snap values leave vinkela enabled.
		if (component.gameObject.name == "vinkela" && action == "snap" && value == -180)
		{
			component.Enable(false, true);
			Closeup3_7.instance.RotateVinkel();
			Sounds.instance.Play("Trigger", 1f, true);
			
		}

	}
	#endregion
}

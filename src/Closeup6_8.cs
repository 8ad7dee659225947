/*
 * When the batteryWires component acts, it is disabled, its sprite faded and its object moved back
 * to z 2 with x and y kept, and the battery is made interactable, so the battery can only be used
 * after the wires.
 */
using UnityEngine;

public class Closeup6_8 : Closeup {

	public static Closeup6_8 instance;

	public GameObject battery;
	public GameObject  batteryWires;

	public override void Init(){
		instance = this;
	}

	public override void Tapped(string tapId){
		switch(tapId){
		case "wires":
			break;
		}
	}
	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "batteryWires") {
			component.Enable (false, true);
			Utils.Fade(batteryWires, 0, 0.6f, 0f);
			component.gameObject.transform.position = new Vector3(component.gameObject.transform.position.x, component.gameObject.transform.position.y, 2);
			battery.GetComponent<Interactable>().isEnabled = true;
		}
	}
}

/*
 * Runs the sliding doors that hide the gear. Moving the slider near either end lowers the matching
 * door with a shared iTween move, and once both are down the slider is locked and the gear
 * enabled. Each component action computes a panel state from 0 to 4, shows it on Closeup1_2 and
 * reports panelsUpdate so the level swaps its panel art.
 */
using UnityEngine;
using System.Collections;

public class Closeup1_6 : Closeup
{
	public static Closeup1_6 instance;
	public bool rightDoorDown = false;
	public bool leftDoorDown = false;
	public Interactable gear;
	public bool isComplete = false;
	public int panelState = 0;
	Hashtable moveEffect = new Hashtable();
	
	public override void Init ()
	{
		instance = this;
		gear.Enable(false, true);
		// Both doors share this table: each drops to y = -5.73 over 0.4 s.
		moveEffect = new Hashtable();
		moveEffect.Add("y",-5.73f);
		moveEffect.Add("time", 0.4f);
		moveEffect.Add("easeType",iTween.EaseType.easeInSine);
	}
	
	public override void Tapped (string tapId) {
		switch(tapId){
			case "door":
				break;
		}
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "") {
		// An action that matches neither branch below leaves pS at 0 and so reports state 0.
		int pS = 0;
		if(component.gameObject.name == "slider" && !isComplete){
			if(Tutorial.instance != null) Tutorial.instance.SliderUpdate(value);
			
				// Below 0.23 the right door drops and above 0.75 the left; each door drops once,
				// guarded by its flag.
				if(!rightDoorDown && (value < 0.23)){
					rightDoorDown = true;
					Sounds.instance.Play("DoorCreak", 0.5f);
					iTween.MoveTo(gameObject.transform.FindChild("doorRight").gameObject, moveEffect);
					// The gear shifts 1.9 left if the right door drops first, or 1 right if the
					// left does; the second door leaves it where it is.
					if(!leftDoorDown)gear.transform.position = new Vector3(gear.transform.position.x- 1.9f, gear.transform.position.y, gear.transform.position.z);

				}
				
				if(!leftDoorDown && (value > 0.75)){
					leftDoorDown = true;
					Sounds.instance.Play("DoorCreak", 0.5f);
					iTween.MoveTo(gameObject.transform.FindChild("doorLeft").gameObject, moveEffect);
					if(!rightDoorDown) gear.transform.position = new Vector3(gear.transform.position.x+ 1, gear.transform.position.y, gear.transform.position.z);
				}
				if(leftDoorDown && rightDoorDown && !gear.isEnabled){
					gear.Enable(true, true);
					component.Enable(false, true);
				}
			
				// State 1 means only the left door is down, 2 only the right, and 3 both; 4 is set
				// when gearRound acts.
				if(leftDoorDown && ! rightDoorDown){
					pS = 1;
				}
				if(!leftDoorDown && rightDoorDown){
					pS = 2;
				}
				if(leftDoorDown && rightDoorDown){
					pS = 3;
				}
			
		}
		if(component.gameObject.name == "gearRound"){
			pS = 4;
			isComplete = true;
		}
		panelState = pS;
		Closeup1_2.instance.SetPanel(panelState);
		level.CloseupAction("panelsUpdate");
	}
	
	public override void Open () {
		
	}
	
	public override void Close () {
	
	}

}

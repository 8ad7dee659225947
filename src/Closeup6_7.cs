/*
 * Handles a two-stage paper stack: the first tap fades the upper sheet and asks the level to hide
 * its copy, and the second fades the lower sheet, turns off the paper tap area and makes the
 * pencil interactable.
 */
using UnityEngine;

public class Closeup6_7 : Closeup {

	public static Closeup6_7 instance;
	
	public GameObject pencil;
	public GameObject paperDown;
	public GameObject paperUp;
	public GameObject knife;

	bool paperOneOff;

	public override void Init(){
		instance = this;
	}

	public override void Tapped(string tapId){
		switch(tapId){
		case "paper":
			if (!paperOneOff) {
				paperOneOff = true;
				Utils.Fade(paperUp, 0, 0.6f, 0f);
				level.CloseupAction ("paperUp");
			} else {
				Utils.Fade(paperDown, 0, 0.6f, 0f);
				EnableTapArea ("paper", false);
				level.CloseupAction ("paperDown");
				pencil.GetComponent<Interactable>().isEnabled = true;
			}
			Sounds.instance.Play("Paper", 0.6f);
			break;
		}
	}
	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "paperUp") {

		}
	}

}

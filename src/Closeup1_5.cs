/*
 * Runs the electricity puzzle. The broken wheel is removed, a gear is placed, and the slider is
 * snapped back, which locks the slider and frees the dial. Turning the dial far enough tweens the
 * voltage needle, tells Closeup1_1 and the level that the power is off, and returns to the main
 * view. puzzleState records progress and goes to Closeup1_1's panels after every component action.
 * Tutorial is told of each step when present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Closeup1_5 : Closeup
{
	public GameObject dial;
	public GameObject dialBackground;
	public GameObject wheelBroken;
	public GameObject wheelOk;
	public GameObject wheelTapArea;
	public GameObject slider;
	public GameObject voltage;
	public Rotator dialRotator;
	public bool hasGear = false;
	public int puzzleState = 0;
	
	public override void Init ()
	{
		wheelTapArea.SetActive(false);
		dialRotator = dial.GetComponent<Rotator>();
	}

	public override void ComponentAction (BaseComponent component, float value, string action = "") {
		// Slider at 1 locks the dial. At 0 it unlocks the dial; with the gear placed it also locks
		// the slider and frees the dial, otherwise the dial is kept to the broken limits.
		if(component.gameObject.name == "slider" && action == "snap"){
			if(Tutorial.instance != null) Tutorial.instance.SetRotatorPosition(value == 1);
			if(value == 1){
				dial.GetComponent<Rotator>().Enable(false, true);
			}else if(value == 0){
				dial.GetComponent<Rotator>().Enable(true, true); 
				if(hasGear){
					slider.GetComponent<Slider>().Enable(false, true);
					puzzleState = 4;
					SetDialNormalState();
				}else{
					SetDialBrokenState();
				}
			}
		}
		if(component.gameObject.name == "wheelTapArea"){
			wheelOk.SetActive(true);
			wheelTapArea.SetActive(false);
			hasGear = true;
			puzzleState = 3;
			if(Tutorial.instance != null) Tutorial.instance.GearPut();
		}
		if(component.gameObject.name == "wheelBroken"){
			wheelTapArea.SetActive(true);
			puzzleState = 2;
			if(Tutorial.instance != null) Tutorial.instance.RemoveBrokenWheel();
		}
		// The needle copies the dial rotation. A z angle strictly between 10 and 180 counts as
		// turned far enough, and disabling the dial means TurnOff starts only once.
		if(component.gameObject.name == "dial" && action != "snap" && hasGear && component.isEnabled){
			voltage.transform.rotation = component.gameObject.transform.rotation;
			float angle = voltage.transform.rotation.eulerAngles.z;
			if(angle < 180 && angle > 10){
				component.Enable(false, true);
				StartCoroutine(TurnOff());
			}
		}
		if(component.gameObject.name == "dial" && action == "startDrag" && !hasGear){
			Sounds.instance.Play("Deny", 1);
		}
		// This runs after every action, including unmatched ones, so Closeup1_1 keeps showing the
		// panel for the current state (0, 2, 3 or 4).
		Closeup1_1.instance.SetPanel(puzzleState);
	}
	
	void SetDialBrokenState(){
		// The broken dial has a -20 degree minimum, and its single snap angle is left at its
		// default of 0.
		dialRotator.minAngle = -20;
		dialRotator.snap = true;
		dialRotator.snapAngles = new float[1];
	}
	
	void SetDialNormalState(){
		// Limits of ±10000 degrees with no snapping let the dial turn freely.
		dialRotator.minAngle = -10000;
		dialRotator.maxAngle = 10000;
		dialRotator.snap = false;
		dialRotator.snapAngles = null;
	}
	
	/// <summary>
	/// The 1.5 s wait outlasts the 1 s needle tween before the main view returns. iTween calls
	/// OnRotateComplete on this object when the tween ends.
	/// </summary>
	IEnumerator TurnOff(){
		Hashtable rotateEffect = new Hashtable();
		rotateEffect.Add("rotation", new Vector3(0, 0, -180));
		rotateEffect.Add("time", 1f);
		rotateEffect.Add("oncomplete", "OnRotateComplete");
	    rotateEffect.Add("oncompletetarget", gameObject);
		iTween.RotateTo(voltage, rotateEffect);
		Closeup1_1.instance.PuzzleComplete();
		level.CloseupAction("turnElectricityOff");
		yield return new WaitForSeconds(1.5f);
		Sounds.instance.Play("LeverPulled", 0.5f);
		level.OpenMainCamera();
		
	}

	public override void UpdateChild () {
		// The dial and its background follow the slider's x each frame, so sliding carries them
		// sideways.
		dial.transform.position = new Vector3(slider.gameObject.transform.position.x, dial.transform.position.y, dial.transform.position.z);
		dialBackground.transform.position = new Vector3(slider.gameObject.transform.position.x, dialBackground.transform.position.y, dialBackground.transform.position.z);
	}
	
		void OnRotateComplete () {
			Sounds.instance.Play("MechSound3", 0.5f);
	}
}

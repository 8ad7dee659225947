/*
 * Combination puzzle for the safe. Tapping a selector highlights it and, if that slot already
 * holds an angle, tweens the shared rotator to it. Releasing a drag on the rotator stores its
 * snapped angle in the current slot. After every tap and release, all eight stored angles are
 * compared with the fixed answer, and a full match reports "safeUnlocked" to the level.
 */
using UnityEngine;

public class Closeup11_7 : Closeup {

	public static Closeup11_7 instance;
	public GameObject selectors;
	public GameObject rotator;
	private int prevSelector;
	private int currentSelector;
	private float[] currentCombo;
	private float[] correctCombo;

	public override void Init () {
		instance = this;
		prevSelector = -1;
		// Slots start at -1, which no answer entry equals, so the puzzle cannot complete until
		// every slot has been set.
		correctCombo = new float[]{-90f, 0f, -45f, -90f, 0f, -135f, -90f, 0f};
		currentCombo = new float[]{-1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f};
	}
	public override void Tapped(string tapId){
		switch(tapId){
		case "rotator":
			break;
		default:
			ToggleSelectors(tapId);
			break;
		}
	}

	private void ToggleSelectors(string tapId){
		// The selector index is the single digit at position 1 of the tap id; for example, an id
		// whose second character is 3 selects child 3.
		currentSelector = int.Parse(tapId.Substring(1, 1));
		if (prevSelector == currentSelector){
			return;
		}
		if (currentSelector != -1){
			GameObject selector = selectors.transform.GetChild(currentSelector).gameObject;
			bool enabled = selector.GetComponent<SpriteRenderer>().enabled;
			enabled = !enabled;
			selector.GetComponent<SpriteRenderer>().enabled = enabled;
			Sounds.instance.Play("Click", 1f, true);
			// A slot still at -1 leaves the rotator where it is.
			if (currentCombo[currentSelector] != -1){
				iTween.RotateTo(rotator, iTween.Hash("z", currentCombo[currentSelector],
				                                     "time", 0.2f,
				                                     "easetype", iTween.EaseType.linear,
				                                     "oncomplete", "EnableRotator",
				                                     "oncompleteparams", currentCombo[currentSelector],
				                                     "oncompletetarget", gameObject));
			}
		}

		if (prevSelector != currentSelector) DisablePrevious(prevSelector);
		prevSelector = currentSelector;

		CheckComplete();
	}
	/// <summary>
	/// Called by iTween when the tween finishes; it sets the Rotator's current and target angle to
	/// the tweened value before re-enabling it.
	/// </summary>
	private void EnableRotator(float angle){
		rotator.GetComponent<Rotator>().currentAngle = angle;
		rotator.GetComponent<Rotator>().targetAngle = angle;
		rotator.GetComponent<Rotator>().enabled = true;
	}
	private void DisablePrevious(int index){
		if (index < 0) return;
		GameObject selector = selectors.transform.GetChild(prevSelector).gameObject;
		if (selector != null) selector.GetComponent<SpriteRenderer>().enabled = false;
	}
	public override void ComponentAction(BaseComponent component, float value, string action=""){
		if (action == "startDrag"){
			component.GetComponent<Rotator>().doUpdate = true;
		}
		if (action == "release"){
			Sounds.instance.Play("SnapClean", 1f, true);
			float angle = component.gameObject.GetComponent<Rotator>().targetAngle;
			// -180 is stored as 0, so either snap satisfies a 0 in the answer.
			if (angle == -180f) angle = 0f;
			currentCombo[currentSelector] = angle; 
			Debug.Log(currentCombo[currentSelector] + "current <-> correct" + correctCombo[currentSelector]);
			CheckComplete();
			component.GetComponent<Rotator>().doUpdate = false;
		}
	}
	private void CheckComplete(){
		for (int i=0; i<currentCombo.Length; i++){
			if (currentCombo[i] != correctCombo[i]) return;
		}
		Sounds.instance.Play("LeverPulled", 1f, true);
		level.CloseupAction("safeUnlocked");
	}
}

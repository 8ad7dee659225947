/*
 * Runs a door that opens with a placed rotate handle. Tapping the handle area shows the handle.
 * Dragging sets a target progress from the rotator value, and UpdateChild eases progress toward
 * it, turning each door part and sliding it out. If the target is above 30 when the drag ends, or
 * the eased progress passes 30 during it, the door opens fully; otherwise it springs back to 0.
 * Once the door is open, tapping it completes the level.
 */
using UnityEngine;

public class Closeup1_4 : Closeup
{
	public static Closeup1_4 instance;
	public GameObject[] doorParts;
	public GameObject handle;
	public GameObject gear;
	public GameObject handleTapArea;
	private float progress = 0;
	private float targetProgress = 0;
	private int easing = 10;
	private bool opened  = false;
	private bool rotating = false;
	public bool usedRotator = false;

	public override void Init ()
	{
		instance = this;
		EnableTapArea("door", false);
	}
	
	public override void UpdateChild () {
		// While the handle is released and the door is still shut, a target above 30 opens the
		// door; otherwise the target and the rotator reset, so the door eases back shut.
		if(!rotating && ! opened){
			if(targetProgress > 30){
				OpenDoor();
			}else{
				targetProgress = 0;
				handle.GetComponent<Rotator>().SetValue(0);
			}
		}
		// Progress moves 1/easing of the remaining gap each frame. With easing 10, going from 0
		// toward 40, the first step is 4. OpenDoor raises easing to 80 for a slower final swing.
		progress += ((targetProgress - progress)/easing);
		for(int i = 0; i < doorParts.Length; i++){
			Vector3 rot = doorParts[i].transform.rotation.eulerAngles;
			// Part i rests at 22.5 + 45·i degrees, giving evenly spaced segments, and progress
			// turns them all by the same amount.
			rot.z = 22.5f + (45)*i-progress;
			GameObject partObject = doorParts[i].transform.FindChild("door").gameObject;
			// The inner door child slides from y = -1 at progress 0 to y = 4 at progress 90 (-1 +
			// 90/18).
			partObject.transform.localPosition = new Vector3(partObject.transform.localPosition.x, -1f+(progress/18), partObject.transform.localPosition.z);
			doorParts[i].transform.rotation = Quaternion.Euler(rot);
		}
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "") {
		if(component.gameObject.name == "handleTapArea"){
			handle.SetActive(true);
			handleTapArea.SetActive(false);
			level.CloseupAction("rotateHandlePut");
			usedRotator = true;
		}
		if(component.gameObject.name == "rotateHandle" && action == "release" && !opened){
			component.gameObject.GetComponent<Rotator>().doUpdate = false;
			Sounds.instance.Play("MechSound5", 0.25f);
			rotating = false;
		}
		if(component.gameObject.name == "rotateHandle" && action == "startDrag" && !opened){
			component.gameObject.GetComponent<Rotator>().doUpdate = true;
			Sounds.instance.Play("ButtonBright", 0.5f);
			rotating = true;
		}
		if(component.gameObject.name == "rotateHandle" && action != "release" && !opened){
			// A rotator value of 600 gives a target of 30, and the clamp keeps the target within
			// 0..90.
			targetProgress = value/20;
			targetProgress = Mathf.Clamp(targetProgress, 0, 90);
			float rot = component.gameObject.GetComponent<Rotator>().currentAngle;
			// The gear turns about twice as fast as the handle and in the opposite direction.
			gear.transform.rotation = Quaternion.Euler (0, 0, -rot*2.014f);
			// The door can also open mid-drag, once the eased progress itself passes 30.
			if(progress > 30){
				Sounds.instance.Play("MechSound5", 0.25f);
				OpenDoor();
			}
		}
	}
	
	void OnRotateComplete () {
		handle.GetComponent<Rotator>().isEnabled = true;
		handle.GetComponent<Rotator>().currentAngle = 0;
		handle.GetComponent<Rotator>().targetAngle = 0;
	}
	
	void OpenDoor(){
		targetProgress = 90;
		easing = 80;
		opened = true;
		level.CloseupAction("doorOpened");
		handle.GetComponent<Rotator>().Enable(false, true);
		rotating = false;
		EnableTapArea("door", true);
	}
	
	public override void Tapped (string tapId) {
		switch(tapId){
			case "door":
				level.LevelComplete();
				break;
		}
	}
	
	public override void Open () {
		
	}
	
	public override void Close () {
	
	}

}

/*
 * Closeup that reacts to safe and drawer progress. Tapping the closed safe or drawer opens closeup
 * 7 or 8. The level calls the On* methods once those puzzles report success; they hide the closed
 * art, play a sound and unlock the revealed hint or handles.
 */
using UnityEngine;

public class Closeup11_6 : Closeup {

	public static Closeup11_6 instance;
	public GameObject key;
	public GameObject drawerClosed;
	public GameObject hint1;
	public GameObject safeDoorClosed;
	public GameObject handles;
	private bool drawerOpen;
	private bool safeOpen;

	public override void Init () {
		instance = this;
	}
	public override void Tapped(string tapId){
		switch(tapId){
		case "safeTap":
			if (!safeOpen) level.OpenCloseup(7);
			break;

		case "drawerTap":
			if (!drawerOpen) level.OpenCloseup(8);
			break;
		}
	}

	public void OnKeyPlaced(){
		key.SetActive(true);
	}
	public void OnDrawerOpen(){
		drawerOpen = true;
		Utils.Fade(drawerClosed, 0f, 0.6f, 0f);
		Sounds.instance.Play("DoorLocked", 1f, true);
		hint1.GetComponent<Interactable>().isEnabled = true;
		hint1.SetActive(true);
	}
	public void OnSafeUnlocked(){
		safeOpen = true;
		// Expects at least four children under handles, and each one gets its Interactable turned
		// on.
		for (int i=0; i<4; i++){
			GameObject handle = handles.transform.GetChild(i).gameObject;
			handle.GetComponent<Interactable>().enabled = true;
		}
		Utils.Fade(safeDoorClosed, 0f, 0.6f, 0f);
		Sounds.instance.Play("OpenDoor", 1f, true);
	}
}

using UnityEngine;

public class Closeup5_3 : Closeup {

	public static Closeup5_3 instance;

	public GameObject clockOn;
	public GameObject controls;

	public override void Init() {
		instance = this;
	}

	public void ActivateClock() {
		clockOn.SetActive (true);
		controls.SetActive (true);
	}
}

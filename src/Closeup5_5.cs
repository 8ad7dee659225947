/*
 * Opens one of two suitcase locks per SetLock call: id 1 opens the first, and any other id opens
 * the second.
 */
using UnityEngine;

public class Closeup5_5 : Closeup {

	public static Closeup5_5 instance;

	public GameObject lock1Open;
	public GameObject lock2Open;

	public override void Init() {
		instance = this;
	}

	public void SetLock(int id) {
		if (id == 1) {
			lock1Open.SetActive (true);
		} else {
			lock2Open.SetActive (true);
		}
		// This is checked after every call, so once both locks are open, each further call reports
		// suitcaseOpened again.
		if (lock1Open.activeSelf && lock2Open.activeSelf) {
			level.CloseupAction ("suitcaseOpened");
		}
	}
}

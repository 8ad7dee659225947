/*
 * Passes taps on lock1 and lock2 to the level under the same names and ignores all other taps.
 */
using UnityEngine;

public class Closeup5_4 : Closeup {

	public static Closeup5_4 instance;

	public override void Init() {
		instance = this;
	}

	public override void Tapped(string tapId) {
		switch (tapId) {
		case "lock1":
		case "lock2":
			level.CloseupAction (tapId);
			break;
		}
	}
}

/*
 * Clock closeup that reports activateClock to the level when clockUp is tapped. Its public methods
 * swap the lowered clock for the raised one and switch the glow on before fading it.
 */
using UnityEngine;

public class Closeup5_1 : Closeup {

	public static Closeup5_1 instance;

	public GameObject clockDown;
	public GameObject clockUp;
	public GameObject clockGlow;

	public override void Init() {
		instance = this;
	}

	public override void Tapped(string tapId) {
		switch (tapId) {
		case "clockUp":
			level.CloseupAction ("activateClock");
			break;
		}
	}

	public void StartClockSequence() {
		clockDown.SetActive (false);
		clockUp.SetActive (true);
	}

	public void FadeClockGlow() {
		clockGlow.SetActive (true);
		Utils.FadeFrom (clockGlow, 0, 0.8f);
	}
}

/*
 * Clock closeup that reports clockOpened on a controls tap and glassRemoved for actions from the
 * glass component. ActivateClock shows the lit clock together with its controls.
 */
using UnityEngine;

public class Closeup5_3 : Closeup {

	public static Closeup5_3 instance;

	public GameObject clockOn;
	public GameObject controls;

	public override void Init() {
		instance = this;
	}

	public override void Tapped(string tapId) {
		switch (tapId) {
		case "controls":
			level.CloseupAction ("clockOpened");
			break;
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "") {
		// Any action name or value counts, so every report from glass sends glassRemoved again.
		if (component.gameObject.name == "glass") {
			level.CloseupAction ("glassRemoved");
		}
	}

	public void ActivateClock() {
		clockOn.SetActive (true);
		controls.SetActive (true);
	}
}

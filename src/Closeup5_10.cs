/*
 * Reports liftClock when the clock is tapped. Any action from the wall component reports
 * ladderPlaced, whatever its value or action name.
 */
using UnityEngine;

public class Closeup5_10 : Closeup {

	public static Closeup5_10 instance;

	public override void Init() {
		instance = this;
	}

	public override void Tapped(string tapId) {
		switch (tapId) {
		case "clock":
			level.CloseupAction ("liftClock");
			break;
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "") {
		if (component.gameObject.name == "wall") {
			level.CloseupAction ("ladderPlaced");
		}
	}
}

/*
 * Holds a circle piece that HideCirclePiece switches off.
 */
using UnityEngine;

public class Closeup5_7 : Closeup {

	public static Closeup5_7 instance;

	public GameObject circlePiece;

	public override void Init() {
		instance = this;
	}

	public void HideCirclePiece() {
		circlePiece.SetActive (false);
	}
}

/*
 * Steps through a cup puzzle with puzzleState, which advances through taps and through Closeup4_2.
 * At 0 a tap opens closeup 2, and Closeup4_2 calls FillCup to reach 1. Further taps fade the
 * orange, then the cup top, then collect the cup as an inventory item.
 */
using UnityEngine;
using System;

public class Closeup4_1 : Closeup {
	public static Closeup4_1 instance;

	public GameObject emptyCup;
	public GameObject cupWithOrange;
	public GameObject orange;
	public GameObject cupTop;

	/// <summary>
	/// 0 waits for juice, 1 to 3 are tap steps, and 4 is finished; taps at 4 match no branch.
	/// </summary>
	public int puzzleState;

	public Closeup4_1() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
	}
	
	public override void Tapped (String tapId)
	{
		switch (tapId)
		{
			
		case "puzzle":
			if (puzzleState == 0) {
				level.OpenCloseup(2);
			}
			else if (puzzleState == 1) {
				Sounds.instance.Play("Woosh", 0.6f, true);
		
				Utils.Fade(orange, 0, 0.6f, 0);
				puzzleState++;
			}
			else if (puzzleState == 2) {
				Sounds.instance.Play("SnapClean", 0.6f, true);
				Utils.Fade(cupTop, 0, 0.6f, 0);
				puzzleState++;
			}
			else if (puzzleState == 3) {
				cupWithOrange.SetActive(false);
				// The item starts from the cup's world position converted to canvas coordinates.
				Inventory.instance.CollectItem("Level4CupOrange", Utils.WorldToCanvasPosition(cupWithOrange.transform.position), false);
				puzzleState++;
			}
			break;
		
		}
	}

	public void PutOrange() {

		orange.SetActive(true);


	}

	/// <summary>
	/// Called from Closeup4_2 once juice starts flowing; it is the only way past state 0.
	/// </summary>
	public void FillCup() {
		emptyCup.SetActive(false);
		puzzleState++;
	}
	


	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "panelDoor")
		{
			
			
		}
		
		
	}
	#endregion
}

/*
 * Guards the fly. The puzzle tap opens closeup 7 until Level4 calls OpenMe after the color puzzle.
 * OpenMe disables that tap, fades the cap, fades the flower a second later and enables the fly tap
 * area, which collects the fly item.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Closeup4_6 : Closeup {
	public static Closeup4_6 instance;
	public GameObject cap;
	public GameObject flower;
	public UseTarget flyTapArea;

	public Closeup4_6() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
		// The fly cannot be collected before OpenMe runs.
		flyTapArea.Enable(false, true);
	}
	
	public override void Tapped (String tapId)
	{
		switch (tapId)
		{
			
		case "puzzle":
			level.OpenCloseup(7);
			
			break;
		}
	}

	public void OpenMe() {
		Sounds.instance.Play("DoorCreack2", 0.5f, true);

		EnableTapArea("puzzle", false);
		Utils.Fade(cap, 0, 0.6f, 0);
		StartCoroutine(FadeFlower());

		flyTapArea.Enable(true, true);

	}

	private IEnumerator FadeFlower() {
		yield return new WaitForSeconds(1f);
		Utils.Fade(flower, 0f, 1f, 0);
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "panelDoor")
		{
			
			
		}

		if (component.gameObject.name == "flyTapArea")
		{
			
			// The flower's position is the item's starting point on the canvas.
			Inventory.instance.CollectItem("Level4Fly", Utils.WorldToCanvasPosition(flower.transform.position), false);

			component.Enable(false, true);
			
		}

	}
	#endregion
}

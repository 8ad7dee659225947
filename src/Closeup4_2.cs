/*
 * Juices an orange and reports to Closeup4_1. Tapping the orange area shows and enables the orange
 * rotator and tells Closeup4_1 to show its orange. Once the rotator reports a value above 1000,
 * the juice fades in and the cup is filled. Two chained two-second coroutines then fade the juice
 * out and reopen closeup 1.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Closeup4_2 : Closeup {
	public static Closeup4_2 instance;
	public Rotator orange;
	public GameObject juice;
	public UseTarget orangeTapArea;

	public bool haveJuice;

	public Closeup4_2() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
	}
	
	public override void Tapped (String tapId)
	{
		switch (tapId)
		{
			
		case "door":
			break;
		}
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "orangeObj")
		{
			// haveJuice prevents a second flow if the rotator keeps reporting.
			if (value > 1000 && !haveJuice) {
				StartJuiceFlow();
				component.Enable(false, true);
			}
			
		}

		if (component.gameObject.name == "orangeTapArea") {
			component.Enable(false, true);
			orange.gameObject.SetActive(true);
			orange.Enable(true, true);
			Closeup4_1.instance.PutOrange();
		}
	}

	private void StartJuiceFlow() {
		Sounds.instance.Play("WaterPour", 0.6f, true);
		// Set to opaque white before FadeFrom so the fade-in starts from a visible sprite.
		Color juiceColor = Color.white;
		juiceColor.a = 1f;
		juice.GetComponent<SpriteRenderer>().color = juiceColor;
		haveJuice = true;
		Utils.FadeFrom(juice, 0f, 2f, 0f);
		StartCoroutine(RemoveJuice());
		Closeup4_1.instance.FillCup();
	}

	private IEnumerator RemoveJuice() {

		yield return new WaitForSeconds(2f);


		// Started before the fade-out, so the closeup switch comes two seconds after the fade
		// begins, four seconds after the flow.
		StartCoroutine(OpenPrevCloseup());
		Utils.Fade(juice, 0f, 2f, 0f);
		
	}

	private IEnumerator OpenPrevCloseup() {

		yield return new WaitForSeconds(2f);
		Sounds.instance.Play("whooshShort", 0.6f, true);
		level.OpenCloseup(1);
	}
	#endregion
}

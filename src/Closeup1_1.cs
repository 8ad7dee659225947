/*
 * Runs the first closeup. Its door tap area stays off until the panelDoor component acts, then
 * turns on after a short delay and opens closeup 5. PuzzleComplete turns the light off and shuts
 * the door area again. SetPanel shows one panel of the array, and Closeup1_5 calls it through the
 * static instance.
 */
using UnityEngine;
using System.Collections;

public class Closeup1_1 : Closeup
{
	public static Closeup1_1 instance;
	public GameObject[] panels;
	public GameObject light;
	
	public override void Init ()
	{
		instance = this;
		EnableTapArea("door", false);
		SetPanel(0);
	}
	
	public override void Tapped (string tapId) {
		switch(tapId){
			case "door":
				level.OpenCloseup(5);
				break;
		}
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "") {
		if(component.gameObject.name == "panelDoor"){
			StartCoroutine(EnablePuzzle());
		}
	}
	
	IEnumerator EnablePuzzle(){
		yield return new WaitForSeconds(0.2f);
		EnableTapArea("door", true);
	}
	
	public void PuzzleComplete(){
		light.SetActive(false);
		EnableTapArea("door", false);
	}
	
	/// <summary>
	/// Every panel is hidden first, so one panel is left active. index must lie within panels, or
	/// the call throws after the others are already hidden.
	/// </summary>
	public void SetPanel(int index){
		for(int i = 0; i < panels.Length; i++){
			panels[i].SetActive(false);
		}
		panels[index].SetActive(true);
	}
	
	public override void Open () {
		
	}
	
	public override void Close () {
	
	}

}

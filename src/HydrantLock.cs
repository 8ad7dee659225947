/*
 * Slot for a wheel item in the hydrant pipe puzzle. Clicking an empty slot with any of the four
 * Room11Wheel items selected places the wheel and asks the Closeup11_11 owner to recompute flow.
 * Clicking a filled slot hands the wheel back through CollectHydrant and hides its pipes. In each
 * pipe entry, the first child is the part that is shown or hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class HydrantLock : MonoBehaviour {
	public Closeup11_11 main;
	public bool hasHydrant;
	public string itemName;
	private int intemIndex;
	public bool hasWater;
	public bool sourceIsActive;
	public List<GameObject> sources = new List<GameObject>();
	public bool isInitialSection;
	public GameObject[] forwardPipesArr;
	public GameObject[] backwardPipesArr;
	public GameObject alternativeSource;
	private Vector3 hydrantPos;

	void OnMouseDown(){
		if (hasHydrant){
			hasHydrant = false;
			Reset();
			main.CollectHydrant(hydrantPos, itemName);
			return;
		}
		string item = Inventory.instance.GetSelectedItemType();
		if (item == "Room11Wheel1" || item == "Room11Wheel2" || item == "Room11Wheel3" || item == "Room11Wheel4"){
			hasHydrant = true;
			itemName = item;
			main.OnHydrantClick(item, hydrantPos);
			main.UpdateFlow();
			CheckForAlternativeSource(true);
		}
	}
	public void Reset(){
		// This runs before sourceIsActive is cleared, and CheckForAlternativeSource returns at
		// once while that flag is true, so backward pipes are hidden here only if the source was
		// already inactive.
		CheckForAlternativeSource(false);
		sourceIsActive = false;
		HidePipes();
		main.UpdateFlow();
	}
	public void HidePipes(){
		int count = forwardPipesArr.Length;
		GameObject pipe;
		for (int i=0; i<count; i++){
			pipe = forwardPipesArr[i].gameObject.transform.GetChild(0).gameObject;
			pipe.SetActive(false);
		}
		main.CleanInactive();
	}
	public void ActivateBackwardPipes(bool toggle){
		if (!hasHydrant) return;
		Debug.Log(toggle);
		int count = backwardPipesArr.Length;
		GameObject pipe;
		for (int i=0; i<count; i++){
			pipe = backwardPipesArr[i].gameObject.transform.GetChild(0).gameObject;
			pipe.SetActive(toggle);
		}
	}
	public void CheckForAlternativeSource(bool toggle){
		if (sourceIsActive) return;
		if (alternativeSource != null && alternativeSource.activeSelf || (alternativeSource != null && !toggle)){
			int count = backwardPipesArr.Length;
			GameObject pipe;
			for (int i=0; i<count; i++){
				pipe = backwardPipesArr[i].gameObject.transform.GetChild(0).gameObject;
				pipe.SetActive(toggle);
			}
		}
	}
	void Start() {
		hydrantPos = transform.position;
	}
}

/*
 * Handles the box shelf. Each box tap fades the next of four boxes in child order; after the
 * fourth, the hint shows and the tap is disabled. The puzzle tap opens closeup 7 until OnBoxUnlock
 * opens the box and reveals the cog mold.
 */
using UnityEngine;

public class Closeup12_6 : Closeup {
	
	
	public static Closeup12_6 instance;
	public GameObject boxes;
	public GameObject hint;
	public GameObject boxClosed;
	public GameObject boxOpen;
	public GameObject cogMold;
	bool boxUnlocked;

	 int counter;
	
	
	public override void Init(){
		
		instance = this;
		
	}
	
	
	
	public override void Tapped(string tapId){
		
		
		switch (tapId){
		
		case "puzzleTap":
			
			if(!boxUnlocked){
				
				level.OpenCloseup(7);
				
			}
			
			break;

		case "boxTap":

			RemoveBox();

			break;

		}
		

	}

	void RemoveBox(){

		// counter indexes the boxes parent's children; the tap is disabled at 4, so the index
		// stays within the first four.
		GameObject box = boxes.transform.GetChild (counter).gameObject;		
		Utils.Fade (box, 0, 0.6f);
		Sounds.instance.Play("Fabric2");

		counter ++;

		if(counter == 4){

			hint.SetActive(true);
			EnableTapArea ("boxTap", false);

		}

	}
	
	
	public void OnBoxUnlock(){
		
		
		cogMold.SetActive(true);
		boxOpen.SetActive(true);
		Utils.Fade (boxClosed, 0, 0.6f);
		boxUnlocked = true;

		Sounds.instance.Play("SnapWoosh");

		
	}
	
	
}

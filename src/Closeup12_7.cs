/*
 * Runs a pairs-matching lock. UpdateSelection receives each picked slider. On the second pick, all
 * slider colliders are disabled and the two LockSlider ids are compared. A matching pair stays
 * put, and a mismatched pair is reset after one second. Eight matches unlock the box.
 */
using UnityEngine;

public class Closeup12_7 : Closeup {
	
	
	public static Closeup12_7 instance;
	public GameObject sliders;
	GameObject selected1;
	GameObject selected2;
	int counter;
	int slidersMatched;
	
	
	public override void Init(){
		
		instance = this;
		
	}
	
	
	public void UpdateSelection(GameObject target){
		
		
		// counter is 0 before the first pick and 1 after it; it returns to 0 only after a match or
		// a reset.
		if(counter == 0){
			
			selected1 = target;
			counter ++;
			
		}else{
			
			selected2 = target;
			// With the colliders disabled, no more picks are possible until the pair is resolved.
			ToggleSliders(false);
			CheckForMatch();			
			
		}
		
		
	}
	
	
	
	void CheckForMatch(){

		Debug.Log (selected1.GetComponent<LockSlider> ().id + " ," + selected2.GetComponent<LockSlider> ().id);
		
		if (selected1.GetComponent<LockSlider> ().id == selected2.GetComponent<LockSlider> ().id){
			
			OnItemMatched ();
			
		}else{
			
			// The one second delay keeps the mismatched pair visible before both are reset.
			Invoke("ResetSliders", 1);
			
		}

		
	}
	
	
	void OnItemMatched(){

		Sounds.instance.Play("Spring");
		
		slidersMatched ++;
		
		selected1 = null;
		selected2 = null;
		
		ToggleSliders(true);
		counter = 0;
		
		ToggleSliders(true);
		
		CheckComplete();
		
	}
	
	
	
	void ResetSliders(){
		
		selected1.GetComponent<LockSlider> ().Reset();
		selected2.GetComponent<LockSlider> ().Reset();
		
		selected1 = null;
		selected2 = null;
		
		counter = 0;
		ToggleSliders(true);
		
	}
	
	
	void CheckComplete(){
		
		// Eight matched pairs are required; the colliders are then disabled so nothing else can be
		// picked.
		if(slidersMatched == 8){
			
			ToggleSliders(false);
			level.CloseupAction("boxUnlocked");		
			Sounds.instance.Play("SnapClean");

		}
		
	}
	
	
	void ToggleSliders(bool toggle){
		
		// Every child of sliders needs a BoxCollider2D.
		int numSliders = sliders.transform.childCount;
		
		for(int i = 0; i < numSliders; i++){
			
			
			GameObject target = sliders.transform.GetChild(i).gameObject;
			target.GetComponent<BoxCollider2D>().enabled = toggle;
			
		}
		
	}
	
	
}

/*
 * Runs the pressure valves. Dragging a handle toggles its Rotator. Every tenth component action
 * compares each handle angle with its target, and each matched valve fades its smoke. When all
 * three match, the rotators are disabled, the check stops, and the level is told one second later.
 * UpdateChild eases the smoke alpha each frame and passes the flags to Closeup12_8.
 */
using UnityEngine;

public class Closeup12_9 : Closeup {

	public static Closeup12_9 instance;
	public GameObject handles;
	/// <summary>
	/// Target z angles in degrees for the three handles, matched within tolerance.
	/// </summary>
	float[] correctRotations;
	float[] currentRotations;
	bool[] correct = new bool[3];
	public Rotator[] rotators;
	public  GameObject[] smoke;

	/// <summary>
	/// Smoke alpha per valve; each frame the current values move toward the targets.
	/// </summary>
	float[] targetAlpha;
	float[] currentAlpha;
	
	float fullAlpha = 0.6f;
	
	int tolerance = 20;
	
	
	int counter;
	
	bool pressurePuzzleComplete;

	public override void Init(){
		
		instance = this;		
		
		correctRotations = new float[]{100, 260, 330};
		currentRotations = new float[3];
		
		targetAlpha = new float[]{fullAlpha, fullAlpha, fullAlpha, fullAlpha};
		currentAlpha = new float[]{fullAlpha, fullAlpha, fullAlpha, fullAlpha};		
		
	}
	
	
	public override void Tapped(string tapId){
		
		
		
	}
	
	
	public override void ComponentAction(BaseComponent component, float value, string action = ""){
		
		
		
		if (action == "startDrag"){

			Sounds.instance.Play("Click", 0.3f);
			component.GetComponent<Rotator>().doUpdate = true;
			
		}
		
		if (action == "release"){

			float r = component.gameObject.transform.rotation.eulerAngles.z;
			component.GetComponent<Rotator>().doUpdate = false;		

			Sounds.instance.Play("whooshDeep", 0.6f);

		
		}
		
		
		// Every action of any kind is counted, so the check runs once per ten calls.
		counter++;
		
		if(counter == 10){
			
			counter = 0;
			CheckComplete();
			
		}
		
		
	}
	
	
	
	void CheckComplete(){
		
		if (pressurePuzzleComplete) return;
		
		// The handles parent may have at most three children, since the rotation and flag arrays
		// each hold three entries.
		int numHandles = handles.transform.childCount;
		
		correct[0] = false;
		correct[1] = false;
		correct[2] = false;
		
		for (int i = 0; i < numHandles; i++){
			
			GameObject handle = handles.transform.GetChild(i).gameObject;
			
			float z = handle.transform.rotation.eulerAngles.z;
			currentRotations[i] = z;
			
			// A difference of up to 20 degrees passes; for example, handle 0 passes anywhere from
			// 80 to 120.
			if(Mathf.Abs(currentRotations[i] - correctRotations[i]) <= tolerance){
				
				correct[i] = true;
				
			}
			
			
			targetAlpha[i] = (correct[i])? 0 : fullAlpha;
			
		}
		
		
		
		
		
		if (correct[0] && correct[1] && correct[2]){
			
			for(int i = 0; i < rotators.Length; i++){
				
				rotators[i].Enable(false, true);
				
			}
			
			
			pressurePuzzleComplete = true;

			Sounds.instance.Play("Airburst", 0.6f);
			Invoke("PuzzleComplete", 1);
			
			
			// Calls UpdateChild directly once, so the smoke and Closeup12_8 reflect the final
			// flags right away.
			UpdateChild ();
			
		}
		
		
	}
	
	
	public override void UpdateChild(){
		
		for (int i = 0; i < targetAlpha.Length; i++){
			
			// Each frame closes 1/14 of the gap: going from 0.6 toward 0, the alpha is about 0.557
			// after one frame.
			currentAlpha[i] += (targetAlpha[i] - currentAlpha[i])/14;			
			
		}
		

		
		// Valve 1 controls smokes 1 and 2, the same mapping Closeup12_8 uses.
		Utils.SetGameObjectSpriteAlpha(smoke[0], currentAlpha[0]);
		Utils.SetGameObjectSpriteAlpha(smoke[1], currentAlpha[1]);
		Utils.SetGameObjectSpriteAlpha(smoke[2], currentAlpha[1]);
		Utils.SetGameObjectSpriteAlpha(smoke[3], currentAlpha[2]);

		Closeup12_8.instance.UpdateSmoke(correct);
		
	}
	
	void PuzzleComplete(){
		
		level.CloseupAction("pressurePuzzleComplete");		
		
	}

	

}

/*
 * Level controller that turns closeup events into scene changes, several of them delayed through
 * Invoke by method name, and runs the ending light show. The light show chains iTween completion
 * callbacks on the last light. The white layer blinks with pauses taken from blinkSequence, then
 * hands over to a fast red layer, which after ten completions hands back to the white layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level11 : Level {
	public GameObject drawerClosed;
	public GameObject safeClosed;
	public GameObject sheet1;
	public GameObject sheet2;
	public GameObject hintLight;
	public GameObject lightEnd;
	public GameObject lightButton;
	public GameObject bars;
	public GameObject exitDoor;
	public GameObject[] lights;
	private float[] blinkSequence;
	private bool offToggle = true;
	private int counter;
	private int skipCounter;
	
	public override void InitLevel () {
		levelId = 11;
		// Pause lengths in seconds, used by PauseTweenInit one per pause; eight pauses make one
		// white cycle.
		blinkSequence = new float[]{2.2f, 0.4f, 0.4f, 2.2f, 2.2f, 0.4f, 0.4f, 2.2f};
	}
	public override void CloseupAction (string action){
		switch(action){
		case "DoorUnlocked":
			Invoke("OnDoorUnlocked", 1f);
			break;
		case "keyPlaced":
			Closeup11_6.instance.OnKeyPlaced();
			break;
		case "drawerOpen":
			Invoke("OnDrawerOpen", 1f);
			break;
		case "sheet1":
			sheet1.SetActive(false);
			break;
		case "sheet2":
			sheet2.SetActive(false);
			break;
		case "safeUnlocked":
			Invoke("OnSafeUnlocked", 1f);
			break;
		case "lightPuzzleComplete":
			Invoke("LightPuzzleComplete", 2.5f);
			break;
		case "barsUnlocked":
			bars.SetActive(false);
			OpenCloseup(3);
			OnComputerPuzzle3();
			Closeup11_3.instance.AnimateBars();
			break;
		case "computerPuzzle2":
			OnComputerPuzzle2();
			break;
		}
	}
	public void LightPuzzleComplete(){
		OpenMainCamera();
		lightButton.SetActive(false);
		StartLightSequence();
		StartRedLightSequence();
	}
	private void StartLightSequence(){
		int count = lights.Length;
		GameObject blackLight, whiteLight;
		for (int i=0; i<count; i++){
			blackLight = lights[i].transform.GetChild(0).gameObject;
			whiteLight = lights[i].transform.GetChild(1).gameObject;

			blackLight.SetActive(false);
			whiteLight.SetActive(true);

			Hashtable properties = new Hashtable();
			properties.Add("alpha", 0);
			properties.Add("time", 0.25f);
			properties.Add("delay", 0.4f);
			properties.Add("looptype", iTween.LoopType.pingPong);
			// Only the last light reports completion, so the callbacks fire once for the whole set
			// instead of once per light.
			if (i == count - 1){
				properties.Add("oncomplete", "PauseTweenInit");
				properties.Add("oncompletetarget", gameObject);
			}
			iTween.FadeFrom(whiteLight, properties);
		}
	}
	private void StartRedLightSequence(){
		int count = lights.Length;
		GameObject blackLight;
		for (int i=0; i<count; i++){
			blackLight = lights[i].transform.GetChild(0).gameObject;
			blackLight.SetActive(true);
			
			Hashtable properties = new Hashtable();
			properties.Add("alpha", 0);
			properties.Add("time", 0.15f);
			properties.Add("looptype", iTween.LoopType.pingPong);
			if (i == count - 1){
				properties.Add("oncomplete", "StartNewSequence");
				properties.Add("oncompletetarget", gameObject);
			}
			iTween.FadeFrom(blackLight, properties);
			// The red layer is set up paused; PauseTweenInit resumes it after the white cycle.
			iTween.Pause(blackLight);
		}
	}
	/// <summary>
	/// offToggle alternates between calls, so only every second completion takes a pause. Starting
	/// true, call 1 pauses 2.2s (counter 1), call 2 does nothing and call 3 pauses 0.4s. Once
	/// counter reaches 8, the next call pauses the white layer and resumes the red one instead.
	/// </summary>
	void PauseTweenInit(){

		if (counter == blinkSequence.Length){
			counter = 0;
			GameObject blackLight, whiteLight;
			int count =  lights.Length;
			for (int i=0; i<count; i++){
				blackLight = lights[i].transform.GetChild(0).gameObject;
				whiteLight = lights[i].transform.GetChild(1).gameObject;
				iTween.Pause(whiteLight);
				iTween.Resume(blackLight);
			}
			offToggle = !offToggle;
			return;
		}
		if (offToggle){
			float time = blinkSequence[counter];
			counter++;
			StartCoroutine(PauseTween(time));		
		}
		offToggle = !offToggle;
	}
	IEnumerator PauseTween(float waitTime){
		int count = lights.Length;
		GameObject whiteLight;

		for (int i=0; i<count; i++){
			whiteLight = lights[i].transform.GetChild(1).gameObject;
			iTween.Pause(whiteLight);
		}
		yield return new WaitForSeconds(waitTime);
		for (int i=0; i<count; i++){
			whiteLight = lights[i].transform.GetChild(1).gameObject;
			iTween.Resume(whiteLight);
		}
	}
	void StartNewSequence(){
		// The first nine red completions are ignored; the tenth pauses red and, after one second,
		// resumes the white layer.
		if (skipCounter < 9){
			skipCounter++;
			return;
		}
		StartCoroutine(DelayedStart(1f));
	}
	IEnumerator DelayedStart(float waitTime){
		int count = lights.Length;
		GameObject blackLight, whiteLight;
		
		for (int i=0; i<count; i++){
			blackLight = lights[i].transform.GetChild(0).gameObject;
			iTween.Pause(blackLight);
		}
		// Cleared before the wait so the next red phase again counts from zero.
		skipCounter = 0;
		yield return new WaitForSeconds(waitTime);
		for (int i=0; i<count; i++){
			whiteLight = lights[i].transform.GetChild(1).gameObject;
			iTween.Resume(whiteLight);
		}
	}
	/// <summary>
	/// Each of these three runs through Invoke, one second after CloseupAction receives its event.
	/// </summary>
	void OnSafeUnlocked(){
		safeClosed.SetActive(false);
		Closeup11_6.instance.OnSafeUnlocked();
		OpenCloseup(6);
	}
	void OnDrawerOpen(){
		OpenCloseup(6);
		drawerClosed.SetActive(false);
		Closeup11_6.instance.OnDrawerOpen();
	}
	void OnDoorUnlocked(){
		exitDoor.SetActive(false);
		OpenCloseup(3);
		Closeup11_3.instance.OnUnlockComplete();
	}
	void OnComputerPuzzle2(){
		Closeup11_1.instance.OnComputerPuzzle2();
	}
	void OnComputerPuzzle3(){
		Closeup11_1.instance.OnComputerPuzzle3();
	}
}

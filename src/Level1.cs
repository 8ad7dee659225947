/*
 * Level one's script reacts to closeup reports in CloseupAction. Pulling the lever drains the
 * water, repairs the generator after two seconds and unlocks closeup 3, then closeup 4 after 2.5
 * s. Other actions hide solved parts, swap the panel art and cut the electricity, which also
 * unlocks Closeup1_3's metal slider.
 */
using UnityEngine;
using System.Collections;


public class Level1 : Level
{
	public GameObject water;
	public ParticleSystem sparks1;
	public ParticleSystem sparks2;
	public GameObject greenLight;
	public GameObject metalSliders;
	public GameObject lever;
	public GameObject panelClosed;
	public GameObject panelOpen;
	public GameObject door;
	public GameObject light;
	public GameObject rotateHandle;
	public GameObject[] electricityEffects;
	
	public override void InitLevel ()
	{
		levelId = 1;
		rotateHandle.SetActive(false);
		// Start has just shown the main view, which turned the tap areas on, so this switches them
		// back off.
		EnableTapAreas(false);
		EnableCloseup(4, false);
	}
	
	public override void CloseupAction (string action) {

		switch(action){
			case "leverPulled":
				OpenMainCamera();
				DrainWater();
				StartCoroutine(FixGenerator());
				// The lever object in the main view is moved to its pulled position.
				lever.transform.position = new Vector3(lever.transform.position.x, -1.96f, lever.transform.position.z);
				EnableCloseup(3, true);
				break;
			case "metalSlidersComplete":
				metalSliders.SetActive(false);
				break;
			case "rotateHandlePut":
				rotateHandle.SetActive(true);
				break;
			case "doorOpened":
				door.SetActive(false);
				break;
			case "panelsUpdate":
				// The panel art shows open only at state 4, after gearRound acts in Closeup1_6.
				if(Closeup1_6.instance.panelState > 3){
					panelClosed.SetActive(false);
					panelOpen.SetActive(true);
				}else{
					panelClosed.SetActive(true);
					panelOpen.SetActive(false);
				}
				break;
			case "turnElectricityOff":
				// The light goes dark and ambient sounds stop for good, since nothing here
				// restarts them.
				light.SetActive(false);
				TurnElectricityOff();
				StopAmbientSounds();
				break;
		}
	}
	
	void TurnElectricityOff(){
		for(int i = 0; i < electricityEffects.Length; i++){
			electricityEffects[i].SetActive(false);
		}
		// This unlocks the first metal slider in Closeup1_3.
		Closeup1_3.instance.TurnElectricityOff();
	}
	
	IEnumerator FixGenerator(){
		yield return new WaitForSeconds(2);
		sparks1.gameObject.SetActive(false);
		sparks2.gameObject.SetActive(false);
		greenLight.SetActive(true);
		// The green light is shown before fading in, since a fade on an inactive object would not
		// be visible.
		Utils.FadeFrom(greenLight, 0, 10, 0);
	}
	
	void DrainWater(){
		Hashtable moveEffect = new Hashtable();
		moveEffect.Add("y", -2.89f);
		moveEffect.Add("time", 4f);
		moveEffect.Add("delay", 0.5f);
		iTween.MoveTo(water, moveEffect);
		Utils.Fade(water, 0, 5, 0.5f);
		//turn on gen
		Sounds.instance.Play("PowerUp", 0.65f);
		// Steam follows 1.5 s after the power-up sound, and closeup 4 unlocks at 2.5 s.
		Invoke("SteamSound", 1.5f);
		Invoke("UnlockFloor", 2.5f);
	}
	
	private void UnlockFloor(){
		EnableCloseup(4, true);
	}
	
	private void SteamSound(){
		Sounds.instance.Play("TrainSteam", 0.25f);
	}

	
}

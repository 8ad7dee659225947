/*
 * Runs the cog puzzle. Placing the cog from the inventory starts the rotator and cover animations
 * and arms the puzzle; after that, three sliders each turn one cog. Sliders 2 and 3 only drive
 * their cogs while the previous cog is in its range. Every frame, UpdateChild turns active cogs
 * back, drifts the button cover, and repositions the rods. If any cog that entered its range
 * leaves it, all cogs and the cover tween back to the start. Once cog 3 pushes the cover left of x
 * 1.45, the button tap is enabled, and tapping it reports the main door unlocked.
 */
using UnityEngine;

public class Closeup12_2 : Closeup {

	public static Closeup12_2 instance;
	public GameObject cover;
	public GameObject rotator;
	public GameObject cogMain;
	public GameObject buttonCover;

	public GameObject[] buttons;
	public GameObject cogs;
	GameObject cog1;
	GameObject cog2;
	GameObject cog3;
	public GameObject rod1;
	public GameObject rod2;

	bool zone1Active;
	bool zone2Active;
	bool zone3Active;

	/// <summary>
	/// Set once a cog has entered its range; CheckRollBack uses it to detect the cog leaving that
	/// range again, which triggers a full reset.
	/// </summary>
	bool zone1RollingBack;
	bool zone2RollingBack;
	bool zone3RollingBack;
	bool buttonActive;

	/// <summary>
	/// Degrees per second that active cogs turn back (positive z), against the 250 degrees per
	/// second that a dragged slider turns them forward.
	/// </summary>
	float backSpeed = 63;
	bool puzzleStarted;
	bool puzzleIsResetting;

	/// <summary>
	/// Start position of the button cover, captured in Init; ResetCogs tweens the cover back to
	/// posX, and UpdateChild holds it at posY.
	/// </summary>
	float posX;
	float posY;



	/// <summary>
	/// Pivot points for the rods: index 0 for rod1, which follows cog1, and index 1 for rod2, which
	/// follows cog3.
	/// </summary>
	public Vector3[] rodStartPosition;


	public override void Init(){

		instance = this;

		EnableTapArea("buttonTap", false);
		posX = buttonCover.transform.position.x;
		posY = buttonCover.transform.position.y;

		// The cogs parent needs at least three children, and their order decides which slider
		// drives which cog.
		cog1 = cogs.transform.GetChild(0).gameObject;
		cog2 = cogs.transform.GetChild(1).gameObject;
		cog3 = cogs.transform.GetChild(2).gameObject;




	}
	
	
	public override void Tapped(string tapId){

		switch (tapId){
		case "cogTap":

			PlaceCog();

			break;

		case "buttonTap":

			PuzzleComplete();

			break;

		}

	}


	public override void ComponentAction(BaseComponent component, float value, string action = ""){

		// Slider input is ignored until PlaceCog sets puzzleStarted.
		if (!puzzleStarted) return;

		if (action == "startDrag"){

			component.GetComponent<Slider>().doUpdate = true;

		}

		if (action == "release"){

			component.GetComponent<Slider>().doUpdate = false;


		}else{


			// Every action other than release, startDrag included, turns the matching cog by one
			// frame's step.
			UpdateCogs(component.name);

		}
	

	}

	void UpdateCogs(string buttonName){

		if (buttonName == "button1"){

			// Subtracts 250 degrees per second from the z angle; eulerAngles reads back in 0 to
			// 360, so the angle wraps: a z of 5 minus 10 is read next frame as 355.
			cog1.transform.rotation = Quaternion.AngleAxis(cog1.transform.rotation.eulerAngles.z- 250 * Time.deltaTime , Vector3.forward);	

		}else if (buttonName == "button2"){

			// Cog 2 only turns while cog 1 is in its range, so the cogs must be wound in order.
			if(zone1Active){

				cog2.transform.rotation = Quaternion.AngleAxis(cog2.transform.rotation.eulerAngles.z- 250 * Time.deltaTime , Vector3.forward);	

			}

		}else if (buttonName == "button3"){

			if(zone2Active){
				
				cog3.transform.rotation = Quaternion.AngleAxis(cog3.transform.rotation.eulerAngles.z- 250 * Time.deltaTime , Vector3.forward);	
				// Cog 3 also pushes the cover left at 2.5 units per second, faster than the 0.77
				// units per second it drifts back in UpdateChild.
				buttonCover.transform.position = new Vector3(buttonCover.transform.position.x - 2.5f * Time.deltaTime , buttonCover.transform.position.y, 0);
			
			}

		}

	}


	public override void UpdateChild(){


		// Ranges are refreshed before rollback, so a cog that has just left its range triggers a
		// reset in the same frame.
		CheckRanges ();
		CheckRollBack ();


		if(zone1Active) cog1.transform.rotation = Quaternion.AngleAxis(cog1.transform.rotation.eulerAngles.z + backSpeed * Time.deltaTime, Vector3.forward);
		if(zone2Active) cog2.transform.rotation = Quaternion.AngleAxis(cog2.transform.rotation.eulerAngles.z + backSpeed * Time.deltaTime, Vector3.forward);
		if(zone3Active) {

			cog3.transform.rotation = Quaternion.AngleAxis(cog3.transform.rotation.eulerAngles.z + backSpeed * Time.deltaTime, Vector3.forward);
			// The cover drifts right only while cog 3 is in range, so button 3 must keep winding
			// to hold it left of 1.45.
			buttonCover.transform.position = new Vector3(buttonCover.transform.position.x + 0.77f * Time.deltaTime , posY, 0);
			UpdateUnlockButton();

		}

		// Each rod sits on a circle of radius 0.18 around its pivot. For rod1 the cog angle is
		// offset by -90 degrees, so cog angle 90 puts the rod at pivot plus (0.18, 0) and angle
		// 180 at pivot plus (0, 0.18).
		float radius = 0.18f;
		float rad = (cog1.transform.localEulerAngles.z - 90) * Mathf.Deg2Rad;
		float x = (float)(rodStartPosition[0].x + System.Math.Cos(rad) * radius);
		float y = (float)(rodStartPosition[0].y + System.Math.Sin(rad) * radius);

		rod1.transform.localPosition = new Vector3(x, y, 0);

		rad = (cog3.transform.localEulerAngles.z) * Mathf.Deg2Rad;
		x = (float)(rodStartPosition[1].x + System.Math.Cos(rad) * radius);
		y = (float)(rodStartPosition[1].y + System.Math.Sin(rad) * radius);
		
		rod2.transform.localPosition = new Vector3(x, y, 0);


	}


	void CheckRanges(){

		// Ranges are in degrees with open ends: zone 1 is 100 to 360, so a cog at 0 is outside;
		// zone 2 is 140 to 320 and zone 3 is 180 to 272.
		zone1Active = (cog1.transform.rotation.eulerAngles.z > 100 && cog1.transform.rotation.eulerAngles.z < 360);
		zone2Active = (cog2.transform.rotation.eulerAngles.z > 140 && cog2.transform.rotation.eulerAngles.z < 320);
		zone3Active = (cog3.transform.rotation.eulerAngles.z > 180 && cog3.transform.rotation.eulerAngles.z < 272);

		if(zone1Active) zone1RollingBack = true;
		if(zone2Active) zone2RollingBack = true;
		if(zone3Active) zone3RollingBack = true;


	}


	void UpdateUnlockButton(){
	
		// At exactly 1.45 neither branch runs and the button keeps its state; buttonActive keeps
		// the tap area from being toggled every frame.
		if (buttonCover.transform.position.x < 1.45f){

			if (!buttonActive){

				buttonActive = true;
				EnableTapArea("buttonTap", true);
			
			}

		}else if (buttonCover.transform.position.x > 1.45f){

			if (buttonActive){

				buttonActive = false;
				EnableTapArea("buttonTap", false);

			}

		}

	}



	void CheckRollBack(){

		// Each test uses this frame's ranges, so any cog leaving its zone after entering resets
		// all three, and ResetCogs can run up to three times in one frame.
		if (zone1RollingBack){
			if (!zone1Active) ResetCogs();
		} 
		if (zone2RollingBack){
			if (!zone2Active) ResetCogs();
		} 
		if (zone3RollingBack){
			if (!zone3Active) ResetCogs();
		}


	}	



	void ResetCogs(){

		ToggleButtons (false);

		// The flag keeps the sound from replaying until the cover tween's ResetComplete callback
		// clears it.
		if(!puzzleIsResetting){
			puzzleIsResetting = true;
			Sounds.instance.Play("MechSound3"); 
		} 


		for(int i = 0; i < 3; i++){
		
			// Each cog tweens to z 0 over 0.25 seconds, which lies outside all three ranges.
			iTween.RotateTo(cogs.transform.GetChild(i).gameObject, iTween.Hash("z", 0, "time", 0.25f, "easeType", iTween.EaseType.easeInOutCubic));

		}


		iTween.MoveTo(buttonCover, iTween.Hash ("x", posX, "time", 0.25f, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "ResetComplete", "oncompletetarget", gameObject));

		zone1RollingBack = false;
		zone2RollingBack = false;
		zone3RollingBack = false;
		buttonActive = false;
		EnableTapArea("buttonTap", false);


	}


	void ResetComplete(){

		puzzleIsResetting = false;

	}

	void ToggleButtons(bool toggle){
	

		for(int i=0; i<3; i++){

			buttons[i].GetComponent<Slider>().doUpdate= toggle;

		}


	}


	void PlaceCog(){

		// Acts only when the cog is the selected inventory item; the item is removed, and the door
		// lock opens one second later.
		if(Inventory.instance.GetSelectedItemType() == "Room12Cog"){
			
			cogMain.SetActive(true);
			Invoke ("OpenDoorLock", 1f);
			Sounds.instance.Play("MechSound1", 0.6f);
			Closeup12_1.instance.UnlockPuzzle();

			puzzleStarted = true;

			Inventory.instance.RemoveItemOfType("Room12Cog");
			
		}

	}

	void OpenDoorLock(){

		StartRotator ();
		OpenCover ();

	}


	void StartRotator(){

		// Spins the rotator by 1040 degrees over three seconds.
		iTween.RotateAdd(rotator, iTween.Hash ("z", 1040, "time", 3f, "easeType", iTween.EaseType.easeInOutCubic));

	}

	void OpenCover(){

		Sounds.instance.Play("MechLever", 0.3f);
		// Slides the cover 6 units along x over 2.5 seconds, then sends EnablePuzzle to this
		// object.
		iTween.MoveBy(cover, iTween.Hash ("x", 6, "time", 2.5f, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "EnablePuzzle", "oncompletetarget", gameObject));


	}

	void InitPuzzle(){


	}

	void PuzzleComplete(){

		Sounds.instance.Play("LeverPulled");
		level.CloseupAction("mainDoorUnlocked");


	}

}

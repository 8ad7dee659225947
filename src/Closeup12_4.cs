/*
 * Runs the press machine. Solving the gears puzzle slides the small rotator out, after which the
 * belt can be placed. Lava and mold are placed by tapping with the matching item selected, and
 * steam arrives through ActivateSteam. With both belt and steam in, UpdateChild animates the press
 * line. Pulling the switch with all five parts in casts the key, moves it, and makes it
 * interactable; otherwise the switch springs back after half a second.
 */
using UnityEngine;

public class Closeup12_4 : Closeup {
	
	public static Closeup12_4 instance;
	public GameObject belt;
	public GameObject lavaBucket;
	public GameObject cogMold;
	public GameObject switchUp;
	public GameObject smallRotator;
	public GameObject bigRotator;
	public GameObject puzzleStart;
	public GameObject puzzleSolved;
	public GameObject key;

	public GameObject line;

	/// <summary>
	/// Set by SlideSmallRotatorOut; it allows belt placement and stops the gears puzzle closeup
	/// from opening.
	/// </summary>
	bool rotatorOut;

	bool hasBelt;
	bool hasLava;
	bool hasMold;
	bool hasSteam;
	bool pressStarted;
	bool hasKey;
	/// <summary>
	/// Position along the line from 0 to 1; speed eases toward targetSpeed.
	/// </summary>
	float progress;
	float speed;
	float targetSpeed;

	/// <summary>
	/// Local end points the line travels between.
	/// </summary>
	Vector3 lineStart = new Vector3(2.675f, -0.355f, 0);
	Vector3 lineEnd = new Vector3(2.87f, -0.421f, 0);

	Vector3 keyStart = new Vector3(-0.26f, 0.68f, 0);
	Vector3 keyEnd = new Vector3(6.59f, -1.57f, 0);



	
	public override void Init(){
		
		instance = this;
		
	}

	void AddItems(){

		Inventory.instance.CollectItem("Room12BucketFull", Utils.WorldToCanvasPosition(transform.position));
		Inventory.instance.CollectItem("Room12CogMold", Utils.WorldToCanvasPosition(transform.position));
		Inventory.instance.CollectItem("Room12HintCircles", Utils.WorldToCanvasPosition(transform.position));
	
	}


	public override void UpdateChild(){

		// With a target speed of 0, speed and progress stop updating, so the line freezes where it
		// is.
		if (targetSpeed == 0) return;

		// Speed closes 1/20 of the gap each frame: going from 0 toward 5, it is 0.25 after one
		// frame and 0.4875 after two.
		speed += (targetSpeed - speed)/20;

		progress += speed * Time.deltaTime;

		// Wraps to 0 past 1, so the line loops from start to end.
		if (progress > 1f) progress = 0;

		line.transform.localPosition = Vector3.Slerp(lineStart, lineEnd, progress);

	}


	public override void Tapped(string tapId){
		
		
		switch (tapId){

		case "puzzleTap":

			// The gears puzzle closeup opens only until the puzzle is solved, since solving sets
			// rotatorOut.
			if (!rotatorOut) level.OpenCloseup(5);

			break;

		case "beltTap":
		
			if (rotatorOut) PlaceBelt ();
			
			break;


		case "lavaBucket":

			PlaceLava ();

			break;
		
		case "moldTap":
			
			PlaceMold ();
			
			break;

		case "switch":

			TurnSwitch();

			break;

		}

		
		
		
		
	}




	/// <summary>
	/// Steam starts the big rotator at once. The small rotator, belt and press start here only if
	/// the belt is already in; PlaceBelt handles the other order.
	/// </summary>
	internal void ActivateSteam ()
	{
		hasSteam = true;
		bigRotator.GetComponent<SpriteAnim> ().Play ();

		Sounds.instance.Play("MachineTurnOn");


		if(hasBelt){

			smallRotator.GetComponent<SpriteAnim> ().Play ();
			belt.GetComponent<SpriteAnim> ().Play ();
			StartPress ();
		
		}
	}


	public void GearsPuzzleSolved(){

		puzzleStart.SetActive(false);
		puzzleSolved.SetActive(true);
		SlideSmallRotatorOut ();

		EnableTapArea ("puzzleTap", false);

	}



	void TurnSwitch(){

		// Once the key exists, the switch does nothing.
		if (hasKey) return;

		EnableTapArea ("switch", false);
		Utils.Fade (switchUp, 0, 0.4f);

		Sounds.instance.Play("LeverPulled", 0.4f);

		// All five parts must be in. On success the switch stays down until StopLine fades it back
		// up.
		if(hasSteam && rotatorOut && hasBelt && hasLava && hasMold){

			CreateKey();

		}else{

			Invoke ("TurnSwitchUp", 0.5f);

		}

	}

	public void TurnSwitchUp(){
		
		Utils.Fade (switchUp, 1f, 0.4f);
		EnableTapArea ("switch", true);

		Sounds.instance.Play("Click", 1f, false);

	}


	void CreateKey(){

		hasKey = true;

		Sounds.instance.Play("Lava1", 0.35f);
		
		// Lowers the bucket to local y 2.06 over one second, from the 2.63 it reached when placed.
		iTween.MoveTo (lavaBucket, iTween.Hash("isLocal", true, "y", 2.06f, "easeType", iTween.EaseType.easeOutQuad, "time" , 1f));		
		
		// Timed steps after the switch: press sound at 0.75 s, key movement starting at 2 s (1 s
		// invoke plus 1 s tween delay), key enabled at 2.6 s.
		Invoke ("PressSound", 0.75f);
		Invoke ("MoveLine", 1);
		Invoke ("EnableKey", 2.6f);


	}

	void MoveLine(){
	
		// Moves the key to local (3.64, -0.56) over 4.7 seconds after a 1 second delay, then calls
		// StopLine on this object.
		iTween.MoveTo (key, iTween.Hash("isLocal", true, "x", 3.64f, "y", -0.56f, "easeType", iTween.EaseType.linear, "time" , 4.7f, "delay", 1f, "oncomplete", "StopLine", "oncompletetarget", gameObject));		
	
	}

	void PressSound(){
	
		Sounds.instance.Play("MachineDoorOpen", 0.2f);

		
	}


	void StartPress(){
		
		pressStarted = true;
		// Speed approaches 5 progress units per second, so one pass of the line takes about 0.2
		// seconds.
		targetSpeed = 5;

	}

	public void StopLine(){
		
		targetSpeed = 0;

		Utils.Fade (switchUp, 1f, 0.4f);
		
		Sounds.instance.Play("MachinePressLight", 1f, false);

		bigRotator.GetComponent<SpriteAnim> ().Stop ();
		smallRotator.GetComponent<SpriteAnim> ().Stop ();
		belt.GetComponent<SpriteAnim> ().Stop ();

	}



	public void EnableKey(){

		key.GetComponent<Interactable> ().enabled = true;

	}




	void SlideSmallRotatorOut(){

		rotatorOut = true;

		Sounds.instance.Play("MechMovement", 0.6f);

		iTween.MoveTo (smallRotator, iTween.Hash("isLocal", true, "x", -1.225f, "y", -1.595, "easeType", iTween.EaseType.easeOutQuad, "time" , 3f));						

	}


	void PlaceBelt(){



		// Each placement method acts only with its matching item selected, disables its own tap
		// area so it cannot repeat, and removes the item.
		if(Inventory.instance.GetSelectedItemType() == "Room12Belt"){

			Sounds.instance.Play("SnapWoosh", 0.6f);
			
			EnableTapArea ("beltTap", false);
			
			belt.SetActive(true);
			hasBelt = true;
			
			Inventory.instance.RemoveItemOfType("Room12Belt");

			// If steam arrived first, placing the belt starts the machinery instead.
			if(hasSteam){
				
				smallRotator.GetComponent<SpriteAnim> ().Play ();
				belt.GetComponent<SpriteAnim> ().Play ();
				StartPress ();

			}
			

		}


	}


	void PlaceLava(){

		if(Inventory.instance.GetSelectedItemType() == "Room12BucketFull"){

			Sounds.instance.Play("Lava1", 0.35f);

			EnableTapArea ("lavaBucket", false);

			// Raises the bucket to local y 2.63; CreateKey later lowers it to 2.06.
			iTween.MoveTo (lavaBucket, iTween.Hash("isLocal", true, "y", 2.63f, "easeType", iTween.EaseType.easeOutQuad, "time" , 1.5f));

			hasLava = true;

			Inventory.instance.RemoveItemOfType("Room12BucketFull");
			
			
		}
		
		
	}	
	

	void PlaceMold(){
		
		
		
		if(Inventory.instance.GetSelectedItemType() == "Room12CogMold"){

			Sounds.instance.Play("Use", 0.6f);

			EnableTapArea ("moldTap", false);

			cogMold.SetActive(true);
			hasMold = true;
			Inventory.instance.RemoveItemOfType("Room12CogMold");

			// The mold starts moving 0.25 s after it appears and takes 3 seconds to reach local
			// (-0.88, 2.7).
			Invoke("AnimateMold", 0.25f);

		}
		


	}
	

	void AnimateMold(){

		Sounds.instance.Play("MachineDoorOpen", 0.2f);

		iTween.MoveTo(cogMold, iTween.Hash("x", -0.88f, "y", 2.7f, "isLocal", true, "time", 3f, "easeType", iTween.EaseType.easeInQuad));
				
	}




}

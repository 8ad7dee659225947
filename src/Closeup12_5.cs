/*
 * Runs the gear-swap puzzle. A tapped gear within 1.6 of the centre moves every other gear within
 * 1.8 of it to its own position and animates. The layout is checked half a second later: it is
 * solved when gears 15 and 17 sit at targets 0 or 1, and gears 12 and 16 sit at targets 2 or 3.
 */
using UnityEngine;

public class Closeup12_5 : Closeup {
	
	
	public static Closeup12_5 instance;
	public int gameState;
	public bool busy;
	public Gear12[] gears;
	public Vector3[] targetPositions; 

	
	
	public override void Init(){
		
		instance = this;
		
	}
	
	
	internal void GearClicked (Gear12 gear)
	{


		float distance = Vector3.Distance(gear.transform.localPosition, Vector3.zero);

		// busy blocks taps until CheckComplete runs, and a gameState above 0 marks the puzzle as
		// solved.
		if (gameState > 0 || busy || distance > 1.6f) return;
		
		for (int i = 0; i < gears.Length; i++){
			
			if (gears[i] == gear) continue;

			float otherDist = Vector3.Distance(gear.transform.localPosition, gears[i].transform.localPosition);

			if (otherDist < 1.8f){

				gears [i].Move (gear.transform.position);

			}

		}

		gear.Animate ();

		busy = true;

		Invoke("CheckComplete", 0.5f);

	}

	public void CheckComplete(){
	
		bool bg1 = GearInPosition (15, 0);
		bool bg2 = GearInPosition (15, 1);
		bool bg3 = GearInPosition (17, 0);
		bool bg4 = GearInPosition (17, 1);
		bool bg5 = GearInPosition (12, 2);
		bool bg6 = GearInPosition (12, 3);
		bool bg7 = GearInPosition (16, 2);
		bool bg8 = GearInPosition (16, 3);

		// Each of gears 15, 17, 12 and 16 must be in one of its two slots. On success busy stays
		// true, so the board stays locked.
		if (bg1 || bg2){
			if (bg3 || bg4){
				if (bg5 || bg6){
					if (bg7 || bg8){

						Sounds.instance.Play("MachinePressLight", 0.5f);
						Invoke ("PuzzleComplete", 1f);

						return;

					}
				}
			}	
		}

		busy = false;

	}


	bool GearInPosition (int gearId, int position)
	{

		// Being within 0.4 local units of the target counts as in place.
		return Vector3.Distance(gears[gearId].transform.localPosition, targetPositions[position]) < 0.4;

	}



	void PuzzleComplete(){

		gameState = 1;
		level.CloseupAction("GearsPuzzleComplete");
		Inventory.instance.RemoveItemOfType ("Room12HintCircles");

	}


		
}

/*
 * Runs a six-element rotation puzzle. Tapping elements turns every unlocked element by 60 degrees.
 * Tapping the clamp folds the arms, rotates the clamp, unfolds the arms and then switches to the
 * next of three lock patterns. Both actions also turn two random cogs. Once all six stored angles
 * match correctRotations, the taps close and the level hears unlockPuzzleComplete. Taps are off
 * while tweens run and come back through CheckComplete or RotateAgain.
 */
using UnityEngine;
using System.Collections.Generic;

public class Closeup10_3 : Closeup 
{

	public static Closeup10_3 instance;

	public GameObject clamp;
	public GameObject arm1;
	public GameObject arm2;
	public List<GameObject> elements = new List<GameObject>();
	public GameObject cogs;
	public Sprite[] rotatorSprites;
	public SpriteRenderer[] renderers;
	private int[] correctRotations;
	private float[] currentRotations;
	private int[] startRotations ;
	private int[] lockedElements;
	private int counter = 1;
	private int callCounter;

	#region OVERRIDES
	public override void Init()
	{
		instance = this;
		// Matching compares these stored values, not live transform angles. The CheckComplete call
		// here sets the sprites for the starting state.
		correctRotations = new int[]{60,0,-60,240,180,120};
		currentRotations = new float[]{0, 60,0,0, 0,0};
		// A 1 marks an element that turns on an elements tap; this is the same as pattern 1 in
		// LockElements.
		lockedElements = new int[]{1,0,1,1,0,1};
		CheckComplete();
	}

	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "clamp" :
				FoldClamp(true);
				
			break;

			case "elements" :
			RotateElements();
			break;
		}
	}

	#endregion


	#region HANDLERS

	private void FoldClamp(bool fold)
	{
		ToggleTaps(false);
		Sounds.instance.Play("Trigger", 0.6f);
		// The arms move 0.7 left, and the arm2 callback chains RotateClamp, then UnfoldClamp, then
		// RotateAgain.
		iTween.MoveBy(arm1, iTween.Hash("x", -0.7f, "time", 0.25f));
		iTween.MoveBy(arm2, iTween.Hash("x", -0.7f, "time", 0.25f, "oncomplete", "RotateClamp", "oncompletetarget",gameObject));

		RotateCogs();


	}

	private void RotateClamp()
	{
		Vector3 angle = clamp.transform.rotation.eulerAngles;
		float end = Mathf.Round(angle.z - 60);
		iTween.RotateTo(clamp, iTween.Hash("z", end, "time", 0.5f, "oncomplete", "UnfoldClamp", "oncompletetarget", gameObject) );
		
	}

	private void UnfoldClamp()
	{
		Sounds.instance.Play("Trigger",0.6f);
		iTween.MoveBy(arm1, iTween.Hash("x", 0.7f, "time", 0.25f));
		iTween.MoveBy(arm2, iTween.Hash("x", 0.7f, "time", 0.25f, "oncomplete", "RotateAgain", "oncompletetarget",gameObject));
		// The level is told updatePuzzleState as the arms open.
		level.CloseupAction("updatePuzzleState");
	}
	
	private void RotateElements()
	{
		ToggleTaps(false);
		Sounds.instance.Play("Click",0.6f);
		for(int i=0; i<6; i++ ) 
		{

			if(lockedElements[i] != 0)
			{
				GameObject target = elements[i];
				Vector3 angle = target.transform.rotation.eulerAngles;
				float end = Mathf.Round(angle.z - 60);
				// The stored value is the rounded target angle. An element at 0 stores -60, and
				// one at 300 stores 240.
				currentRotations[i] = end;
				iTween.RotateTo(target, iTween.Hash("z", end, "time", 0.25f, "oncomplete",
					"TweenComplete", "oncompletetarget", gameObject ) );
			}
		}

		RotateCogs();

	}

	private void RotateCogs() 
	{
		// ix keeps the first pick so the second cog differs from it. cw flips to -180 and then to
		// 180, so the first cog gains 180 degrees and the second loses 180.
		int ix = -1;
		int cw = 180;

		for(int i=0; i<2; i++) 
		{
			System.Random rand = new System.Random();
			int next = rand.Next(0, cogs.transform.childCount);
			while (next == ix) 
			{
				next = rand.Next(0, 7);
			}
			Debug.Log(cogs.transform.childCount);
			GameObject target = cogs.transform.GetChild(next).gameObject;
			Vector3 angle = target.transform.rotation.eulerAngles;
			int dir = ( cw == 180 ? cw= - 180:cw= 180 );
			float end = Mathf.Round(angle.z - dir);
			iTween.RotateTo(target, iTween.Hash("z", end, "time", 1,  "easeType" , iTween.EaseType.easeInOutCubic));
			ix = next;
		}
	}

	private void TweenComplete()
	{
		// Every lock pattern unlocks four of the six elements, so the fourth completion means all
		// turns are done and the check runs once.
		callCounter++;
		if(callCounter == 4 ) 
		{
			callCounter = 0;
			CheckComplete();
		}
	}
	
	private void CheckComplete()
	{
		
		int j = 0;
		for(int i = 0; i<6; i++) 
		{
			GameObject element = elements[i];
			Vector3 rot  = element.transform.rotation.eulerAngles;
			float angle = rot.z;
			// A matching element shows rotatorSprites[1]. When the sixth match is counted, both
			// tap areas close and the level is told the puzzle is solved.
			if(currentRotations[i] == correctRotations[i]) 
			{
				Sounds.instance.Play("ButtonBright", 0.6f);
				j++;
				renderers[i].sprite = rotatorSprites[1];
				ToggleTaps(true);
				if(j == 6) 
				{
					EnableTapArea("elements", false);
					EnableTapArea("clamp", false);
					level.CloseupAction("unlockPuzzleComplete");
				}
			}
			else 
			{
				renderers[i].sprite = rotatorSprites[0];

			}
			
		}
		// With fewer than six matches, the taps reopen for the next move.
		if(j < 6) ToggleTaps(true);
	}

	private void ToggleTaps(bool toggle)
	{
		EnableTapArea("clamp", toggle);
		EnableTapArea("elements", toggle);
	}

	private void RotateAgain()
	{
		// counter cycles 1, 2, 3 and back to 1. It starts at 1, so the first clamp turn selects
		// pattern 2.
		if(counter == 3 ) counter = 1;
		else counter++;
		LockElements(counter);
		ToggleTaps(true);
	}

	private void LockElements(int counter)
	{

		if(counter == 1) lockedElements = new int[]{1,0,1,1,0,1};
		else if(counter == 2) lockedElements = new int[]{1,1,0,1,1,0};
		else if(counter == 3) lockedElements = new int[]{0,1,1,0,1,1};
	}


	#endregion


}

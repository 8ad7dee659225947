/*
 * Runs a three-round light memory puzzle. Each round first plays a sequence on the lights, and
 * then the player repeats it through LightPressed. A string state goes from idle to demonstration,
 * play and roundComplete, then back to idle, or to puzzleComplete after the third win. The green
 * lights show the rounds won, and one wrong press drops progress back to the first round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Closeup8_5 : Closeup {

	public static Closeup8_5 instance;

	public PuzzleLight8[]		lights;
	public GameObject [] 		greenLights;
	public GameObject 			buttonClicked;

	/// <summary>
	/// Light index sequences for rounds 0 to 2, growing from four to six steps; each index must be
	/// valid in lights.
	/// </summary>
	List<int[]>					combos;
	int[] 						currentCombo;
	int							completeRounds;
	int 						round;
	int 						count;
	int 						showInt;
	int 						hideInt;
	bool						lightsEnabled;
	bool						puzzleReported;
	string						state				= "idle";

	float						showDelay			= 0.5f;
	float 						hideDelay			= 0.4f;

	public override void Init()
	{

		combos = new List<int[]>();
		combos.Add(new int[]{11, 5, 4, 0});
		combos.Add(new int[]{1, 5, 11, 9, 10});
		combos.Add(new int[]{3, 6, 9, 0, 4, 8});
		
		instance = this;
		ResetLights();
		UpdateGreenLights();
	}

	void UpdateGreenLights()
	{
		for(int i = 0; i < 3; i++)
		{
			greenLights[i].SetActive(i < completeRounds);
		}
	}

	void ResetLights()
	{
		for(int j = 0; j < lights.Length; j++)
		{
			lights[j].TurnOn(false);
		}
	}

	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "button":
				StartRound();
				break;
		}
	}


	void StartRound()
	{
		if(state != "idle") return;
		if(completeRounds >= 3) return;
		Debug.Log("OMGGGGG");
		Sounds.instance.Play("keyLocking", 0.6f);
		round = completeRounds;
		currentCombo = combos[round];
		// Starts at -1 because ShowNextLight increments before lighting, so the first step shown
		// is index 0. Each step waits 0.5 s and then stays lit 0.4 s, so round 0's four steps take
		// 3.6 s.
		count = -1;
		state = "demonstration";
		buttonClicked.SetActive(true);
		StartCoroutine(ShowNextLight());
	}

	IEnumerator ShowNextLight()
	{
		yield return new WaitForSeconds(showDelay);
		Sounds.instance.Play("uiBeep2", 0.6f);
		count++;
		lights[currentCombo[count]].TurnOn(true);
		StopAllCoroutines();
		StartCoroutine(HideLight());
	}

	IEnumerator HideLight()
	{
		yield return new WaitForSeconds(hideDelay);
		lights[currentCombo[count]].TurnOn(false);
		if(count == currentCombo.Length-1)
		{
			combinationDemonstrationComplete();
		}
		else
		{
			StartCoroutine(ShowNextLight());
		}
	}

	void combinationDemonstrationComplete()
	{
		state = "play";
		lightsEnabled = true;
		count = 0;
	}

	public void LightPressed(int id = 0)
	{
		if(!lightsEnabled) return;
		
		Sounds.instance.Play("animateDown", 0.6f);
		
		// count indexes the next expected step: a correct press lights that light and advances,
		// and pressing the final step wins the round.
		int correctValue = currentCombo[count];
		if(id == correctValue)
		{
			lights[id].TurnOn(true);
			count += 1;
			if(count == currentCombo.Length)
			{
				RoundComplete(true);
			}
		}
		else
		{
			RoundComplete(false);
		}
	}

	void RoundComplete(bool result)
	{
		state = "roundComplete";

		lightsEnabled = false;
		if(result)
		{
			completeRounds += 1;
			Sounds.instance.Play("Trigger", 0.6f);
		}
		else
		{
			// A miss restarts from the first sequence, not just the current round.
			completeRounds = 0;
			Sounds.instance.Play("keyLocking", 0.6f);
		}

		UpdateGreenLights();
		if(completeRounds < 3)
		{		
			StartCoroutine(DelayedReset());
		}
		else
		{
			StartCoroutine(TelescopePuzzleComplete());
		}
	}

	IEnumerator DelayedReset()
	{
		yield return new WaitForSeconds(1.0f);
		ResetPuzzle();
	}

	void ResetPuzzle()
	{
		// Keeping puzzleComplete leaves the button locked after the final round.
		if(state != "puzzleComplete") state = "idle";
		lightsEnabled = false;
		buttonClicked.SetActive(false);
		StopAllCoroutines();
		ResetLights();
	}

	IEnumerator TelescopePuzzleComplete()
	{
		state = "puzzleComplete";
		yield return new WaitForSeconds(1.0f);
		puzzleReported = true;
		level.CloseupAction("telescopePuzzleComplete");
	}

	/// <summary>
	/// Closing the closeup stops any round and drops all progress. If it closes within the second
	/// before the final report, state stays puzzleComplete and OnEnable restarts the report.
	/// </summary>
	void OnDisable()
	{
		completeRounds = 0;
		ResetPuzzle();
	}

	void OnEnable()
	{
		if(state == "puzzleComplete" && !puzzleReported) StartCoroutine(TelescopePuzzleComplete());
		UpdateGreenLights();
	}
}

/*
 * Water-flow puzzle over HydrantLock nodes. Placing the "Room11Tube" connector marks the tube node
 * active and shows all sources and the initial pipes; wheel items are then placed or collected as
 * hydrants. UpdateFlow and UpdateFlowReverse sweep allSources in opposite orders, activating each
 * node that has a hydrant and an active upstream source, while CleanInactive clears nodes that
 * lost theirs. When lastPipe is visible, the light turns on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Closeup11_11 : Closeup
{

	public GameObject hydrants;
	public GameObject initialPipes;
	public GameObject lastPipe;
	public GameObject starter;
	public GameObject tube;
	public List<GameObject> allSources = new List<GameObject> ();
	public static Closeup11_11 instance;
	public GameObject lightOn;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
		UpdateFlow ();
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "tube":
			PlaceConnector ();
			break;
		}
	}

	#endregion

	void PlaceConnector ()
	{
		if (Inventory.instance.GetSelectedItemType () == "Room11Tube") {
			Sounds.instance.Play ("MechSound1", 0.6f);
			starter.SetActive (true);
			EnableTapArea ("tube", false);
			tube.GetComponent<HydrantLock> ().sourceIsActive = true;
			Inventory.instance.RemoveItemOfType ("Room11Tube");
			StartPuzzle ();
		}
	}

	void StartPuzzle ()
	{
		int length = allSources.Count;
		for (int i = 0; i < length; i++) {
			GameObject source = allSources [i];
			source.SetActive (true);

		}

		for (int i = 0; i < initialPipes.transform.childCount; i++) {

			GameObject pipe = initialPipes.transform.GetChild (i).GetChild (0).gameObject;
			pipe.SetActive (true);
		}
	}



	public void OnHydrantClick (string selectedItem, Vector3 hydrantPos)
	{
		
		// The item is removed before it is mapped, and only the four wheel types map to a hydrant;
		// any other leaves follower null, and PlaceHydrant then fails on its transform.
		Inventory.instance.RemoveItemOfType (selectedItem);
		GameObject follower = null;
		if (selectedItem == "Room11Wheel1")
			follower = hydrants.transform.GetChild (0).gameObject;
		if (selectedItem == "Room11Wheel2")
			follower = hydrants.transform.GetChild (1).gameObject;
		if (selectedItem == "Room11Wheel3")
			follower = hydrants.transform.GetChild (2).gameObject;
		if (selectedItem == "Room11Wheel4")
			follower = hydrants.transform.GetChild (3).gameObject;
	
		PlaceHydrant (hydrantPos, follower);

	}

	public void PlaceHydrant (Vector3 pos, GameObject target)
	{
		// Clearing stopToggle lets the next UpdateFlow also run the reverse sweep and the
		// completion check.
		stopToggle = false;
		Sounds.instance.Play ("MechSound3", 0.6f);
		target.transform.position = pos;

		target.SetActive (true);
	}

	public void CollectHydrant (Vector3 pos, string item)
	{
		Sounds.instance.Play ("MechSound3", 0.6f);
		Inventory.instance.CollectItem (item, Utils.WorldToCanvasPosition (pos));

		GameObject target = null;
		if (item == "Room11Wheel1")
			target = hydrants.transform.GetChild (0).gameObject;
		if (item == "Room11Wheel2")
			target = hydrants.transform.GetChild (1).gameObject;
		if (item == "Room11Wheel3")
			target = hydrants.transform.GetChild (2).gameObject;
		if (item == "Room11Wheel4")
			target = hydrants.transform.GetChild (3).gameObject;
		target.SetActive (false);


	}


	/// <summary>
	/// Guard that keeps UpdateFlow and UpdateFlowReverse from calling each other without end; only
	/// PlaceHydrant clears it.
	/// </summary>
	bool stopToggle;

	public void UpdateFlow ()
	{
		int count = allSources.Count - 1;
		// Sweeping last to first carries activation toward the front of the list. For a chain A
		// feeds B feeds C, listed [A,B,C] with hydrants on all three and A active, this sweep
		// activates B, the reverse sweep stops before C, and the closing UpdateFlow activates C.
		for (int i = count; i >= 0; i--) {
			GameObject source = allSources [i];
			List<GameObject> sources = source.GetComponent<HydrantLock> ().sources;
			bool overallIsActive = HasActiveSeource (sources);
			bool hasHydrant = source.GetComponent<HydrantLock> ().hasHydrant;

			if (overallIsActive) {

				GameObject[] pipes = source.GetComponent<HydrantLock> ().forwardPipesArr;
				int length = pipes.Length;

				if (hasHydrant) {
					for (int j = 0; j < length; j++) {
						GameObject pipe = pipes [j].transform.GetChild (0).gameObject;

						// A node becomes active only if it has at least one forward pipe, because
						// the flag is set inside this loop.
						source.GetComponent<HydrantLock> ().sourceIsActive = true;
						pipe.SetActive (overallIsActive);
					}
				}
			}

			//set active backward/alternative pipes if not null
			if (source.GetComponent<HydrantLock> ().alternativeSource != null) {
				bool isActive = source.GetComponent<HydrantLock> ().alternativeSource.activeSelf;
				source.GetComponent<HydrantLock> ().ActivateBackwardPipes (isActive);

			}



		}
		if (!stopToggle)
			UpdateFlowReverse ();

	}

	public void UpdateFlowReverse ()
	{
		int count = allSources.Count - 1;
		stopToggle = true;
		// This sweep covers all but the last entry. Setting stopToggle first makes the UpdateFlow
		// below do one sweep without calling back here, so a full round is backward, forward,
		// backward, then the completion check.
		for (int i = 0; i < count; i++) {
			GameObject source = allSources [i];
			List<GameObject> sources = source.GetComponent<HydrantLock> ().sources;
			bool overallIsActive = HasActiveSeource (sources);
			bool hasHydrant = source.GetComponent<HydrantLock> ().hasHydrant;

			if (overallIsActive) {

				GameObject[] pipes = source.GetComponent<HydrantLock> ().forwardPipesArr;
				int length = pipes.Length;

				if (hasHydrant) {
					for (int j = 0; j < length; j++) {
						GameObject pipe = pipes [j].transform.GetChild (0).gameObject;

						source.GetComponent<HydrantLock> ().sourceIsActive = true;
						pipe.SetActive (overallIsActive);
					}
				}
			}

			//set active backward/alternative pipes if not null
			if (source.GetComponent<HydrantLock> ().alternativeSource != null) {
				bool isActive = source.GetComponent<HydrantLock> ().alternativeSource.activeSelf;
				source.GetComponent<HydrantLock> ().ActivateBackwardPipes (isActive);

			}



		}
		UpdateFlow ();
		CheckComplete ();


	}

	void CheckComplete ()
	{
			
		if (lastPipe.activeSelf) {
			PuzzleComplete ();

		}


	}

	void PuzzleComplete ()
	{
		Sounds.instance.Play ("Spring", 0.6f);
		lightOn.SetActive (true);
		level.CloseupAction ("lightPuzzleComplete");
	}

	bool HasActiveSeource (List<GameObject> sources)
	{
		int length = sources.Count;
		for (int j = 0; j < length; j++) {

			// Returns on the first active upstream node; an empty list gives false.
			if (sources [j].GetComponent<HydrantLock> ().sourceIsActive)
				return true;


		}
		return false;

	}

	public void CleanInactive ()
	{
		int count = allSources.Count;
		for (int i = 0; i < count; i++) {
			GameObject source = allSources [i];
			List<GameObject> sources = source.GetComponent<HydrantLock> ().sources;
			bool overallIsActive = HasActiveSeource (sources);
			bool hasHydrant = source.GetComponent<HydrantLock> ().hasHydrant;

			// This mirrors the sweep rule: a node with a hydrant and no active upstream is cleared
			// and its forward pipes hidden, while nodes without a hydrant keep their state.
			if (!overallIsActive) {

				GameObject[] pipes = source.GetComponent<HydrantLock> ().forwardPipesArr;
				int length = pipes.Length;

				if (hasHydrant) {
					for (int j = 0; j < length; j++) {
						GameObject pipe = pipes [j].transform.GetChild (0).gameObject;

						source.GetComponent<HydrantLock> ().sourceIsActive = false;
						pipe.SetActive (false);
					}
				}
			}
		}
	}


}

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
			GameObject o = allSources [i];
			o.SetActive (true);

		}

		for (int i = 0; i < initialPipes.transform.childCount; i++) {

			GameObject o = initialPipes.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject;
			o.SetActive (true);
		}
	}



	public void OnHydrantClick (string selectedItem, Vector3 hydrantPos)
	{
		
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


	bool stopToggle;

	public void UpdateFlow ()
	{
		int count = allSources.Count - 1;
		for (int i = count; i >= 0; i--) {
			GameObject o = allSources [i];
			List<GameObject> sources = o.GetComponent<HydrantLock> ().sources;
			bool overallIsActive = HasActiveSeource (sources);
			bool hasHydrant = o.GetComponent<HydrantLock> ().hasHydrant;

			if (overallIsActive) {

				GameObject[] pipes = o.GetComponent<HydrantLock> ().forwardPipesArr;
				int length = pipes.Length;

				if (hasHydrant) {
					for (int j = 0; j < length; j++) {
						GameObject oo = pipes [j].gameObject.transform.GetChild (0).gameObject;

						o.GetComponent<HydrantLock> ().sourceIsActive = true;
						oo.SetActive (overallIsActive);
					}
				}
			}

			//set active backward/alternative pipes if not null
			if (o.GetComponent<HydrantLock> ().alternativeSource != null) {
				bool isActive = o.GetComponent<HydrantLock> ().alternativeSource.activeSelf;
				o.GetComponent<HydrantLock> ().ActivateBackwardPipes (isActive);

			}



		}
		if (!stopToggle)
			UpdateFlowReverse ();

	}

	public void UpdateFlowReverse ()
	{
		int count = allSources.Count - 1;
		stopToggle = true;
		for (int i = 0; i < count; i++) {
			GameObject o = allSources [i];
			List<GameObject> sources = o.GetComponent<HydrantLock> ().sources;
			bool overallIsActive = HasActiveSeource (sources);
			bool hasHydrant = o.GetComponent<HydrantLock> ().hasHydrant;

			if (overallIsActive) {

				GameObject[] pipes = o.GetComponent<HydrantLock> ().forwardPipesArr;
				int length = pipes.Length;

				if (hasHydrant) {
					for (int j = 0; j < length; j++) {
						GameObject oo = pipes [j].gameObject.transform.GetChild (0).gameObject;

						o.GetComponent<HydrantLock> ().sourceIsActive = true;
						oo.SetActive (overallIsActive);
					}
				}
			}

			//set active backward/alternative pipes if not null
			if (o.GetComponent<HydrantLock> ().alternativeSource != null) {
				bool isActive = o.GetComponent<HydrantLock> ().alternativeSource.activeSelf;
				o.GetComponent<HydrantLock> ().ActivateBackwardPipes (isActive);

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

			if (sources [j].GetComponent<HydrantLock> ().sourceIsActive)
				return true;


		}
		return false;

	}

	public void CleanInactive ()
	{
		int count = allSources.Count;
		for (int i = 0; i < count; i++) {
			GameObject o = allSources [i];
			List<GameObject> sources = o.GetComponent<HydrantLock> ().sources;
			bool overallIsActive = HasActiveSeource (sources);
			bool hasHydrant = o.GetComponent<HydrantLock> ().hasHydrant;

			if (!overallIsActive) {

				GameObject[] pipes = o.GetComponent<HydrantLock> ().forwardPipesArr;
				int length = pipes.Length;

				if (hasHydrant) {
					for (int j = 0; j < length; j++) {
						GameObject oo = pipes [j].gameObject.transform.GetChild (0).gameObject;

						o.GetComponent<HydrantLock> ().sourceIsActive = false;
						oo.SetActive (false);
					}
				}
			}
		}
	}


}

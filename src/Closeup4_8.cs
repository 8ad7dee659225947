/*
 * Drives the flytrap; the syringe appears after Level4 calls OpenMe. Flower taps go through
 * OnFlowerTap, whose branches run in order: feed the selected fly, draw slime with the selected
 * syringe, turn the fed plant into slime, or else snap the plant shut for a second.
 */
using UnityEngine;

public class Closeup4_8 : Closeup {
	public static Closeup4_8 instance;
	private bool plantClosed;

	public bool hasFly;
	private bool hasSlime;

	public GameObject plant;
	public GameObject slime;
	public GameObject cap;

	public GameObject puzzleStart;
	public GameObject puzzleEnd;

	public GameObject fly;
	public Interactable syringe;

	public Closeup4_8() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
		syringe.Enable(false, true);
		syringe.gameObject.SetActive(false);
	}
	
	public override void Tapped (string tapId)
	{
		switch (tapId)
		{
		case "puzzle":
			level.OpenCloseup(9);
			break;

		case "flower":
			OnFlowerTap();
			break;
			
	
		}
	}

	/// <summary>
	/// Branch order matters: a selected fly always wins, the syringe only works once slime exists,
	/// and the empty snap only runs while there is no slime.
	/// </summary>
	void OnFlowerTap() {
		if (Inventory.instance.GetSelectedItemType() == "Level4Fly") {
			Sounds.instance.Play("Woosh", 0.6f, true);
			Inventory.instance.RemoveItemOfType("Level4Fly");
			fly.SetActive(true);
			// hasFly is set only after the half-second delay, so a tap before then still takes the
			// snap branch.
			Invoke("OnFlyPlaced", 0.5f);
		}
		else if (hasSlime && Inventory.instance.GetSelectedItemType() == "Level4Syringe") {
			// Disabling the flower tap ends the sequence once the full syringe is collected.
			EnableTapArea("flower", false);
			slime.SetActive(false);
			Inventory.instance.RemoveItemOfType("Level4Syringe");
			Inventory.instance.CollectItem("Level4SyringeFull", Utils.WorldToCanvasPosition(slime.transform.position), false);
		}
		else if (hasFly && !hasSlime) {
			Sounds.instance.Play("Squish", 0.6f, true);
			hasSlime = true;
			fly.SetActive(false);
			slime.SetActive(true);
			plant.SetActive(false);
		}
		else if (!hasSlime) {
			ClosePlant();
		}


	}

	void OnFlyPlaced() {
		Sounds.instance.Play("Squish", 0.6f, true);
		hasFly = true;
		plant.SetActive(true);
	}

	void ClosePlant() {
		Debug.Log(plantClosed);
		// plantClosed stops repeated taps from restarting the bite while the plant shows; slime
		// stops it for good.
		if (plantClosed || hasSlime)
			return;

		plantClosed = true;
		Sounds.instance.Play("PlantBite", 0.6f, true);
		plant.SetActive(true);
		Invoke("OpenPlant", 1f);

	}

	void OpenPlant() {
		plantClosed = false;
		plant.SetActive(false);
	}

	/// <summary>
	/// Called by Level4 after the numbers puzzle; shows and enables the syringe that Init hid.
	/// </summary>
	public void OpenMe() {
		Sounds.instance.Play("MetalHatch", 0.6f, true);
		EnableTapArea("puzzle", false);
		Utils.Fade(cap, 0, 0.6f, 0);
		puzzleEnd.SetActive(false);
		puzzleStart.SetActive(false);
		syringe.Enable(true, true);
		syringe.gameObject.SetActive(true);
	}
	#endregion
}

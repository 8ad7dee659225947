/*
 * Patch that has to be cut with scissors before its note can be taken. The first "patchTap" with
 * "Room10Scissors" selected activates the note and cut pieces, consumes the scissors and sends
 * "stitchesCut". Once stitchesCut is set, the next tap disables the tap area and sends
 * "collectNote".
 */
using UnityEngine;

public class Closeup10_7 : Closeup
{

	public GameObject note;
	public GameObject patchCut;
	public GameObject threadCut;
	public static Closeup10_7 instance;
	bool stitchesCut;


	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "patchTap":
			if (!stitchesCut)
				CutStitches ();
			else
				CollectNote ();
			break;
		}
	}

	#endregion

	void CutStitches ()
	{
		

		// Without the scissors selected nothing changes, so stitchesCut stays false and the next
		// tap tries the cut again.
		if (Inventory.instance.GetSelectedItemType () == "Room10Scissors") {
			stitchesCut = true;
			note.SetActive (true);
			patchCut.SetActive (true);
			threadCut.SetActive (true);
			Utils.FadeFrom (note, 0, 1f, 0);
			Utils.FadeFrom (patchCut, 0, 1f, 0);
			Utils.FadeFrom (threadCut, 0, 1f, 0);
			level.CloseupAction ("stitchesCut");
			Sounds.instance.Play ("Scissors",0.6f);
		
			Inventory.instance.RemoveItemOfType ("Room10Scissors");
		}


	}

	void CollectNote ()
	{
		EnableTapArea ("patchTap", false);
		level.CloseupAction ("collectNote");

	}


	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "device") {

		}																								
	}



}

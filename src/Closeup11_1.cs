/*
 * Desk view that opens closeup 2 on "puzzleTap" and handles two successive "deskTap"s. The first
 * fades sheet1 and sends "sheet1"; the second fades sheet2, sends "sheet2", disables the desk tap
 * area and enables hint2.
 */
using UnityEngine;

public class Closeup11_1 : Closeup
{

	public GameObject sheet1, sheet2;
	public GameObject hint2;
	public static Closeup11_1 instance;
	int counter;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "puzzleTap":
			level.OpenCloseup (2);
			break;
		case "deskTap":
			OnDeskTap ();
			break;
		}
	}

	#endregion

	void OnDeskTap ()
	{
		if (counter < 1) {
			counter++;
			Utils.Fade (sheet1, 0, 0.6f, 0);
			level.CloseupAction ("sheet1");
		} else {
			Utils.Fade (sheet2, 0, 0.6f, 0);
			EnableTapArea ("deskTap", false);
			level.CloseupAction ("sheet2");
			hint2.SetActive (true);
			hint2.GetComponent<Interactable> ().isEnabled = true;


		}
	
		// This sound plays on both desk taps.
		Sounds.instance.Play ("SnapWoosh", 1f);
	}







	public void OnComputerPuzzle2 ()
	{
	}


	public void OnComputerPuzzle3 ()
	{
	}








}

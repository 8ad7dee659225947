/*
 * Bars-and-door view. AnimateBars lowers each metal bar in turn and enables the lock tap. That tap
 * opens closeup 4 until OnUnlockComplete swaps the closed door for the open one; after that the
 * tap completes the level.
 */
using System.Collections;
using UnityEngine;

public class Closeup11_3 : Closeup
{

	public static Closeup11_3 instance;
	public GameObject metalBars;
	public GameObject doorClosed;
	public GameObject doorOpen;
	int barcount;
	bool unlockComplete;
	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
		EnableTapArea ("lockTap", false);
		// Bars are counted only here, so children added later are not animated.
		barcount = metalBars.transform.childCount;
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "lockTap":
			if (!unlockComplete) {
				level.OpenCloseup (4);
			} else {
				level.LevelComplete ();
			}
			break;
		
		}
	}

	#endregion

	public void OnUnlockComplete ()
	{
		Sounds.instance.Play ("LeverPulled", 0.8f);
		unlockComplete = true;
		Utils.Fade (doorClosed, 0, 0.6f, 0);
		doorOpen.SetActive (true);
		Utils.FadeFrom (doorOpen, 0, 1, 0);
	}

	public void AnimateBars ()
	{
		EnableTapArea ("lockTap", true);
		float diff = 0.2f;
		Sounds.instance.Play ("MachineLoop", 1f);
		for (int i = 0; i < barcount; i++) {
			
			GameObject bar = metalBars.transform.GetChild (i).gameObject;
			Hashtable settings = new Hashtable ();
			settings.Add ("y", -6f);
			settings.Add ("time", 1.2f);
			// Bars start 0.2 s apart; with five bars, for example, the last starts at 0.8 s and
			// ends at 2.0 s, inside the 3 s the back button stays hidden.
			settings.Add ("delay", i * diff);
			settings.Add ("easeType", iTween.EaseType.easeInOutCubic);


			iTween.MoveTo (bar, settings);


		}

		level.HideBackButton ();
		Invoke ("ShowBackButton", 3f);




	}

	void ShowBackButton ()
	{
		EnableTapArea ("lockTap", true);
		level.ShowBackButton ();
	}








}

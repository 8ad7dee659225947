/*
 * Handles eight film caps. Tapping capN fades child N-1 of caps, reports that zero-based index to
 * the level, plays a sound and disables that tap area, so each cap works only once. Caps 1, 3, 5
 * and 6 also switch on the film or one of the gears.
 */
using UnityEngine;
using System.Collections.Generic;

public class Closeup10_10 : Closeup 
{
	public static Closeup10_10 instance;

	public GameObject caps;
	public GameObject film;
	public GameObject gearBig;
	public GameObject gearMed;
	public GameObject gearSmall;

	#region OVERRIDES 
	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "cap1": 

				FadeOutFilmCap(0);
				DisableTapArea("cap1");
				ShowItem(film);
				
			break;

			case "cap2":
				
				FadeOutFilmCap(1);
				DisableTapArea("cap2");

			break;

			case "cap3": 

				FadeOutFilmCap(2);
				DisableTapArea("cap3");
				ShowItem(gearMed);

			break;

			case "cap4":

				FadeOutFilmCap(3);
				DisableTapArea("cap4");

			break;

			case "cap5": 

				FadeOutFilmCap(4);
				DisableTapArea("cap5");
				ShowItem(gearSmall);

			break;

			case "cap6": 
				
				FadeOutFilmCap(5);
				DisableTapArea("cap6");
				ShowItem(gearBig);

			break;

			case "cap7": 

				FadeOutFilmCap(6);
				DisableTapArea("cap7");					

			break;

			case "cap8": 

				FadeOutFilmCap(7);
				DisableTapArea("cap8");			
				
			break;
			
		}
	}
	#endregion


	#region HANDLERS
	private void FadeOutFilmCap(int index)
	{
		GameObject item = caps.transform.GetChild(index).gameObject;
		// The action name is the index as text, so cap1 reports "0" and cap8 reports "7".
		level.CloseupAction(index.ToString() );
		Utils.Fade(item, 0, 0.5f, 0);
		Sounds.instance.Play("ReleaseSlider", 0.6f);
	}

	private void DisableTapArea(string tap)
	{
		EnableTapArea(tap, false);
	}

	private void ShowItem(GameObject target)
	{
		target.SetActive(true);
	}

	#endregion
}

/*
 * Runs a closeup with a carpet, two draggable curtains and a sprite movie. The first carpet tap
 * fades the carpet and reports removeCarpet, and later taps open closeup 2. A curtain that is
 * dragged past halfway is tweened the rest of the way to its end and then locked. ToggleMovie,
 * ToggleMovieVisibility and ChangeMovie drive the movie animation. Stopping it reads the frame of
 * Closeup10_11.instance, so that closeup must have been initialised first.
 */
using UnityEngine;

public class Closeup10_1 : Closeup 
{
	public static Closeup10_1 instance;
	
	public GameObject carpetOn;
	public GameObject cover;
	public GameObject containerClosed;
	public GameObject containerCap;
	public GameObject movieContainer;
	public SpriteAnim movie;

	/// <summary>
	/// Set once by RemoveCarpet and never cleared, so only the first carpet tap lifts the carpet.
	/// </summary>
	private bool carpetOff;

	#region OVERRIDES
	public override void Init()
	{
		instance = this;
	}
	
	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "carpetTap":
			
			if(!carpetOff) RemoveCarpet();
			else ShowUnlockCloseup();
			
			break;
		}
	}
	#endregion 


	#region HANDLERS

	private void RemoveCarpet()
	{
		carpetOff = true;
		Utils.Fade(carpetOn, 0, 0.5f, 0);
		level.CloseupAction("removeCarpet");
		Sounds.instance.Play("Fabric", 0.6f);
	}


	private void ShowUnlockCloseup()
	{
		level.OpenCloseup(2);
	}

	public void OnUnlockComplete()
	{
		containerClosed.SetActive(false);
		containerCap.SetActive(true);
	}


	#endregion


	public override void ComponentAction(BaseComponent component, float value, string action = "" )
	{
		// curtainSide02 snaps open toward xMax once its value is 0.5 or more, so 0.6 triggers and
		// 0.4 does not. curtainSide01 works the other way and snaps toward xMin at 0.5 or less.
		if(component.gameObject.name == "curtainSide02" && value >= 0.5f) 
		{
			component.GetComponent<Slider>().doUpdate = false;
			component.gameObject.GetComponent<Slider>().isEnabled = false;
			float endPoint = component.gameObject.GetComponent<Slider>().xMax;
			TweenCurtain(component.gameObject, endPoint);
			level.CloseupAction("curtainRight");
		}

		if(component.gameObject.name == "curtainSide01" && value <= 0.5f) 
		{
			component.GetComponent<Slider>().doUpdate = false;
			component.gameObject.GetComponent<Slider>().isEnabled = false;
			float endPoint = component.gameObject.GetComponent<Slider>().xMin;
			TweenCurtain(component.gameObject, endPoint);
			level.CloseupAction("curtainLeft");
		}

		// Outside the snap, doUpdate is on only between startDrag and release.
		if(action == "startDrag") 
		{
			component.GetComponent<Slider>().doUpdate = true;
		}

		if(action == "release") 
		{
			component.GetComponent<Slider>().doUpdate = false;
		}
	}

	void TweenCurtain(GameObject target, float endPoint)
	{
		Sounds.instance.Play("FabricShort");
		// Only x is tweened, over 2 seconds, and the completion callback OnTweenComplete has an
		// empty body.
		iTween.MoveTo(target, iTween.Hash("x", endPoint, "time", 2f, "oncomplete","OnTweenComplete", "oncompletetarget",gameObject));
	}
	void OnTweenComplete()
	{
		
	}

	internal void ToggleMovie(bool play)
	{

		if(!play)
		{
			// Passing the other closeup's current frame makes this movie stop on the same frame as
			// Closeup10_11's movie.
			movie.Stop(Closeup10_11.instance.movie.frame);
		}
		else
		{
			movie.Play();
		}
	}

	public void ToggleMovieVisibility(bool toggle)
	{
		movie.GetComponent<SpriteRenderer>().enabled = toggle;
	}

	internal void ChangeMovie()
	{
		movie.SetAnimation(1);
	}
}

/*
 * Runs the projector closeup. The reels spin on their own while the power button is on. With the
 * power off, one button removes the reels, removes the film, inserts a second film and puts the
 * reels back, in that order. With the power off and a row grabbed, dragging the linked front and
 * back rows steps the movie one frame per 20 degrees and copies that frame to Closeup10_1 and the
 * level's movie. The camera door opens closeup 12 until CameraUnlocked runs. The flags
 * buttonToggle, rollsOff, filmOff and secondFilmOn decide which step each tap performs.
 */
using UnityEngine;

public class Closeup10_11 : Closeup 
{

	public static Closeup10_11 instance;

	public GameObject cameraOpen;
	public GameObject cameraClosed;
	public GameObject noParts;
	public GameObject partsPlaced;
	public GameObject partsSolved;
	public GameObject buttonOn;
	public GameObject frontRoll1;
	public GameObject frontRoll2;
	public GameObject backRoll1;
	public GameObject backRoll2;
	public GameObject frontRow;
	public GameObject backRow;
	public GameObject film;
	public GameObject movieContainer;
	private bool rollsOff;
	private bool filmOff;
	private bool secondFilmOn;
	/// <summary>
	/// True while the power is on. It starts true, which matches Init starting the spin, and while
	/// true it blocks both the rolls button and frame stepping.
	/// </summary>
	private bool buttonToggle = true;
	private bool cameraUnlocked;
	private bool partsToggle;
	public Rotator rotator;
	public SpriteAnim movie;
	/// <summary>
	/// The row being dragged, set on startDrag and cleared on release; UpdateRotations runs only
	/// while it is set.
	/// </summary>
	private GameObject roll;
	/// <summary>
	/// Rotator angle at the last frame step; the rotator must move anglePerFrame degrees past it
	/// before the movie steps again.
	/// </summary>
	private float startAngle;
	private float anglePerFrame = 20;

	#region OVERRIDES
	public override void Init()
	{
		instance = this;
		backRoll1.SetActive(false);
		backRoll2.SetActive(false);
		// StartRollSpin queues itself again when the frontRoll2 tween ends, so the spin loops from
		// here.
		StartRollSpin();
	}

	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "cameraDoor":
			if(!cameraUnlocked)
			level.OpenCloseup(12);
			break;

			case "buttonOnOff":
			ToggleOnOff();
			break;

			case "rollsBtn":
			OnRollsBtnTap();
			break;
		}

	}
	
	public override void ComponentAction(BaseComponent component, float value, string action = "" )
	{

		if(action == "startDrag") 
		{
			roll = component.gameObject;

			if(roll == frontRow) 
			{
				// Before the drag starts, the row not being dragged copies the dragged row's
				// target and current angles, so both rows begin in step.
				backRow.GetComponent<Rotator>().targetAngle = frontRow.GetComponent<Rotator>().targetAngle;
				backRow.GetComponent<Rotator>().currentAngle = frontRow.GetComponent<Rotator>().currentAngle;
			}
			if(roll == backRow) 
			{
				frontRow.GetComponent<Rotator>().targetAngle = backRow.GetComponent<Rotator>().targetAngle;
				frontRow.GetComponent<Rotator>().currentAngle = backRow.GetComponent<Rotator>().currentAngle;
			}

			backRow.GetComponent<Rotator>().doUpdate = true;
			frontRow.GetComponent<Rotator>().doUpdate = true;

		}

		// Plain drag updates arrive with an empty action. They step the movie only while the power
		// is off and a row is held.
		if(action == "release") 
		{
			roll = null;
			backRow.GetComponent<Rotator>().doUpdate = false;
			frontRow.GetComponent<Rotator>().doUpdate = false;
		}
		else if(action == string.Empty && !buttonToggle && roll != null)
		UpdateRotations();

	}
	#endregion

	

	private void UpdateRotations()
	{
		if(roll == frontRow) 
		{
			backRow.GetComponent<Rotator>().targetAngle = frontRow.GetComponent<Rotator>().targetAngle;
		}
		if(roll == backRow) 
		{
			frontRow.GetComponent<Rotator>().targetAngle = backRow.GetComponent<Rotator>().targetAngle;
		}

		// Example: with startAngle 0 and a target of 25, the difference is 25, which is at least
		// 20, so the next frame shows and startAngle becomes 25. A target of 10 changes nothing.
		// Because startAngle jumps straight to the target, a large move within one update still
		// advances only one frame.
		float angleDifference = rotator.targetAngle - startAngle;

		if(Mathf.Abs(angleDifference) >= anglePerFrame) 
		{
			startAngle = rotator.targetAngle;
			if(angleDifference > 0)
			movie.ShowNextFrame();
			else movie.ShowPreviousFrame();

			// The same frame is pushed to Closeup10_1's movie and to the level's movie, which
			// needs level to be a Level10.
			Closeup10_1.instance.movie.SetFrame(movie.frame);
			((Level10)level).movie.SetFrame(movie.frame);
		}
	}

	private void EnableManualRotation(bool enable)
	{
		rotator.Enable(enable);
		// The rotator is aligned to backRoll1's z angle, and when enabling, startAngle is reset so
		// frame steps count from that angle.
		rotator.SetRotation(backRoll1.transform.rotation.eulerAngles.z);
		if(enable) startAngle = rotator.targetAngle;
	}



	#region HANDLERS
	
	private void OnRollsBtnTap()
	{
		// Each tap performs the first step whose state matches: remove the reels, remove the film,
		// insert the new film if it is selected, then refit the reels if they are selected.
		// Nothing happens while the power is on.
		if(buttonToggle) return; 

		if(!rollsOff && !secondFilmOn) 
		{
			rollsOff = true;
			RemoveRolls();
		}
		else if(rollsOff && !filmOff) 
		{
			filmOff = true;
			RemoveFilm();

		}
		else if(filmOff && !secondFilmOn)
		{
			PlaceFilm();
		}
		else if(secondFilmOn && rollsOff)
		{
			PlaceRolls();
		}

	}

	private void RemoveRolls()
	{
		// The back rolls are shown while the front rolls fade out and go into the inventory as
		// Room10Roll.
		backRoll1.SetActive(true);
		backRoll2.SetActive(true);

		Utils.Fade(frontRoll1, 0, 0.5f, 0);
		Utils.Fade(frontRoll2, 0, 0.5f, 0);
		Inventory.instance.CollectItem("Room10Roll", Utils.WorldToCanvasPosition(frontRoll1.transform.position), false);
		Sounds.instance.Play("SnapWoosh", 0.6f);
		level.CloseupAction("removeRolls");
		EnableManualRotation(false);
	}

	private void RemoveFilm()
	{
		Utils.Fade(film, 0, 0.5f, 0);
		Utils.Fade(movieContainer, 0, 0.5f, 0);
		Sounds.instance.Play("SnapWoosh", 0.6f);
		level.CloseupAction("removeFilm");
	}

	private void PlaceFilm()
	{
		if( Inventory.instance.GetSelectedItemType() == "Room10Film") 
		{
			secondFilmOn = true;
			film.SetActive(true);
			movieContainer.SetActive(true);
			Utils.Fade(film, 1, 0.5f, 0);
			Utils.Fade(movieContainer, 1, 0.5f, 0);
			Inventory.instance.RemoveItemOfType("Room10Film");
			Sounds.instance.Play("SnapWoosh", 0.6f);
			level.CloseupAction("placeFilm");
		}
	}

	private void PlaceRolls()
	{

		if ( Inventory.instance.GetSelectedItemType() == "Room10Roll") 
		{
			rollsOff = false;
			// The front rolls take the back rolls' current angle before fading in almost at once,
			// so they reappear where the back rolls were turned to.
			float angle = backRoll1.transform.rotation.eulerAngles.z;
			frontRoll1.transform.rotation = Quaternion.Euler(0,0,angle);
			frontRoll2.transform.rotation = Quaternion.Euler(0,0,angle);
			Utils.Fade(frontRoll1, 1, 0.01f, 0);
			Utils.Fade(frontRoll2, 1, 0.01f, 0);
			Inventory.instance.RemoveItemOfType("Room10Roll");
			Sounds.instance.Play("SnapWoosh", 0.6f);
			// Disabling rollsBtn ends the reel sequence, so this branch cannot run twice.
			EnableTapArea("rollsBtn",false);
			level.CloseupAction("placeRolls");
			EnableManualRotation(true);

		}
	}
	
	internal void ChangeMovie()
	{
		movie.SetAnimation(1);
	}
	
	public void ToggleOnOff()
	{
		// While the reels are removed, the power cannot be toggled and a deny sound plays instead.
		if(rollsOff) 
		{
			Sounds.instance.Play("Deny", 0.6f);
			return;
		}

		Sounds.instance.Play("Trigger", 0.6f);

		buttonToggle = !buttonToggle;
		buttonOn.SetActive(buttonToggle);
		
		// Turning the power on restarts the spin and turns off manual rotation. Turning it off
		// eases the reels to a stop and turns manual rotation on.
		if(buttonToggle) 
		{
			StartRollSpin();
			level.CloseupAction("startMovie");
			EnableManualRotation(false);
		}
		else 
		{
			StopRollSpin();
			level.CloseupAction("stopMovie");
			EnableManualRotation(true);
		}
		
		
	}
	#endregion
	
	

	#region TWEENS
	private void StartRollSpin()
	{ 
		float angle = frontRoll1.transform.rotation.eulerAngles.z;
		// The target is two full turns ahead, rounded. For example, z 30 gives 750, which is
		// reached at linear speed in 2 seconds.
		float end = Mathf.Round(angle + 720);
		backRoll1.SetActive(false);
		backRoll2.SetActive(false);

		iTween.RotateTo(frontRoll1, iTween.Hash("z", end, "time", 2, "easetype", iTween.EaseType.linear) );
		// Only this tween calls StartRollSpin on completion, so one callback restarts both rolls.
		iTween.RotateTo(frontRoll2, iTween.Hash("z", end, "time", 2, "easetype", iTween.EaseType.linear,"oncomplete","StartRollSpin", "oncompletetarget",gameObject));

		if(level != null) {
			level.CloseupAction("startRollSpin");
		}
	}
	
	private void StopRollSpin()
	{
		float angle = frontRoll1.transform.rotation.eulerAngles.z;
		// Stopping turns the reels a further 60 degrees over 1 second with an ease that overshoots
		// and settles.
		float end = Mathf.Round(angle + 60);
		
		iTween.RotateTo(frontRoll1, iTween.Hash("z", end, "time", 1, "easetype", iTween.EaseType.easeOutBack) );
		iTween.RotateTo(frontRoll2, iTween.Hash("z", end, "time", 1, "easetype", iTween.EaseType.easeOutBack) );
		level.CloseupAction("stopRollSpin");
	}

	#endregion


	public void CameraUnlocked()
	{
		cameraUnlocked = true;
		partsPlaced.SetActive(false);
		partsSolved.SetActive(true);
		Sounds.instance.Play("SnapClean", 0.6f);
		cameraOpen.SetActive(true);
		Utils.FadeFrom(cameraOpen, 0, 1, 0);
		Utils.Fade(cameraClosed, 0, 0.5f, 0);
		// Manual rotation is re-enabled only if the reels are still fitted.
		if(!rollsOff) EnableManualRotation(true);
	}


	public void PartsPlaced()
	{
			noParts.SetActive(false);
			partsPlaced.SetActive(true);
	}


	internal void ToggleMovie(bool play)
	{
		if(play)movie.Play();
		else movie.Stop(-1);
	}

	public void ToggleElements()
	{
		// Each call swaps which of partsPlaced and partsSolved is visible. The first call shows
		// partsSolved.
		partsToggle = !partsToggle;
		partsPlaced.SetActive(!partsToggle);
		partsSolved.SetActive(partsToggle);
	}

}

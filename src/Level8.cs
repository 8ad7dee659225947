/*
 * Level 8 controller that turns closeup action strings into scene changes and calls into the
 * closeup singletons, and animates the main view while no closeup is open. Two chains meet in
 * ActivateStarfieldPuzzle: finishing the wire puzzle opens the roof, and lifting the telescope
 * raises it. Whichever finishes second starts the star puzzle, while stars and falling stars spawn
 * on randomised timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level8 : Level 
{	
	public GameObject windowLeft;
	public GameObject windowRight;
	public GameObject wheelLeft;
	public GameObject wheelRight;

	public GameObject wirePuzzleLocked;
	public GameObject wirePuzzleClosed;
	public GameObject wirePuzzleOpen;
	public GameObject wirePuzzleSoleved;

	public GameObject telescopeDown;
	public GameObject telescopeUp;
	public GameObject telescopePipe;
	public GameObject telescopeLense;

	public GameObject windowWheel;

	public GameObject redLight;
	public GameObject greenLight;
	public GameObject threeGreenLights;

	public bool mainDoorUnlocked;
	private bool roofOpen;
	private bool telescopeLifted;
		
	public float frameSpeed = 0.06f;
	public float lastFrameTime;
	public GameObject frame2;
	private bool animating;

	public float starSpeed = 3;
	public GameObject star;
	public GameObject starPrefab;
	public float lastStarTime;
	public Vector2[] starPositions;

	public float fallingStarSpeed = 2;
	public FallingStar fallingStar;
	public float lastFallingStarTime;

	public override void InitLevel()
	{
		levelId = 8;
	}

	public override void UpdateChild()
	{
		// Ambient animation and star timers pause while currentCloseupId is 0 or more.
		if (currentCloseupId > -1)
		{
			return;
		}

		// While animating, frame2 toggles every frameSpeed seconds, giving a two-frame flicker
		// during the 4 second roof opening.
		if (animating && Time.time - lastFrameTime > frameSpeed)
		{
			lastFrameTime = Time.time;
			frame2.SetActive(!frame2.activeSelf);
		}

		if (Time.time - lastStarTime > starSpeed)
		{
			ShowStar();
		}

		if (Time.time - lastFallingStarTime > fallingStarSpeed)
		{
			ShowFallingStar();
		}
	}

	private void ShowFallingStar()
	{
		// The next falling star comes 4 to 8 seconds later.
		fallingStarSpeed = 3 + UnityEngine.Random.Range(1f, 5f);

		lastFallingStarTime = Time.time;
		fallingStar.Fall();
	}

	private void ShowStar()
	{
		// Each star lasts 2 to 3 seconds, since the next call destroys it before spawning a
		// replacement.
		starSpeed = 1 + UnityEngine.Random.Range(1f, 2f);

		lastStarTime = Time.time;
		UnityEngine.Object.DestroyObject(star);

		star = Instantiate(starPrefab);
		
		Vector2 v = starPositions[UnityEngine.Random.Range(0, starPositions.Length)];
		
		// Jitter adds 0 to 0.99 on x and 0 to 0.49 on y, because the integer Range excludes its
		// upper bound.
		star.transform.localPosition = new Vector3(v.x + (UnityEngine.Random.Range(0, 100) / 100f), v.y + UnityEngine.Random.Range(0, 50) / 100f, 0);
	}

	public override void CloseupAction(string action)
	{
		switch(action)
		{
			case "wheelRemoved":
				RemoveWheel();
				break;

			case "wheelPlaced":
				PlaceWheel();
				break;

			case "mainDoorUnlocked":
				// The flag is set at once; the closeup switch and door tween follow one second
				// later in HandleDoorUnlocked.
				Closeup8_3.instance.doorUnlocked = true;
				CallDelayedDoorUnlock();
				break;
				
			case "liftComplete":
				HandleLyftComplete();
				break;

			case "wirePuzzleUnlocked":
				WirePuzzleUnlocked();
				break;

			case "wirePuzzleOpen":
				OpenWirePuzzleDoors();
				break;
			
			case "wirePuzzleComplete":
				WirePuzzleComplete();
				break;

			case "lensePlaced":
				OnLensePlaced();
				break;	
				
			case "telescopePuzzleComplete":
				OnTelescopePuzzleComplete();
				break;
		}
	}

	private void PlaceWheel()
	{
		wheelRight.SetActive(true);
		Closeup8_6.instance.ShowSmallWheel();
		Closeup8_4.instance.ShowWheel();
	}

	private void OnTelescopePuzzleComplete()
	{
		telescopePipe.SetActive(true);

		OpenCloseup(4);
		Closeup8_4.instance.TweenPipe();
	}

	private void OnLensePlaced()
	{
		redLight.SetActive(false);
		greenLight.SetActive(true);

		Closeup8_6.instance.ActivateLyftMechanism();

		threeGreenLights.SetActive(true);

		// Lens placement switches the red light to green, enables the lift and hides the pipe
		// shown when the telescope puzzle completed.
		telescopePipe.SetActive(false);
	}

	private void WirePuzzleUnlocked()
	{
		wirePuzzleLocked.SetActive(false);
		wirePuzzleClosed.SetActive(true);

		Closeup8_1.instance.UnlockPuzzleDoors();
	}

	private void OpenWirePuzzleDoors()
	{
		wirePuzzleClosed.SetActive(false);
		wirePuzzleOpen.SetActive(true);

		Closeup8_1.instance.OpenPuzzleDoors();
	}

	private void WirePuzzleComplete()
	{
		wirePuzzleOpen.SetActive(false);
		wirePuzzleSoleved.SetActive(true);

		Closeup8_1.instance.WirePuzzleComplete();

		StartCoroutine(TweenRoofDoors());
	}

	private IEnumerator TweenRoofDoors()
	{
		// A half-second pause comes before switching to the main camera and starting the 4 second
		// tweens.
		yield return new WaitForSeconds(0.5f);

		OpenMainCamera();

		iTween.MoveTo(windowLeft, iTween.Hash("x", 0.5f, "y", 1f, "time", 4f, "easetype", "easeInOutQuad"));
		iTween.MoveTo(windowRight, iTween.Hash("x", 1.95f, "y", 1.4f, "time", 4f, "easetype", "easeInOutQuad"));

		iTween.RotateTo(windowWheel, iTween.Hash("z", -960, "time", 4f, "easetype", "easeInOutQuad"));

		roofOpen = true;

		// This is the roof side of the two prerequisites; the star puzzle starts here only if the
		// telescope is already up.
		ActivateStarfieldPuzzle();

		Sounds.instance.Play("MachineLoop", 0.6f, true, false);

		StartCoroutine(StopOpenAnimation());
	}

	private IEnumerator StopOpenAnimation()
	{
		animating = true;
		yield return new WaitForSeconds(4);
		animating = false;
	}

	private void ActivateStarfieldPuzzle()
	{
		if (roofOpen && telescopeLifted)
		{
			Closeup8_7.instance.StartPuzzle();
		}
	}

	private void HandleLyftComplete()
	{
		telescopeLifted = true;

		telescopeDown.SetActive(false);
		telescopeUp.SetActive(true);

		ActivateStarfieldPuzzle();
		Closeup8_4.instance.OnTelescopeUp();
	}

	private void RemoveWheel()
	{
		wheelLeft.SetActive(false);
	}

	public void CallDelayedDoorUnlock()
	{
		StartCoroutine(HandleDoorUnlocked());
	}

	private IEnumerator HandleDoorUnlocked()
	{
		yield return new WaitForSeconds(1F);

		Sounds.instance.Play("Click", 0.6f, true, false);

		OpenCloseup(3);
		Closeup8_3.instance.TweenExitDoor();
	}

	public override void GoBack() 
	{		
		// The big wheel is hidden before the base class leaves the closeup.
		Closeup8_6.instance.HideBigWheel();

		base.GoBack();
	}
}

/*
 * Runs the telescope lift: turning a rotator component raises the telescope, while stars and
 * falling stars appear at random intervals. The lift only turns after ActivateLyftMechanism
 * switches the lights to green. Each ComponentAction then maps the rotator's value to a target
 * angle, which UpdateChild eases the telescope toward. Reaching 2960, or releasing at 180 or more,
 * locks the lift and reports liftComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class Closeup8_6 : Closeup {

	public static Closeup8_6 instance;
	public GameObject			telescope;
	public GameObject			wheelSmall;
	public GameObject			wheelBig;
	public GameObject 			redLight;
	public GameObject 			redLightOff;
	public GameObject 			greenLight;
	public GameObject 			redLight2;
	public GameObject 			redLightOff2;
	public GameObject 			greenLight2;

	public float 				targetRotation;
	public float 				rotation;

	bool 						liftComplete		= false;
	bool						smallWheelPlaced	= false;
	bool						mechanismActive		= false;

	int 						maxRotation			= 2960;
	int 						snapRotation		= 180;
	public float 				speed				= 5f;
	public float 				starSpeed			= 3f;
	public float 				fallingStarSpeed	= 2f;
	public GameObject 			star;
	public GameObject 			starPrefab;
	public float				lastStarTime		= 0f;
	public Vector2[]			starPositions;

	public FallingStar 	 		fallingStar;
	public float				lastFallingStarTime	= 0f;


	public override void Init()
	{
		instance = this;
	}

	// CLICKAREAS
	// =========================================================================
	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "wheelBtn":
				if(smallWheelPlaced)
				{
					ShowBigWheel();
				}
				else
				{
					PlaceSmallWheel();
				}
				break;
		}
	}

	void ShowFallingStar()
	{
		// The next falling star is due 4 to 8 seconds after this one.
		fallingStarSpeed = 3f + Random.Range(1f, 5f);
		lastFallingStarTime = Time.time;
		fallingStar.Fall();
	}

	public override void UpdateChild()
	{

		Quaternion target = Quaternion.Euler(new Vector3(0, 0, targetRotation));
		// Eases toward targetRotation by a fraction Time.deltaTime * speed each call, for example
		// 0.02 * 5 = 0.1 at 50 frames a second.
		telescope.transform.rotation = Quaternion.Slerp(telescope.transform.rotation, target, Time.deltaTime*speed);

		if(Time.time-lastStarTime > starSpeed)
		{
			ShowStar();
		}

		if(Time.time-lastFallingStarTime > fallingStarSpeed)
		{
			ShowFallingStar();
		}
	}

	void ShowStar()
	{
		// The next star comes 2 to 3 seconds later, and only one exists at a time because the
		// previous one is destroyed. Its position is a random entry of starPositions, which needs
		// at least one entry, shifted up to 1 unit in x and 0.5 in y.
		starSpeed = 1 + Random.Range(1f, 2f);
		lastStarTime = Time.time;
		Destroy(star);
		star = Instantiate(starPrefab);
		Vector2 pos = starPositions[Random.Range(0, starPositions.Length)];
		star.transform.localPosition = new Vector3(pos.x + Random.Range(0f, 100f)/100f, pos.y +Random.Range(0f, 50f)/100f,0);
	}

	public void ActivateLyftMechanism()
	{
		redLight.SetActive(false);
		greenLight.SetActive(true);

		redLight2.SetActive(false);
		greenLight2.SetActive(true);
		mechanismActive = true;
	}




	/// <summary>
	/// Only uses up the item and reports wheelPlaced; ShowSmallWheel is what shows the wheel and
	/// sets smallWheelPlaced.
	/// </summary>
	void PlaceSmallWheel()
	{
		if(Inventory.instance.GetSelectedItemType() == "Room8telescopeWheel" )
		{
			Inventory.instance.RemoveItemOfType("Room8telescopeWheel");
			Sounds.instance.Play("MechSound1", 0.6f);
			level.CloseupAction("wheelPlaced");
		}
	}

	public void ShowSmallWheel()
	{
		wheelSmall.SetActive(true);
		smallWheelPlaced = true;
	}

	void ShowBigWheel()
	{
		wheelBig.SetActive(true);
		Sounds.instance.Play("Click", 0.6f);
	}

	public void HideBigWheel()
	{
		wheelBig.SetActive(false);
	}


	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		// Without the mechanism active the drag is refused and the Rotator disabled; the release
		// branch below turns it back on.
		if(action == "startDrag" && !liftComplete)
		{
			if(!mechanismActive)
			{
				Sounds.instance.Play("Deny", 0.6f);
				component.GetComponent<Rotator>().enabled = false;
				return;
			}
			component.doUpdate = true;
			Sounds.instance.Play("ReleaseSlider", 0.6f);
		}

		if(value >= maxRotation && !liftComplete)
		{
			liftComplete = true;
			component.GetComponent<Rotator>().enabled = false;
			level.CloseupAction("liftComplete");
			Sounds.instance.Play("LeverPulled", 0.6f);
		}

		if(action == "release" && !liftComplete)
		{
			component.doUpdate = false;
			component.GetComponent<Rotator>().enabled = true;

			// Releasing at 180 or more snaps straight to the end: targetRotation becomes 2960 /
			// 70, which integer division makes 42 degrees.
			if(value >= snapRotation)
			{
				targetRotation = maxRotation/70;
				liftComplete = true;
				component.Enable(false);
				level.CloseupAction("liftComplete");
				Sounds.instance.Play("LeverPulled", 0.6f);
			}
		}
		if(!liftComplete)
		{
			// Before completion the telescope target is value / 70, and the small wheel turns by
			// the raw value the other way; for example, value 140 gives 2 and -140 degrees.
			targetRotation = value/70;
			wheelSmall.transform.rotation = Quaternion.AngleAxis(-targetRotation*70, Vector3.forward);
		}
	}
}

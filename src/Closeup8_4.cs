/*
 * Drives the telescope closeup, sending taps either to other closeups or to item placement,
 * depending on progress flags. Until TweenPipe marks the memory puzzle done, the front view opens
 * closeup 5; after that it accepts the lens. The side view takes the wheel item, or otherwise
 * opens closeup 6 until OnTelescopeUp turns that off. Each placement uses up its inventory item
 * and reports to the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Closeup8_4 : Closeup {

	public static Closeup8_4 instance;
	public GameObject			telescopeDown;
	public GameObject			telescopeUp;
	public GameObject			telescopeWheel;
	public GameObject			telescopePipe;
	public GameObject 			lense;
	public GameObject			lightsActivated;
	public GameObject			redLight;
	public GameObject 			greenLight;

	bool						showSideView					= true;
	bool 						wheelPlaced						= false;
	bool						MemoryPuzzleComplete 			= false;
	Vector3 					pipeStartPosition;


	public override void Init()
	{
		instance = this;
		// Saved here so PlaceLense can move the pipe back to where it started.
		pipeStartPosition = telescopePipe.transform.position;
	}

	// CLICKAREAS
	// =========================================================================

	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "frontView":
				if(!MemoryPuzzleComplete)
				{
					level.OpenCloseup(5);
				}
				else
				{
					PlaceLense();				
				}
				break;
			case "sideView":
				HandleSideTap();
				break;
			case "starfieldPuzzle":
				level.OpenCloseup(7);
				break;
		}
	}

	void HandleSideTap()
	{
		if(Inventory.instance.GetSelectedItemType() == "Room8telescopeWheel")
		{
			PlaceWheel();
		}
		else if(showSideView)
		{
			level.OpenCloseup(6);
		}
	}

	public void PlaceWheel()
	{
		// Placing happens once; a second call plays no sound and takes no second wheel from the
		// inventory.
		if(wheelPlaced) return;
		wheelPlaced = true;
		telescopeWheel.SetActive(true);
		Sounds.instance.Play("MechSound1", 0.6f);
		level.CloseupAction("wheelPlaced");
		Inventory.instance.RemoveItemOfType("Room8telescopeWheel");
	}

	/// <summary>
	/// Sets the same visible state as PlaceWheel, but with no sound, no report and no inventory
	/// change.
	/// </summary>
	public void ShowWheel()
	{
		wheelPlaced = true;
		telescopeWheel.SetActive(true);
	}

	public void TweenPipe()
	{
		iTween.MoveTo(telescopePipe, iTween.Hash("x", -0.02f, "y", -0.02f,"time",1.0f,"easetype","easeInQuad"));
		Sounds.instance.Play("MachineLoop", 0.6f);	
		lightsActivated.SetActive(true);
		MemoryPuzzleComplete = true;
		level.CloseupAction("pipeOut");
	}

	public void OnTelescopeUp()
	{
		showSideView = false;
		telescopeUp.SetActive(true);
		telescopeDown.SetActive(false);
	}

	void PlaceLense()
	{
		if(Inventory.instance.GetSelectedItemType() == "Room8lens")
		{
			lense.SetActive(true);
			redLight.SetActive(false);
			greenLight.SetActive(true);
			Utils.FadeFrom(greenLight, 0, 1.5f, 0);
		
			Sounds.instance.Play("MachineLoop", 0.6f);
			iTween.MoveTo(telescopePipe, iTween.Hash("x", -0.02f,"y",-0.02f,"time",1.0f,"easetype","easeInQuad"));
			Sounds.instance.Play("Click", 0.6f);
			Sounds.instance.Play("Spring");
			level.CloseupAction("lensePlaced");
			Inventory.instance.RemoveItemOfType("Room8lens");
			iTween.MoveTo(telescopePipe, iTween.Hash("x", pipeStartPosition.x,"y", pipeStartPosition.y,"time",1.0f,"easetype","easeInQuad"));
			// Once the lens is parented to the pipe, it follows the pipe's tweens.
			lense.transform.SetParent(telescopePipe.transform);
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if(action == "startDrag")
		{
			
		}
	}
}

/*
 * Runs a two-stage closeup: first two bolts and a bracket are removed, then two doors open onto a
 * sliding-tile puzzle with two rows of five tiles. A bolt is removed by tapping it with the tool
 * item selected and then turning the handle until its value reaches -720. After the second bolt
 * the bracket becomes tappable, and tapping it enables the door sliders. Dragging a door slides
 * its panels away, and once the panel tweens finish the tiles become draggable. Tiles snap to
 * slots fieldWidth apart and swap places when dropped onto each other; each swap re-checks both
 * rows, updates four lamps and can report completion to the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Closeup8_2 : Closeup {

	public static Closeup8_2 instance;

	public GameObject			bolt1;
	public GameObject			bolt2;
	public GameObject			metalBracket;
	public GameObject			tool;

	GameObject					currentBolt;
	int							boltCounter 			= 0;
	bool						bracketExposed			= false;

	public GameObject			doorLeft;
	public GameObject			doorRight;
	public GameObject			tilesUp;
	public GameObject			tilesDown;
	public GameObject			lamp1;
	public GameObject			lamp2;
	public GameObject			lamp3;
	public GameObject			lamp4;

	/// <summary>
	/// Counts finished panel tweens, not doors, since MoveComplete runs once per child panel;
	/// reaching exactly 2 opens the tile puzzle, so with one panel per door that means both doors.
	/// </summary>
	int							doorsOpen					= 0;
	bool 						removingBolt 				= false;
	bool						lamp1On						= false;
	bool						lamp2On						= false;
	bool						lamp3On						= false;
	bool						lamp4On						= false;
	/// <summary>
	/// Target slot per child index, filled by Init: child i belongs in slot i - 2, so with
	/// fieldWidth 1.49 child 0 sits at x = -2.98 and child 4 at x = 2.98.
	/// </summary>
	int[]						correctCombo				= new int[5];
	float						fieldWidth					= 1.49f;
	float						currentTileStartPos;
	int 						defaultSortingValue 		= 5;
	/// <summary>
	/// Next sortingOrder for a dragged tile, so the latest dragged tile draws on top; it grows by
	/// one per drag.
	/// </summary>
	int 						topSortingIndex 			= 10;
	int 						maxSortingValue 			= 9998;


	public override void Init()
	{
		instance = this;
		correctCombo[0] = -2;
		correctCombo[1] = -1;
		correctCombo[2] = 0;
		correctCombo[3] = 1;
		correctCombo[4] = 2;
	}


	// CLICKAREAS
	// =========================================================================
	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "bolt1":
					ShowTool(bolt1);
				break;
			case "bolt2":
					ShowTool(bolt2);
				break;
			case "metalProtector":
				if(bracketExposed)
				{
					level.CloseupAction("wirePuzzleUnlocked");
					doorLeft.GetComponent<Slider>().isEnabled = true;
					doorRight.GetComponent<Slider>().isEnabled = true;
					Invoke("DestroyBracket", 1.0f);
				}
				break;
		}
	}

	void DestroyBracket()
	{
		metalBracket.SetActive(false);
	}


	/// <summary>
	/// Moves every child panel of the door to xPos over 1.2 seconds, and each panel's tween calls
	/// MoveComplete with the door when it ends.
	/// </summary>
	void TweenPanels(GameObject door, float xPos)
	{
		Sounds.instance.Play("MechSound4");
		int panelCount = door.transform.childCount;
		float time = 1.2f;
		for (int i=0; i<panelCount; i++)
		{
			GameObject panel = door.transform.GetChild(i).gameObject;
			Hashtable ht = new Hashtable();
			ht.Add("x", xPos);
			ht.Add("time", time);
			ht.Add("easeType", iTween.EaseType.easeInOutCubic);
			ht.Add("oncomplete", "MoveComplete");
			ht.Add("oncompletetarget", this.gameObject);
			ht.Add("oncompleteparams", door);
			iTween.MoveTo(panel, ht);
		}
	}

	void MoveComplete(GameObject door)
	{
		door.SetActive(false);
		doorsOpen += 1;
		if(doorsOpen == 2)
		{
			level.CloseupAction("wirePuzzleOpen");
			EnableSliders(true);
		}
	}

	/// <summary>
	/// Works only with the tool item selected: it moves the tool to the bolt's height and parents
	/// the bolt to it so they turn together. It also takes the tool out of the inventory until
	/// RemoveBolt gives it back.
	/// </summary>
	void ShowTool(GameObject bolt)
	{
		if(Inventory.instance.GetSelectedItemType() == "Room8tool")
		{
			Vector3 toolPos = tool.transform.position;
			tool.transform.position = new Vector3(toolPos.x, bolt.transform.position.y, 0);
			tool.SetActive(true);
			Utils.FadeFrom(tool, 0, 0.2f, 0);
			currentBolt = bolt;
			currentBolt.transform.parent = tool.transform;
			currentBolt.transform.position = tool.transform.position;
			Sounds.instance.Play("Trigger");
			Inventory.instance.RemoveItemOfType("Room8tool");
		}
	}

	void RemoveBoltInit(GameObject handle)
	{
		Sounds.instance.Play("MechSound1");
		StopAllCoroutines();
		StartCoroutine(RemoveBolt());
	}


	/// <summary>
	/// Waits half a second, then hides the tool and its bolt and zeroes the Rotator, so the next
	/// bolt starts from an unturned handle.
	/// </summary>
	IEnumerator RemoveBolt()
	{
		yield return new WaitForSeconds(0.5f);
		boltCounter += 1;
		removingBolt = false;
		tool.SetActive(false);
		currentBolt.SetActive(false);
		Rotator rot = tool.GetComponent<Rotator>();
		rot.enabled = true;
		rot.value = 0;
		rot.currentAngle = 0;
		rot.targetAngle = 0;

		// After the first bolt the tool returns to the inventory for the second one; after the
		// second bolt the bracket is exposed instead.
		if(boltCounter < 2)
		{
			Inventory.instance.CollectItem("Room8tool", Utils.WorldToCanvasPosition(tool.transform.position));
		}
		else
		{
			BoltsRemoved();
		}
	}

	void BoltsRemoved()
	{
		bracketExposed = true;
		metalBracket.GetComponent<Interactable>().enabled = true;
		metalBracket.GetComponent<Interactable>().isEnabled = true;
		metalBracket.GetComponent<BoxCollider2D>().enabled = true;
	}
	
	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		// removingBolt stops a handle that stays at or below -720 from starting a second removal
		// before RemoveBolt clears the flag.
		if(component.gameObject.name == "handlePivot" && value <= -720)
		{
			if(removingBolt) return;
			removingBolt = true;

			component.enabled = false;
			RemoveBoltInit(component.gameObject);
		}

		if(action == "startDrag" && component.gameObject.name == "doorLeft")
		{
			component.GetComponent<Slider>().enabled = false;
			TweenPanels(doorLeft, -7.0f);
		}
		if(action == "startDrag" && component.gameObject.name == "doorRight")
		{
			component.GetComponent<Slider>().enabled = false;
			TweenPanels(doorRight, 7.0f);
		}

		if(action == "startDrag" && component.gameObject.name != "doorLeft" && component.gameObject.name != "doorRight")
		{
			component.doUpdate = true;
			Sounds.instance.Play("ButtonBright", 0.6f);
			currentTileStartPos = Mathf.Round(component.transform.position.x/fieldWidth);
			component.GetComponent<SpriteRenderer>().sortingOrder = topSortingIndex;
			topSortingIndex += 1;
			GameObject tiles = component.transform.parent.gameObject;

			// Past 9998 every tile drops back to order 5 and the dragged tile takes 10, which
			// keeps it on top while the counter restarts.
			if(topSortingIndex > maxSortingValue)
			{
				topSortingIndex = 10;
				for(int i=0; i<5; i++)
				{
					GameObject tile = tiles.transform.GetChild(i).gameObject;
					tile.GetComponent<SpriteRenderer>().sortingOrder = defaultSortingValue;
				}
				component.GetComponent<SpriteRenderer>().sortingOrder = topSortingIndex;
			}
		}

		if(action == "release")
		{
			if(component.gameObject.name == "doorLeft") return;
			if(component.gameObject.name == "doorRight") return;
			if(component.gameObject.name == "handlePivot") return;
			
			component.doUpdate = false;
			Sounds.instance.Play("ButtonMech", 0.6f);

			// Snaps the tile to its nearest slot: x = 3.2 gives 3.2 / 1.49 ≈ 2.15, so slot 2 and a
			// tween to x = 2.98.
			float tileRound = Mathf.Round(component.transform.position.x/fieldWidth);
			iTween.MoveTo(component.gameObject, iTween.Hash("x",tileRound*fieldWidth,"time",0.4f,"easeType",iTween.EaseType.easeOutQuad));
			GameObject tiles = component.transform.parent.gameObject;

			// The first other tile found in the target slot is sent to the dragged tile's start
			// slot, so the two swap places, and it is drawn just below the dragged tile. Tiles are
			// told apart by name, so sibling names must differ. Only a finished swap runs
			// CheckComplete.
			for(int i=0; i<5; i++)
			{
				GameObject otherTile = tiles.transform.GetChild(i).gameObject;
				float otherTileRound = Mathf.Round(otherTile.transform.position.x / fieldWidth);
				if(tileRound == otherTileRound && otherTile.name != component.gameObject.name)
				{
					int sortValue = component.gameObject.GetComponent<SpriteRenderer>().sortingOrder - 1;
					otherTile.GetComponent<SpriteRenderer>().sortingOrder = sortValue;
					Hashtable ht = new Hashtable();
					ht.Add("x", currentTileStartPos*fieldWidth);
					ht.Add("time", 0.4f);
					ht.Add("easeType", iTween.EaseType.easeOutQuad);
					ht.Add("oncomplete", "CheckComplete");
					ht.Add("oncompletetarget", this.gameObject);
					iTween.MoveTo(otherTile, ht);
					break;
				}
			}
		}
	}

	void CheckComplete()
	{
		bool topCombo = CheckComboUp();
		bool bottomCombo = CheckComboDown();
		if(topCombo && bottomCombo)
		{
			EnableSliders(false);
			level.CloseupAction("wirePuzzleComplete");
		}
	}

	/// <summary>
	/// Counts correct tiles from the first child until the first wrong one: slots -2, -1, 1, 0, 2
	/// give 2. That count drives lamps 1 and 2, and only 5 counts as solved.
	/// </summary>
	bool CheckComboUp()
	{
		int counter = 0;
		for(int i=0; i<5; i++)
		{
			GameObject tile = tilesUp.transform.GetChild(i).gameObject;
			float tileValue = Mathf.Round(tile.transform.position.x / fieldWidth);
			if(tileValue != correctCombo[i])
			{
				break;
			}
			counter++;
		}
		UpdateLights1(counter);
		if(counter == 5) return true;
		return false;
	}

	bool CheckComboDown()
	{
		int counter = 0;
		for(int i=0; i<5; i++)
		{
			GameObject tile = tilesDown.transform.GetChild(i).gameObject;
			float tileValue = Mathf.Round(tile.transform.position.x / fieldWidth);
			if(tileValue != correctCombo[i])
			{
				break;
			}
			counter++;
		}
		UpdateLights2(counter);
		if(counter == 5) return true;
		return false;
	}

	/// <summary>
	/// Lamp 1 needs at least one correct top tile, and lamp 2 needs at least three plus lamp 1; the
	/// sound plays only when a lamp goes from off to on.
	/// </summary>
	void UpdateLights1(int counter)
	{
		if(counter > 0)
		{
			if(!lamp1On)
			{
				Sounds.instance.Play("ButtonBright", 0.6f);
			}
			lamp1On = true;
			lamp1.SetActive(true);
		}
		else
		{
			lamp1On = false;
			lamp1.SetActive(false);
		}

		if(counter > 2 && lamp1On)
		{
			if(!lamp2On)
			{
				Sounds.instance.Play("ButtonBright", 0.6f);
			}
			lamp2On = true;
			lamp2.SetActive(true);
		}
		else
		{
			lamp2On = false;
			lamp2.SetActive(false);
		}
	}

	/// <summary>
	/// Lamp 3 needs at least two correct bottom tiles and a solved top row, and its CheckComboUp
	/// call refreshes lamps 1 and 2 again; lamp 4 needs all five bottom tiles plus lamp 3.
	/// </summary>
	void UpdateLights2(int counter)
	{
		Debug.Log(counter);
		if(counter > 1 && CheckComboUp())
		{
			if(!lamp3On)
			{
				Sounds.instance.Play("ButtonBright", 0.6f);
			}
			lamp3On = true;
			lamp3.SetActive(true);
		}
		else
		{
			lamp3On = false;
			lamp3.SetActive(false);
		}

		if(counter > 4 && lamp3On)
		{
			if(!lamp4On)
			{
				Sounds.instance.Play("ButtonBright", 0.6f);
			}
			lamp4On = true;
			lamp4.SetActive(true);
		}
		else
		{
			lamp4On = false;
			lamp4.SetActive(false);
		}
	}

	void EnableSliders(bool toggle)
	{
		for(int i=0; i<5; i++)
		{
			GameObject tile1 = tilesUp.transform.GetChild(i).gameObject;
			GameObject tile2 = tilesDown.transform.GetChild(i).gameObject;
			tile1.GetComponent<Slider>().enabled = toggle;
			tile2.GetComponent<Slider>().enabled  = toggle;
		}
	}
}

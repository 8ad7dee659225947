/*
 * Runs two linked puzzles. Selecting the Room7Remote item slides the remote in and then attaches
 * two horizontal sliders. Each step needs slider 1 and then slider 2 released at exact light
 * counts, and going over a target resets everything. After three steps the cap moves and the cogs
 * start turning. Only then do slot taps place or take back cog items. The right cogs in all four
 * slots send glassDown to the level, and UpdateChild spins cogs along the chain of filled slots
 * each frame.
 */
using System.Collections;
using System;
using UnityEngine;

public class Closeup7_2 : Closeup {

	public static Closeup7_2 instance;

	public GameObject cog1;
    public GameObject cog6;
    public GameObject cap;
    public GameObject remote;

    public GameObject[] cogs;
    public Sprite[] cogSprites;

	bool remotePuzzleDone;
	bool cogPuzzleDone;

	float rotation;
	
	// Lights
	public PuzzleLight[] lights1;
	public PuzzleLight[] lights2;

	// Sliders
	public GameObject slider1;
	public GameObject slider2;
	Slider sliderControl1;
	Slider sliderControl2;

	public int currentStep;
	public GameObject[] remoteLights;

	bool isInitialReset = true;
	float speed = 80f;

	public int[] lightsNum = new int[3];
	/// <summary>
	/// Item number held by each of the four slots, with 0 meaning empty; slot 2 starts with cog 4,
	/// so its first tap hands Room7Cog4 back to the inventory.
	/// </summary>
	int[] slotState = new int[]{0,0,4,0};

	int[] steps1 = { 3, 7, 16 };
	int[] steps2 = { 6, 9, 16 };
	/// <summary>
	/// Target light counts per step, with the row chosen by currentStep and the column by slider id
	/// minus one; sliders are not reset between steps, so the counts only climb: 3 then 6, 9 then
	/// 13, 16 then 16.
	/// </summary>
	int[,] steps = {{3,6}, {9,13}, {16,16}};

	public int currentSlider = 1;
	bool canMove = true;

	public override void Init(){
		instance = this;

		// Removing the handler before adding it keeps a single subscription if Init runs again.
		EventManager.OnInventoryEvent -= HandleInventoryEvent;
		EventManager.OnInventoryEvent += HandleInventoryEvent;

		SetLights (1, 0);
		SetLights (2, 0);
	}

	void OnDestroy() {
		EventManager.OnInventoryEvent -= HandleInventoryEvent;
	}

	public void SetLights(int which, int count) {
		lightsNum [which] = count;
		var lights = lights1;
		if (which == 2)
			lights = lights2;
		for (int i = 0; i < lights.Length; i++) {
			lights [i].TurnOn (i < count);
		}
	}

	void HandleInventoryEvent (EventManager.InventoryEventType type, InventoryItem item) {
		if (type == EventManager.InventoryEventType.Select && item.type == "Room7Remote") {
			ShowRemote ();
		}
		else if (type == EventManager.InventoryEventType.Deselect && item.type == "Room7Remote") {
			ShowRemote(false);
		}
	}

	void ShowRemote(bool show = true) {
		if (remote == null)
			return;
		// Stopping any running tween lets a quick select and deselect turn the remote around from
		// wherever it is.
		iTween.Stop (remote);

		var t = new Hashtable ();

		t.Add ("time", 0.6f);
		if (!show) {
			t.Add ("y", -5.45f);
			t.Add ("easeType", iTween.EaseType.easeInBack);
			Destroy (slider1.GetComponent<Slider>());
			Destroy (slider2.GetComponent<Slider>());
		} else {
			t.Add ("y", -2.27f);
			t.Add ("easeType", iTween.EaseType.easeOutBack);
			t.Add ("oncomplete", "RemoteShown");
			t.Add ("oncompletetarget", gameObject);
		}

		iTween.MoveTo (remote, t);

		Sounds.instance.Play ("Trigger", 0.6f);
	}

	public void RemoteShown() {
		sliderControl1 = slider1.AddComponent<Slider> ();
		sliderControl1.xMin = -1.713f;
		sliderControl1.xMax = 2.2f;
		sliderControl1.direction = Slider.SliderType.Horizontal;
		sliderControl1.main = this;
		sliderControl2 = slider2.AddComponent<Slider> ();
		sliderControl2.xMin = -1.713f;
		sliderControl2.xMax = 2.2f;
		sliderControl2.direction = Slider.SliderType.Horizontal;
		sliderControl2.main = this;
		ResetPuzzle ();
	}

	public override void Tapped(string tapId){
		// Slot taps count only after the remote puzzle is solved and before the cog puzzle is.
		if (!remotePuzzleDone || cogPuzzleDone)
			return;

		SlotTapped (int.Parse (tapId.Substring (4, 1)));
	}

	void SlotTapped(int n) {
		if (slotState [n] == 0) {
			var type = Inventory.instance.GetSelectedItemType ();
			if (!type.Contains("Cog"))
				return;
			Sounds.instance.Play ("MechSound1", 0.6f);
			// The ninth character of the item type is its cog number: Room7Cog3 gives 3, which
			// picks sprite 2 and is stored in the slot.
			var index = int.Parse (type.Substring (8, 1));
			cogs [n].SetActive (true);
			cogs [n].GetComponent<SpriteRenderer> ().sprite = cogSprites [index - 1];
			Inventory.instance.RemoveItemOfType (type);
			slotState [n] = index;
			CheckForComplete ();
		} else {
			Sounds.instance.Play ("MechSound3", 0.6f);
			cogs [n].SetActive (false);
			Inventory.instance.CollectItem ("Room7Cog" + slotState [n], Utils.WorldToCanvasPosition (cogs [n].transform.position), false);
			slotState [n] = 0;
		}
	}

	void CheckForComplete() {
		// Cogs 1 and 4 are accepted interchangeably in slots 1 and 3, while slot 0 needs cog 3 and
		// slot 2 needs cog 2.
		if (slotState [0] == 3 &&
			(slotState [1] == 1 || slotState [1] == 4) &&
			slotState [2] == 2 &&
			(slotState [3] == 1 || slotState [3] == 4)) {
			cogPuzzleDone = true;
			level.CloseupAction ("glassDown");
		}
	}

	void RemotePuzzleComplete() {
		if (remotePuzzleDone)
			return;

		remotePuzzleDone = true;

		Inventory.instance.RemoveItemOfType ("Room7Remote");

		Sounds.instance.Play ("doorHeavy", 0.8f);

		var t = new Hashtable ();
		t.Add ("position", new Vector3 (-3.32f, 0.94f, 0f));
		t.Add ("time", 4f);
		t.Add ("easeType", iTween.EaseType.easeInOutCubic);
		iTween.MoveTo (cap, t);

		SetLights (1, 16);
		SetLights (2, 16);
		// Unsubscribing stops later remote selections from showing the remote again;
		// ShowRemote(false) then hides it and removes the sliders.
		EventManager.OnInventoryEvent -= HandleInventoryEvent;
		ShowRemote (false);
	}

	// update the cogs
	public override void UpdateChild() {
		if (remotePuzzleDone) {
			// At speed 80 the angle grows by 80 degrees per second; cog1 always turns, and
			// neighbouring cogs use opposite directions.
			rotation += speed * Time.deltaTime;
			Quaternion rot1 = Quaternion.AngleAxis (rotation, Vector3.forward);
			Quaternion rot2 = Quaternion.AngleAxis (-rotation, Vector3.forward);
			cog1.transform.rotation = rot1;

			bool[] active = new bool[4];
			if (slotState [3] == 1 || slotState [3] == 4) {
				active [3] = true;

			}
			if (slotState [1] == 1 || slotState [1] == 4) {
				if (active [0]) {
					active [1] = true;
				}
			}
			// Slot 2 with cog 2 turns when slot 3 or slot 1 turns, slot 1 then follows slot 2, and
			// slot 0 with cog 3 follows slot 1 and also drives cog6.
			if (slotState [2] == 2) {
				if (active [3] || active [1]) {
					active [2] = true;

				}
			}
			if (slotState [1] == 1 || slotState [1] == 4) {
				if (active [2]) {
					active [1] = true;

				}
			}
			if (slotState [0] == 3) {
				if (active [1]) {
					active [0] = true;

				}
			}
			if (slotState [0] == 3) {
				if (active [0]) {
					cog6.transform.rotation = rot2;

				}
			}

			cogs[0].transform.rotation = active [0] ? rot1 : new Quaternion();
			cogs[1].transform.rotation = active [1] ? rot2 : new Quaternion();
			cogs[2].transform.rotation = active [2] ? rot1 : new Quaternion();
			cogs[3].transform.rotation = active [3] ? rot2 : new Quaternion();
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		// Slider events are ignored once the puzzle is solved and during the 0.5 s after a reset.
		if (remotePuzzleDone || !canMove)
			return;
		if (component.gameObject.name == "slider1") {
			// Movement of the inactive slider is ignored, and this early return also skips that
			// slider's release check.
			if (currentSlider == 2)
				return;

			// The slider value is scaled to lights; for example, 0.4 gives 6.4, which rounds to 6.
			var lightNum = (int) Math.Round (value * 16);
			SetLights (1, lightNum);
			SliderMoved (1);
		}
		if (component.gameObject.name == "slider2") {
			if (currentSlider == 1)
				return;

			var lightNum = (int) Math.Round (value * 16);
			SetLights (2, lightNum);
			SliderMoved (2);
		}
		if (component.gameObject.name == "slider1") {
			if (action == "release") {
				SliderReleased (1);
				return;
			}
		}
		if (component.gameObject.name == "slider2") {
		if (action == "release") {
				SliderReleased (2);
				return;
			}
		}
	}

	void SliderReleased(int id) {
		if (remotePuzzleDone)
			return;
		print ("SliderReleased " + lightsNum [id]);
		// A step counts only when the released slider shows exactly its target count.
		if (lightsNum [id] == steps [currentStep, id - 1]) {
			StepComplete ();
		}
	}

	void StepComplete() {
		// if slider 1 step completes, it should activate slider 2
		if (currentSlider == 1)
			ActivateSlider (2);
		else {
			//if slider 2 complete, reset to slider 1 and move to next step
			currentStep++;
			if (currentStep == 3)
				RemotePuzzleComplete ();
			else
				ActivateSlider (1);
		}
		Sounds.instance.Play ("ButtonBright", 0.6f);
	}

	void SliderMoved(int id) {
		if (remotePuzzleDone)
			return;
		// is it within max numbers
		if (lightsNum [id] > steps [currentStep, id - 1]) {
			ResetPuzzle ();
		}
	}

	void ResetPuzzle() {
		// The canMove guard blocks a second reset until EnableSliders runs; the first reset, which
		// comes from RemoteShown, plays no spring sound.
		if (!canMove)
			return;
		Debug.Log ("ResetPuzzle");
		if (!isInitialReset)
			Sounds.instance.Play ("Spring", 0.6f);
		isInitialReset = false;
		canMove = false;

		currentStep = 0;
		sliderControl1.ResetPosition ();
		sliderControl2.ResetPosition ();
		SetLights (1, 0);
		SetLights (2, 0);
		ActivateSlider (0);
		StartCoroutine (EnableSliders ());
	}

	void ActivateSlider(int id) {
		currentSlider = id;
		sliderControl1.Enable (id == 1, true);
		sliderControl2.Enable (id == 2, true);
		remoteLights [0].SetActive (id == 1);
		remoteLights [1].SetActive (id == 2);
	}

	IEnumerator EnableSliders() {
		yield return new WaitForSeconds (.5f);
		canMove = true;
		ActivateSlider (1);
		Sounds.instance.Play ("ButtonBright", 0.6f);
	}
    
}

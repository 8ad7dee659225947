using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Closeup6_6 : Closeup {

	public static Closeup6_6 instance;

	public GameObject panelDoor;

	// selected light
	public GameObject selectedLight;
	public int selectedLightIndex;
	public int prevSelectedIndex;

	bool elevator1Open;
	bool elevator2Open;

	// slot holders
	public List<GameObject> SlotHolder1 = new List<GameObject>();
	public List<GameObject> SlotHolder2 = new List<GameObject>();
	public List<GameObject> SlotHolder3 = new List<GameObject>();

	public List<GameObject> PrevSelected = new List<GameObject>();

	public List<GameObject> BracketHolder = new List<GameObject>();

	float startY = -1.75f;
	float slotHeight = 1f;

	public override void Init(){
		instance = this;
	}

	// set up bracket holders to start
	IEnumerator SetupStartState(GameObject bracketHolder){
		yield return new WaitForSeconds(0.2f);

		SetupBrackets(bracketHolder);
	}

	void SetupBrackets(GameObject bracketHolder){
		// set up brackets
		int bracketSize = 4;
		for (int i = 0; i < 4; i ++) {
			var bracketSlot = bracketHolder.transform.GetChild(i).gameObject;
			bracketSlot.GetComponent<Slot6>().TweenBrackets(bracketSize);
			bracketSize--;
		}
	}

	public override void Tapped(string tapId){
		switch(tapId){
		case "tap1":
			OnTapClick(SlotHolder1, -2.41f, 0);
			break;
		case "tap2":
			OnTapClick(SlotHolder2, -.1f, 1);
			break;
		case "tap3":
			OnTapClick(SlotHolder3, 2.16f, 2);
			break;
		}

	}

	void OnTapClick(List<GameObject> slotholder, float indX, int bracketInd){
		if (selectedLight) {
			// we are placing the selected into this slotholder
			PlaceSelected(slotholder, indX, bracketInd);
		} else if (!selectedLight) {
			// we are selecting from this slotholder
			SelectLight(slotholder, indX, bracketInd);
		}
	}

	void SelectLight(List<GameObject> slotholder, float indX, int bracketInd){
		if (slotholder.Count != 0) {
			// select the last item in the list
			Sounds.instance.Play("ReleaseSlider", 0.2f);
			// keep track of select
			PrevSelected = slotholder;
			selectedLight = slotholder [slotholder.Count - 1];
			var slotChildLength = slotholder [slotholder.Count - 1].name.Length;
			var digit = slotholder [slotholder.Count - 1].name.Substring (slotChildLength - 1);
			selectedLightIndex = int.Parse (digit);

			var selectVisual = selectedLight.transform.GetChild (0).gameObject;
			// unlock brackets
			UnlockCurrentBrackets(slotholder, bracketInd);
			// set select light visual on
			selectVisual.SetActive (true);
		}
	}

	void PlaceSelected(List<GameObject> slotholder, float indX, int bracketInd){
		Sounds.instance.Play("ReleaseSlider", 0.2f);

		if (CanPlaceLight (slotholder)) {
			// add to the slotholder
			slotholder.Add (selectedLight);
			// remove from previous
			PrevSelected.RemoveAt (PrevSelected.Count - 1);
			// move the light object
			selectedLight.transform.position = new Vector3(indX, startY + ((slotholder.Count - 1) * slotHeight), 0);

			// tween next brackets (THERE SHOULD ALWAYS BE A ENMPTY SPOT TO TWEEN)
			TweenBrackets (slotholder, bracketInd);
			// tween brackets to size of current on the previous slot holder
			TweenPrevious(PrevSelected, prevSelectedIndex);
			// deselect
			DeselectLight ();

			// check if complete
			CheckComplete ();
		}
	}

	bool CanPlaceLight(List<GameObject> slotholder){
		// check if we can place this light there (check that they match)
		// check against the last one
		if (slotholder.Count > 0) {
			var childLength = slotholder [slotholder.Count - 1].name.Length;
			var digit = slotholder [slotholder.Count - 1].name.Substring (childLength - 1);
			var lowestNum = int.Parse (digit);

			if (lowestNum < selectedLightIndex) {
				// deny clip
				Sounds.instance.Play ("Deny");
				return false;
			}
		}
		return true;
	}

	void UnlockCurrentBrackets (List<GameObject> slotholder, int bracketInd){
		// some sort of assign previous so we know where it is
		prevSelectedIndex = bracketInd;

		var bracket = BracketHolder [bracketInd];
		int slotLength = slotholder.Count - 1; // make sure we don't go out of range
		for (int i = slotLength; i < 4; i++) {
			var bracketSlot = bracket.transform.GetChild(i).gameObject;
			bracketSlot.GetComponent<Slot6>().TweenBrackets(4, true);
		}
	}

	void TweenBrackets(List<GameObject> slotholder, int bracketInd){
		// tween brackets
		var bracket = BracketHolder [bracketInd];
		int slotLength = slotholder.Count - 1; // make sure we don't go out of range
		for (int i = slotLength; i < 4; i++) {
			var bracketSlot = bracket.transform.GetChild(i).gameObject;
			bracketSlot.GetComponent<Slot6>().TweenBrackets(selectedLightIndex, true);
		}
	}

	void TweenPrevious(List<GameObject> slotholder, int bracketInd){
		// tween brackets from the bottom back to the closest
		var bracket = BracketHolder [bracketInd];
		int slotLength = 0; // make sure we don't go out of range
		var childLength = 0;
		var digit = "";

		if (slotholder.Count != 0) {
			childLength = slotholder [slotholder.Count - 1].name.Length;
			digit = slotholder [slotholder.Count - 1].name.Substring (childLength - 1);
			childLength = int.Parse (digit);
			Debug.Log(childLength);
			slotLength = slotholder.Count - 1;
		} else {
			childLength = 4;
		}

		for (int i = slotLength; i < 4; i++) {
			var bracketSlot = bracket.transform.GetChild(i).gameObject;
			bracketSlot.GetComponent<Slot6>().TweenBrackets(childLength, true);
		}
	}

	void DeselectLight(){
		var selectVisual = selectedLight.transform.GetChild (0).gameObject;
		// set select light visual off
		selectVisual.SetActive (false);
		// reset lights
		selectedLight = null;
		selectedLightIndex = 0;
	}

	void CheckComplete(){
		// check for complete status of what is filled
		if (SlotHolder1.Count == 4) {
			level.CloseupAction ("openLeft");
			elevator1Open = true;
		}
		if (SlotHolder3.Count == 4) {
			level.CloseupAction ("openRight");
			elevator2Open = true;
		}
		if (elevator1Open && elevator2Open) {
			EnableTapArea("tap1", false);
			EnableTapArea("tap2", false);
			EnableTapArea("tap3", false);
		}
	}

	// Opens the doors
	public void StartDelayedOpen(){
		StartCoroutine (SetupStartState(BracketHolder[1]));
		StartCoroutine (openPanelsDoor());
		level.HideBackButton ();
		Invoke ("ShowButton",2f);
	}

	public void ShowButton(){
		level.ShowBackButton ();
	}

	IEnumerator openPanelsDoor(){
		yield return new WaitForSeconds (0.2f);
		TweenPanels();
	}

	void TweenPanels(){
		Sounds.instance.Play ("MechSound4");
		int childCount = panelDoor.transform.childCount;

		float delaySpringQuad = 0.15f;

		for (int i = 0; i < childCount; i++) {
			GameObject child = panelDoor.transform.GetChild (i).gameObject;
			Hashtable ht = new Hashtable();
			ht.Add("y", -5.5f);
			ht.Add("time", 0.75f);

			ht.Add("delay", i*delaySpringQuad);
			ht.Add("easeType", iTween.EaseType.easeInOutCubic);
			ht.Add("oncomplete", "MoveComplete");
			ht.Add("oncompletetarget", gameObject);
			iTween.MoveTo(child, ht);
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "panelDoor") {

		}
	}
}

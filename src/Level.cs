/*
 * Base controller for a level scene. It maps closeup objects to their Closeup controllers,
 * switches between the main view and one closeup at a time, and routes taps, back navigation and
 * inventory selection. Main-view taps are raycast to objects whose names carry a closeup number,
 * and opening a closeup can capture a screenshot for its background. Subclasses hook in through
 * InitLevel, UpdateChild and CloseupAction, which closeups call to report progress. It also plays
 * ambient sounds at random intervals and finishes the level once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class Level : MonoBehaviour
{
	public static Level instance;
	
	public GameObject[] closeups;
	public Closeup[] closeupControllers;
	public GameObject[] tapAreas;
	public static string TAP_AREA_TAG = "TapArea";
	public GameObject mainLevel;
	public bool[] enabledCloseups;
	/// <summary>
	/// This is a zero-based index into closeups and is -1 in the main view, while ids passed to
	/// OpenCloseup and EnableCloseup are one-based.
	/// </summary>
	public int currentCloseupId = -1;
	[HideInInspector]
	public int levelId;
	public LevelUI ui;
	public Closeup currentCloseup;
	private bool inCutScene = false;
    
	private bool complete = false;
	private RenderTexture screenshotTexture;
	private Texture2D screenShot;
	private Vector2 screenshotSize = new Vector2(444, 250); 
	private RenderTexture rt;
	public bool shakeAllowed = true;
	/// <summary>
	/// GoBack sets this and the end of every Update clears it. While it is set, Update skips the
	/// click raycast.
	/// </summary>
	public bool justBack = false;
	//ambient sounds
	public string[] ambientSounds;
	public bool PlayInMainView = false;
	private bool playAmbientSounds;
	public bool randomize = true;
	public bool randomPitch = false;
	private int currentSound;
	public Vector2 soundInterval;
	private float currentInterval;
	private float lastPlayTime;
	public float ambientVolumeLevel = 0.6f;

	void Start ()
	{
		// Only the first Level to start becomes the instance; a later one returns without any
		// setup.
		if(instance != null){
			return;
		}
		instance = this;
		ui = LevelUI.instance;	
		enabledCloseups = new bool[closeups.Length];
		// closeupControllers is rebuilt in the same order as closeups, replacing any inspector
		// values.
		closeupControllers = new Closeup[closeups.Length];
		
		for(int i = 0; i < closeups.Length; i++){
			closeupControllers[i] = closeups[i].GetComponent(typeof(Closeup)) as Closeup;
		}
		for(int i = 0; i < closeupControllers.Length; i++){
			Closeup parentCloseup = null;
			// parentId is one-based and 0 means no parent, so parentId 2 links to
			// closeupControllers[1].
			int parentId = closeupControllers[i].parentId;
			if(parentId > 0){
				parentCloseup = closeupControllers[parentId-1];
			}
			closeupControllers[i].SetRelatives(this, parentCloseup);
		}
		if(Inventory.instance != null) Inventory.instance.Clear();
		// The main view is shown before InitLevel, so subclass setup such as turning tap areas off
		// runs after EnableTapAreas(true).
		OpenMainCamera();
		InitLevel();
		Invoke("StartAmbientSounds", 1f);
		screenShot = new Texture2D((int)screenshotSize.x, (int)screenshotSize.y, TextureFormat.RGB24, false);
		rt = new RenderTexture((int)screenshotSize.x, (int)screenshotSize.y, 16);
	}
	
	
	public void Explode (float time = 0.5f, float scale = 1.7f, float rotation = 0.8f, float position = 0.3f){
		// The shake plays only in the main view and only while shaking is allowed.
		if(currentCloseupId != -1 || !shakeAllowed)return;
		iTween.ShakePosition(gameObject, new Vector3(position, position, position), time);
		iTween.ShakeRotation(gameObject, new Vector3(rotation, rotation, rotation), time);
		iTween.ScaleFrom(gameObject, new Vector3(scale, scale, scale), time);
	}

	
	public virtual void InitLevel(){
		
	}
	
	/// <summary>
	/// Returns true when any UI element lies under the pointer, so Update ignores clicks on UI.
	/// </summary>
	private bool IsPointerOverUIObject() {
    UnityEngine.EventSystems.PointerEventData eventDataCurrentPosition = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
    eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();
    UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
    return results.Count > 0;
}
	
	void Update()
	{
		if(!justBack && Input.GetMouseButtonDown(0) && !IsPointerOverUIObject()){
			DoRaycast();		
		}
		if(playAmbientSounds){
			UpdateAmbientSounds();
		}
		justBack = false;
		UpdateChild();
	}
	
	public virtual void UpdateChild()
	{
		
	}
	
	public virtual void GoBack(){
		
		// An open help screen closes first and uses up the back action.
		if(Tutorial.instance != null && Tutorial.instance.isHelp){
			Tutorial.instance.CloseHelp();
			return;
		}
		justBack = true;
		Closeup lastCloseup = currentCloseup;
		// A closeup with a parent returns to that parent; anything else returns to the main view.
		if(currentCloseupId > -1 && currentCloseup.parentId != 0){
			OpenCloseup(currentCloseup.parentId);
		}else{
			OpenMainCamera();
			ui.HideBackButton();
		}
		// Leaving a popup tied to the selected inventory item also deselects that item.
		if(lastCloseup != null && lastCloseup.isPopup && lastCloseup.inventoryItemId == Inventory.instance.GetSelectedItemType()){
			Inventory.instance.DeselectItem();
		}
		EventManager.FireLevelEvent(EventManager.LevelEventType.GoBack, this, 0);
	}

	private void DoRaycast(){
		if(!mainLevel.activeSelf)return;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(ray, Mathf.Infinity);
		if(hits.Length > 0){
			// Only the first hit is examined.
			string objectName = hits[0].collider.gameObject.name;
			// For names like closeupBtn3 or closeupBtn12, the characters after the first ten give
			// the one-based id, read as two digits when the name is longer than 11.
			if(objectName.IndexOf("closeupBtn") > -1){
				// When Main.oneTapLevelFinish is set, any closeup button finishes the level
				// instead.
				if(Main.oneTapLevelFinish){
					LevelComplete();
					return;
				}
				int id = int.Parse(objectName.Substring(10,1));
				if(objectName.Length > 11){
					id = int.Parse(objectName.Substring(10,2));
				}
				OpenCloseup(id);
			}
		}	
	}
	
	internal void LevelComplete(){
		// The flag ensures the finish sound and Game.LevelComplete run only once.
		if(complete){
			return;
		}
		complete = true;
		StopAmbientSounds();
		Sounds.instance.Play("FinishLevelSound", 0.4f, true, false);
		Game.instance.LevelComplete();
	}
	

	
	public void ShowBackButton () {
		ui.ShowBackButton();
	}
	
	public void HideBackButton () {
		ui.HideBackButton();
	}
	
	public void StartCutScene () {
		inCutScene = true;
		HideBackButton();
	}
	
	public void EnableCloseup(int id, bool enable){
		// id is one-based, like OpenCloseup.
		closeupControllers[id-1].isEnabled = enable;
	}
	
	void OnEnable(){
		EventManager.OnInventoryEvent += HandleInventoryEvent;
	}
	
	void OnDisable(){
		EventManager.OnInventoryEvent -= HandleInventoryEvent;
	}
	
	void HandleInventoryEvent (EventManager.InventoryEventType type, InventoryItem item)
	{
		if(type == EventManager.InventoryEventType.Select){
			for(int i = 0; i < closeupControllers.Length; i++){
				// Selecting an item opens the first popup closeup tied to its type. Its parent
				// becomes the current closeup, one-based and 0 from the main view, or the current
				// popup's parent when a popup is already open.
				if(closeupControllers[i].isPopup && closeupControllers[i].inventoryItemId == item.type){
					closeupControllers[i].parentId = currentCloseupId+1;
					if(currentCloseup != null && currentCloseup.isPopup){
						closeupControllers[i].parentId = currentCloseup.parentId;
					}
					OpenCloseup(closeupControllers[i].id);
					break;
				}
			}
		}
		// Deselecting the item whose popup is open navigates back.
		if(type == EventManager.InventoryEventType.Deselect && currentCloseupId > -1 && currentCloseup.isPopup && currentCloseup.inventoryItemId == item.type ){
			GoBack();
		}
	}
	
	
	
	private void TakeScreenshot(){
		// The main camera renders once into rt and is copied into screenShot; targetTexture and
		// active are then reset so normal rendering resumes.
		Camera.main.targetTexture = rt;
		Camera.main.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, (int)screenshotSize.x, (int)screenshotSize.y), 0, 0, false);
		screenShot.Apply();
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
	}

	public void OpenCloseup(int id){
		// Disabled closeups ignore the request.
		if(!closeupControllers[id - 1].isEnabled){
			return;
		}
		
		// The screenshot is taken before anything is hidden, so it shows the current view. A
		// failure is logged and the closeup still opens.
		if(closeupControllers[id - 1].screenshot){
			try{
				TakeScreenshot();
			}catch(Exception e){
				Debug.Log(e);
			}
		}
		// OpenMainCamera closes the previous closeup and resets state; the target closeup then
		// replaces the main view.
		OpenMainCamera();
		mainLevel.SetActive(false);
		closeups[id - 1].SetActive(true);
		currentCloseupId = id - 1;
		currentCloseup = closeups[id-1].GetComponent(typeof(Closeup)) as Closeup;
		currentCloseup.Open();
		currentCloseup.SetScreenshotBackground(screenShot);
		ShowBackButton();
		EnableTapAreas(false);
		EventManager.FireLevelEvent(EventManager.LevelEventType.OpenCloseup, this, id);
	}

	public void EnableTapAreas(bool active){
		for(int i = 0; i < gameObject.transform.childCount; i++){
			// Only direct children tagged TapArea are toggled.
			if(gameObject.transform.GetChild(i).tag == TAP_AREA_TAG){
				gameObject.transform.GetChild(i).gameObject.SetActive(active);
			}
		}
	}

	public void OpenMainCamera(){
		
		// Unity's bool conversion also treats a destroyed closeup as absent.
		if(currentCloseup){
			currentCloseup.Close();
		}
		for(int i = 0; i < closeups.Length; i++){
			closeups[i].SetActive(false);
		}

		mainLevel.SetActive(true);
		currentCloseup = null;
		currentCloseupId = -1;
		EnableTapAreas(true);
		if(ui != null){
			ui.HideBackButton();
		}
	}

	public virtual void CloseupAction (string action) {
		
	}
	public LevelUI levelUi
	{
	        get { return ui; }
	        set { ui = value; }
	}
	public void DoInteraction (Interactable item) {
		
		// With fade, the clicked object stays while it fades out. Every other object with the same
		// name, including inactive ones found by FindObjectsOfTypeAll, is destroyed, and without
		// fade the clicked object is destroyed too.
		if(item.fade){
			Utils.Fade(item.gameObject, 0, .6f, 0);
		}
		Utils.RemoveTapArea(item.gameObject);
		switch(item.interactableType){
			case Interactable.InteractableType.Removeable:
				break;
			case Interactable.InteractableType.Pickable:
				// Pickable items enter the inventory from their on-screen position.
				Vector2 pos = Utils.WorldToCanvasPosition(item.gameObject.transform.position);
				Inventory.instance.CollectItem(item.id, pos, false);
				break;
		}
		Transform[] objectsToClear = Resources.FindObjectsOfTypeAll<Transform>();
		foreach(Transform candidate in objectsToClear) {
			if(candidate.gameObject.name == item.gameObject.name) {
				if(candidate.gameObject != item.gameObject || !item.fade){
					DestroyObject(candidate.gameObject);
				}
			}
		}
	}
	
	
	public void StartAmbientSounds(){
		if(ambientSounds == null || ambientSounds.Length == 0){
			return;
		}
		playAmbientSounds = true;
		lastPlayTime = Time.time;
		currentInterval = 0f;
	}
	
	public void UpdateAmbientSounds(){
		// A sound plays once the current interval has passed. With PlayInMainView set, no sound
		// plays inside closeups, but the timer still resets.
		if(Time.time > lastPlayTime + currentInterval){
			if(!PlayInMainView || currentCloseupId == -1 ){
				if(randomize){
					Sounds.instance.Play(ambientSounds[UnityEngine.Random.Range(0, ambientSounds.Length)], ambientVolumeLevel, randomPitch, true);
				}else{
					// Sequential mode advances before playing, so it starts at index 1, or at 0
					// when there is a single sound.
					currentSound++;
					if(currentSound >= ambientSounds.Length){
						currentSound = 0;
					}
					try{
					Sounds.instance.Play(ambientSounds[currentSound], ambientVolumeLevel, randomPitch, true);
					}catch(Exception){
					}
				}
			}
			lastPlayTime = Time.time;
			// The next gap is drawn between soundInterval.x and .y. The first interval is 0, so
			// the first sound plays on the frame after start.
			currentInterval = UnityEngine.Random.Range(soundInterval.x, soundInterval.y);
		}
	}
	
	public void StopAmbientSounds(){
		playAmbientSounds = false;
	}
}

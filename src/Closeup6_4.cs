/*
 * Controls the elevator closeup. When the card lands on "puzzle", it shows the inserted card and
 * tells the level, then 0.5 s later opens closeup 6, removes the cover and starts Closeup6_6's
 * delayed open. OpenElevatorDoor raises a door, and when the tween finishes it enables the tap
 * area of each elevator opened so far. Elevator taps are passed to the level until levelComplete
 * is true; after that, elevator1 starts the exit ride and elevator2 does nothing.
 */
using UnityEngine;
using System.Collections;

public class Closeup6_4 : Closeup {

	public static Closeup6_4 instance;
    bool elevator1Open = false;
    bool elevator2Open = false;
    bool showPuzzle = false;
	/// <summary>
	/// When true, a tap on elevator1 runs OnLevelComplete instead of reporting to the level, and
	/// taps on elevator2 are dropped.
	/// </summary>
	public bool levelComplete = false;

    public GameObject cardInsert;
    public GameObject doorPuzzleClosed;
    public GameObject doorPuzzleRight;
    public GameObject doorPuzzleLeft;
    public GameObject doorPuzzleCentral;

    public GameObject door01;
    public GameObject door02;
    public GameObject nut1;
    public GameObject nut2;
    public GameObject gauge1;
    public GameObject gauge2;
    public GameObject elevator01;


    public override void Init () {
		instance = this;
        // Both elevator tap areas stay off until a door tween finishes in MoveComplete.
        EnableTapArea("elevator1",false);
        EnableTapArea("elevator2", false);
    }


    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "elevator1":
			if(levelComplete){
				OnLevelComplete();
				return;
			}
                level.CloseupAction("elevator1");
                break;
            case "elevator2":			
				if(levelComplete){					
					return; 
				}

                level.CloseupAction("elevator2");				
                break;
            case "puzzle":
                // showPuzzle is set only in OpenPanelsCloseup, so tapping before the card is
                // inserted does nothing.
                if (showPuzzle) {
                    level.OpenCloseup(6);                    
                }                
                break;
				
        }
    }


	void OnLevelComplete() {
		// Disabled first so that repeated taps can't start the ride again.
		EnableTapArea("elevator1", false);
		Sounds.instance.Play("click", 0.6f, true, false);
		Hashtable args = new Hashtable();
		args.Add("y", 6.0f);
		args.Add("time", 5.0f);
		args.Add("easeType", iTween.EaseType.easeInOutCubic);
		iTween.MoveTo(elevator01, args);	
		Sounds.instance.Play("MachineLoop", 0.6f, true, false);

		StartCoroutine(ExitRoom());
	}

	IEnumerator ExitRoom()
	{
		// LevelComplete fires 2 s into the 5 s elevator tween, while the lift is still moving.
		yield return new WaitForSeconds(2);
		level.LevelComplete();
	}

    public void OpenElevatorDoor (int index) {        
        GameObject currentDoor;
        // Any index other than 1 is treated as door 2.
        if (index == 1){
            currentDoor = door01;
            elevator1Open = true;
        }
        else {
            currentDoor = door02;
            elevator2Open = true;
        }
        Hashtable args = new Hashtable();
        args.Add("y", 6.0f);
        args.Add("time", 1.5f);
        args.Add("easeType", iTween.EaseType.easeInOutCubic);
        args.Add("oncomplete", "MoveComplete");
		args.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(currentDoor, args);
        Sounds.instance.Play("MachineLoop", 0.6f, true, false);
	}

    void MoveComplete() {
        // The flags are never cleared, so finishing either door's tween also enables any elevator
        // that was opened earlier.
        if (elevator1Open) {
            EnableTapArea("elevator1", true);
        }
        if (elevator2Open) {
            EnableTapArea("elevator2", true);
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "puzzle") {
            cardInsert.SetActive(true);
            level.CloseupAction("cardPlaced");            
            // Calls OpenPanelsCloseup by name after 0.5 s, leaving time for the card to appear
            // before the view changes.
            Invoke("OpenPanelsCloseup",0.5f);           

        }
    }

    private void OpenPanelsCloseup() {
        level.OpenCloseup(6);
        showPuzzle = true;
        RemoveCover();
        Closeup6_6.instance.StartDelayedOpen();
    }

    public void ShowGauge() {
        gauge1.SetActive(true);
    }

    public void ShowNut() {
        nut1.SetActive(true);
    }

    public void HidNut2() {
        nut2.SetActive(false);
    }

    public void RemoveCover() {
        doorPuzzleClosed.SetActive(false);
    }


	
}

/*
 * Runs a four-dial lock panel. Collecting nut2 makes gauge2 interactable. The gauge button
 * installs gauge1 and tells the level, and the gauge1 component installs nut1, which enables the
 * dials. Each b1 to b4 tap records the dial's digit and steps its number strip one field; after
 * each tween CheckComplete compares the recorded digits. A match turns on the light, and 1.5 s
 * later the level receives "elevatorOn".
 */
using UnityEngine;
using System.Collections;

public class Closeup6_5 : Closeup {

	public static Closeup6_5 instance;

	public GameObject elevator1;
	public GameObject elevator2;
	public GameObject nut1;
	public GameObject gauge1;
	public GameObject nut2;
	public GameObject gauge2;
	public GameObject numbers1;
	public GameObject numbers2;
	public GameObject numbers3;
	public GameObject numbers4;
	public GameObject lightOn;

	/// <summary>
	/// Together with fieldWidth, this maps a strip's x position to a digit.
	/// </summary>
	float startX = 2.19f;
	float fieldWidth=0.94f;
	bool tapAreasEnabled = false;
	/// <summary>
	/// One recorded digit per dial; all start at 0.
	/// </summary>
	float[] currentCombo = new float[4];

    public override void Init() {        
		instance = this;
		gauge2.GetComponent<Interactable> ().enabled = false;
    }


    public override void Tapped(string tapId) {
        switch (tapId)
        {
            case "b1":
			MoveTarget (numbers1, 0);
                break;
            case "b2":
		    MoveTarget (numbers2, 1);                
                break;
            case "b3":
			MoveTarget (numbers3, 2);                
                break;
            case "b4":
			MoveTarget (numbers4, 3);               
                break;
            

        }
    }	

	void MoveTarget(GameObject target, int index) {
		
		// Until InstallNut1 runs, every dial tap only plays the deny sound.
		if (!tapAreasEnabled) {
			Sounds.instance.Play ("Deny", 0.6f, true, false);
			return;
		}

		// The digit is read from the position before this move. Example: x 2.19 gives 0, and x =
		// 2.19 − 5·0.94 = −2.51 gives −5, which is recorded as 5.
		float number = Mathf.Round((target.transform.position.x - startX) / fieldWidth); 		

		currentCombo [index] = Mathf.Abs (number);
		float targetX;
		// At −9 the strip wraps back to startX, which reads as 0.
		if (number == -9) {
			targetX = startX;
		} else {
			// Example: from number 0 the strip moves to x 0.94, which then reads as round((0.94 −
			// 2.19)/0.94) = round(−1.33) = −1.
			targetX = (number + 1) * fieldWidth;
		}
		TweenTarget (target, targetX);
	
	}

	void TweenTarget(GameObject target, float targetPosition) {
		Sounds.instance.Play("click", 0.6f, true, false);
		Hashtable args = new Hashtable();
		args.Add("x", targetPosition);
		args.Add("time", 0.1f);
		args.Add("easeType", iTween.EaseType.easeInOutCubic);
		args.Add("oncomplete", "CheckComplete");
		args.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(target, args);
	}

	void CheckComplete() {
		Debug.Log (currentCombo [0] + " " + currentCombo [1] + " " + currentCombo [2] + " " + currentCombo [3]);
		// Runs after every dial tween. A match clears tapAreasEnabled, so the dials can't be
		// turned after the lock opens.
		if (currentCombo [0] == 5 && currentCombo [1] == 1 && currentCombo [2] == 4 && currentCombo [3] == 7) {
			Sounds.instance.Play("PowerUp", 0.6f, true, false);
			tapAreasEnabled = false;
			lightOn.SetActive (true);
			Utils.FadeFrom(lightOn, 0, 1, 0);
			StartCoroutine (ElevatorPuzzleComplete ());
		}
	}

	IEnumerator ElevatorPuzzleComplete() {
		yield return new WaitForSeconds (1.5f);
		level.CloseupAction ("elevatorOn");
	}

	public void ShowElevator(int index) {
		if (index == 1) {
			elevator1.SetActive (true);
			elevator2.SetActive (false);
		} else {
			elevator1.SetActive (false);
			elevator2.SetActive (true);
		}
	}

	private void InstallGauge() {
		gauge1.SetActive(true);  
		level.CloseupAction("showGauge");
	}


	private void InstallNut1() {
		nut1.SetActive(true);  
		tapAreasEnabled = true;
		Closeup6_4.instance.ShowNut ();
	}

    public override void ComponentAction(BaseComponent component, float value, string action = "") {
        if (component.gameObject.name == "nut2") {
            nut2.SetActive(false);
			Closeup6_4.instance.HidNut2 ();
			Inventory.instance.CollectItem("Room6Nut", Utils.WorldToCanvasPosition(nut2.transform.position), false);
			// gauge2 only becomes interactable after nut2 has been collected.
			gauge2.GetComponent<Interactable> ().enabled = true;
        }
		if (component.gameObject.name == "gaugeBtn") {
			InstallGauge ();
			component.Enable (false, true);
		}
		if (component.gameObject.name == "gauge1") {
			InstallNut1 ();
			component.Enable (false, true);
		}
    }

	
}

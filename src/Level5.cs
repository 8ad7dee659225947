/*
 * Turns action strings sent by the level's closeups into scene changes: it toggles objects, opens
 * closeups by index and calls methods on the closeups' static instances. Action strings that
 * aren't listed are ignored.
 */
using UnityEngine;

public class Level5 : Level {

    public GameObject ladder;
    public GameObject ladderPlaced;
    public GameObject sutcaseCap;
    public GameObject clockGlow;
    public GameObject clockDoors;
    public GameObject circleObject;
    public GameObject clockCrop;
    public GameObject clockUp;
    public GameObject clockDown;
    public GameObject circlePiece;

	public override void InitLevel()
	{ 
		levelId = 5;
	}

	public override void CloseupAction(string action)
	{
		switch (action) {
		case "lock1":
			ShowLock (1);
			break;
		case "lock2":
			ShowLock (2);
			break;
		case "ladderPlaced":
			ladderPlaced.SetActive (true);
			break;
		case "suitcaseOpened":
			sutcaseCap.SetActive (false);
			break;
		case "liftClock":
			LiftClock ();
			break;
		case "activateClock":
			ActivateClockGlow ();
			break;
		case "clockOpened":
                Debug.Log("test");
			OpenClock ();
			break;
            case "hideCircle":               
                HideCirclePiece();
                break;
            case "glassRemoved":
                clockCrop.SetActive(true);
                break;
            case "exitUnlocked":
                ExitUnlocked();
                break;
		}
	}

    void ExitUnlocked() {
        // Opens closeup 8 first, then starts its delayed open through the closeup's instance.
        OpenCloseup(8);
        Closeup5_8.instance.DelayedOpen(); 
    }

    void HideCirclePiece() {
        circlePiece.SetActive(false);
    }

	public void ShowLock(int id) {
		// The lock id is set before the closeup opens, so closeup 5 opens on the requested lock.
		Closeup5_5.instance.SetLock (id);
		OpenCloseup (5);
	}

	void LiftClock() {
		OpenCloseup (1);
		// Starts the clock sequence in closeup 1 and swaps the lowered clock object for the raised
		// one.
		Closeup5_1.instance.StartClockSequence ();
        clockDown.SetActive(false);
        clockUp.SetActive(true);
        EnableCloseup(10, false);
	}

	void ActivateClockGlow() {
		clockGlow.SetActive (true);
		// Shows the glow object here, then has closeup 1 fade its glow and closeup 3 activate the
		// clock before closeup 1 opens.
		Closeup5_1.instance.FadeClockGlow ();
		Closeup5_3.instance.ActivateClock ();
		OpenCloseup (1);
	}

	void OpenClock() {
                Debug.Log("test2");
		clockDoors.SetActive (false);
	}
}

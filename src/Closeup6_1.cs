/*
 * Controls a device closeup. Placing the battery on the "device" component shows the battery, and
 * after 0.5 s the screen turns on and the monitor puzzle in Closeup6_2 starts. Tapping the device
 * opens closeup 2 only while the screen is on; tapping the desk opens closeup 3. Puzzle1Complete
 * slides the card out, turns off the device tap area and makes the card interactable.
 */
using UnityEngine;
using System.Collections;

public class Closeup6_1 : Closeup {

    public static Closeup6_1 instance;

    public GameObject card;
    public GameObject screenOn;
    public GameObject batteryPlaced;
    public GameObject hint;
    public GameObject flash;


    public override void Init() {
        instance = this;
        // The card stays non-interactable until Puzzle1Complete enables it.
        card.GetComponent<Interactable>().isEnabled = false;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "device":
                
                // Before the battery is placed the screen is off, so tapping the device does
                // nothing.
                if (!screenOn.activeSelf) {
                    return;
                }
                level.OpenCloseup(2);
                break;
            case "desk":
                level.OpenCloseup(3);
                break;
        }
    }

    public void ShowHint() {
        hint.SetActive(true);
    }

    public void Puzzle1Complete() {        
        Sounds.instance.Play("ButtonMech", 1f, true, false);
        Hashtable args = new Hashtable();
        args.Add("x", 1.5f);
        args.Add("y", 1.9f);
        args.Add("time", 0.35f);
        args.Add("easeType", iTween.EaseType.easeInOutCubic);
        iTween.MoveTo(card, args);
        // The device tap area is disabled here, so closeup 2 can no longer be opened from this
        // view once the card is out.
        EnableTapArea("device", false);
        card.GetComponent<Interactable>().isEnabled = true;
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "device") {
            batteryPlaced.SetActive(true);
            Utils.FadeFrom(batteryPlaced, 0, 1, 0);
            delayedEnable();        
        }
    }

    public void delayedEnable() {        
        StartCoroutine(EnableDevice());
    }

    IEnumerator EnableDevice()
    {
        yield return new WaitForSeconds(0.5f);
        Sounds.instance.Play("click", 0.6f, true, false);
        flash.SetActive(false);
        screenOn.SetActive(true);
        Utils.FadeFrom(screenOn, 0, 1, 0);
        // StartMonitor returns at once if its own screen is already active, so repeated calls
        // don't restart the puzzle.
        Closeup6_2.instance.StartMonitor();
    }

    public void ShowDigits() {
    }

	
}

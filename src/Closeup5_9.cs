/*
 * Runs the last step of a closeup's circle-door puzzle. A component named "door" installs the
 * object, which shows the ellipse hider and hides the circle piece in two other closeups and in
 * the level. When the hider snaps with value 0, the button appears and PopDoors springs both
 * circles apart, then turns on their sliders through EnableDrag and StartDrag. Each circle that
 * snaps marks its side open. Once both sides are open, the "door" tap area is enabled, and tapping
 * it sends "exitUnlocked" to the level.
 */
using UnityEngine;
using System.Collections;

public class Closeup5_9 : Closeup {

	public static Closeup5_9 instance;

    public GameObject elipseHider;
    public GameObject circleLeft;
    public GameObject circleRight;
    public GameObject button;
    public GameObject doorBtn;

    bool leftDoorOpen=false;
    bool rightDoorOpen=false;
    float targetSnap;

    public override void Init() {
        instance = this;
        // The sliders start disabled so the circles can't be dragged until PopDoors has moved them
        // into place.
        circleRight.GetComponent<Slider>().enabled = false;
        circleLeft.GetComponent<Slider>().enabled = false;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "door":
                // Checks both flags again, so a tap can only unlock the exit once both circles
                // have snapped.
                if (leftDoorOpen && rightDoorOpen) {
                    OpenMainDoor();
                }
                break;
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "door"){
            InstallObject();
            EnableTapArea("door", false);
        }
        // A hider snap only counts when its value is 0; a snap with any other value is ignored.
        if (component.gameObject.name == "hider" && action == "snap" && value == 0) {
            component.Enable(false, true);
            button.SetActive(true);
            StartCoroutine( PopDoors());
        }
        if (component.gameObject.name == "circleRight" && action == "snap") {
            component.Enable(false, true);
            rightDoorOpen = true;
            EnableButton();
        }
        if (component.gameObject.name == "circleLeft" && action == "snap") {
            component.Enable(false, true);
            leftDoorOpen = true;
            EnableButton();
        }
    }

    void OpenMainDoor() {
		level.CloseupAction ("exitUnlocked");
    }

    void EnableButton() {
        // This is called after either circle snaps, so the tap area turns on at the second snap,
        // in whichever order they come.
        if (leftDoorOpen && rightDoorOpen){
            EnableTapArea("door", true);
        }
    }

    IEnumerator PopDoors()
    {
        yield return new WaitForSeconds(0.35f);
        Sounds.instance.Play("Click", 0.6f, true, false);
        iTween.MoveTo(circleRight, iTween.Hash("x", 0.8f, "time", 0.3f, "easetype", "spring"));
        // Only the left tween calls back into this object. Both tweens last 0.3 s, so that one
        // callback covers both circles.
        iTween.MoveTo(circleLeft, iTween.Hash("x", -0.75f, "time", 0.3f, "easetype", "spring", "oncomplete", "EnableDrag", "oncompletetarget",this.gameObject));
    }

    void EnableDrag() {
        StartCoroutine(StartDrag());
    }

    IEnumerator StartDrag() {
        yield return new WaitForSeconds(0.3f);
        circleRight.GetComponent<Slider>().enabled = true;
        circleLeft.GetComponent<Slider>().enabled = true;
    }


    void InstallObject() {
        EnableTapArea("door",false);
        elipseHider.SetActive(true);
        Closeup5_7.instance.HideCirclePiece();
        Closeup5_8.instance.HideCirclePiece();
        level.CloseupAction("hideCircle");

    }
        
}

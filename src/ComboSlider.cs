/*
 * Represents one lock pin whose sliderPos records how many steps of 0.57 local units it has been
 * folded. FoldPinUp moves the pin by the difference between the new step and the current one.
 * ResetPin tweens it back to the local y recorded at Start and sets sliderPos to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ComboSlider : MonoBehaviour
{
    public int sliderQueueOrder;
    public int sliderPos, clipId;
    public bool isLast;
    float startY;
    float foldDistance = 0.57f;

    public void Start()
    {
        startY = gameObject.transform.localPosition.y;
    }

    public void FoldPinUp(int foldFactor)
    {
        Sounds.instance.Play("Click");
        // Example: from sliderPos 1, a clip width of 3 moves the pin up by 0.57 × 2 = 1.14; a
        // smaller width moves it down.
        float pinMoveDist = foldDistance * (foldFactor - sliderPos);
        sliderPos = foldFactor;

        Hashtable moveTween = new Hashtable();
        moveTween.Add("y", pinMoveDist);
        moveTween.Add("time", 0.15);
        moveTween.Add("easeType", iTween.EaseType.easeInOutCubic);
        moveTween.Add("isLocal", true);
        iTween.MoveBy(gameObject, moveTween);
    }

    public void ResetPin(float delay)
    {
        sliderPos = 0;

        Hashtable moveTween = new Hashtable();
        moveTween.Add("y", startY);
        moveTween.Add("time", 0.15);
        moveTween.Add("delay", delay);
        moveTween.Add("easeType", iTween.EaseType.easeInOutCubic);
        moveTween.Add("isLocal", true);
        iTween.MoveTo(gameObject, moveTween);
    }
}

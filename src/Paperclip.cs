/*
 * Describes one draggable clip, its width, and the row of pins it can push. GetNextPin returns the
 * first pin, in child order, whose sliderPos is still below clipWidth. ResetClip tweens the clip
 * back to the world x recorded at Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Paperclip : MonoBehaviour
{
    public Closeup14_3 main;
    public GameObject pins, nextPin;
    public int clipId, clipWidth;
    public float offsetToPins, startX;
    public bool sequenceComplete;

    public void Start()
    {
        startX = gameObject.transform.position.x;
    }

    public GameObject GetNextPin()
    {
        int count = pins.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if(i == count)
            {
                sequenceComplete = true;
            }
            GameObject pin = pins.transform.GetChild(i).gameObject;
            int pos = pin.GetComponent<ComboSlider>().sliderPos;
            // Example: with clipWidth 2 and pin positions 2, 2, 1, the third pin is returned.
            if (pos < clipWidth)
                return pin;
        }
        // Reached only when every pin is at or past clipWidth; the clip is then flagged complete
        // and its last pin is returned.
        sequenceComplete = true;
        return pins.transform.GetChild(count - 1).gameObject;
    }

    public void ResetClip()
    {
        Hashtable moveTween = new Hashtable();
        moveTween.Add("x", startX);
        moveTween.Add("time", 0.15);
        moveTween.Add("easeType", iTween.EaseType.easeInOutCubic);
        moveTween.Add("isLocal", false);
        iTween.MoveTo(gameObject, moveTween);
    }
}

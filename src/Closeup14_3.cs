/*
 * Runs a lock puzzle in which paper clips are dragged sideways to push pins into place. Tapping
 * the lock with the "Room14Sperc" item selected reveals the clips. ComponentAction then caches the
 * dragged clip and its next pin, and on every report checks whether the clip has reached that pin.
 * A reached pin folds only if it belongs to this clip and is the next step in a sequence counted
 * across all clips; any other fold resets every pin and clip. Finishing a clip's last pin marks
 * the upper or lower row done, and both rows together disable the clips and report
 * "UnlockPuzzleComplete" to the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Closeup14_3 : Closeup
{
    public static Closeup14_3 instance;
    public GameObject pinsUp, pinsDown, paperClips, blocker, nextPin;
    private GameObject currentPaperClip;
	private float sliderOffset;
    private int paperClipId;
    private int paperClipWidth;
    /// <summary>
    /// Counts folds since the last reset across all clips and is compared with each pin's
    /// sliderQueueOrder, so pins must fold in one global order.
    /// </summary>
    private int counter = 0;
    private float initalClipOffset1 = 0.1f;
    private bool pinsUpUnlocked, pinsDownUnlocked;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "lockTap":
                if (Inventory.instance.GetSelectedItemType() == "Room14Sperc")
                {
                    Sounds.instance.Play("Woosh");
                    paperClips.SetActive(true);
                    EnableTapArea("lockTap", false);
                    Inventory.instance.RemoveItemOfType("Room14Sperc");
                }
                break;
        }
    }

    void FoldPinUp()
    {
        counter++;
        // Raises the clip slider's xMin to the clip's current x; ResetPuzzle puts it back to the
        // clip's startX.
        currentPaperClip.GetComponent<Slider>().xMin = currentPaperClip.transform.position.x;
        // Example: the third fold since a reset succeeds only on a pin whose clipId equals the
        // dragged clip's clipId and whose sliderQueueOrder is 3.
        if (nextPin.GetComponent<ComboSlider>().clipId == currentPaperClip.GetComponent<Paperclip>().clipId && nextPin.GetComponent<ComboSlider>().sliderQueueOrder == counter)
        {
            nextPin.GetComponent<ComboSlider>().FoldPinUp(paperClipWidth);
            if (!nextPin.GetComponent<ComboSlider>().isLast)
            {
                nextPin = currentPaperClip.GetComponent<Paperclip>().GetNextPin();
            }
            else
            {
                CheckComplete();
                // After a clip's last pin, nextPin points at blocker until the next startDrag
                // picks a pin again.
                nextPin = blocker;
            }
        }
        else
        {
            ResetPuzzle();
        }
    }

    void UpdateSlider(GameObject slider)
    {
        // The clip counts as reaching the pin once its x plus the clip's offsetToPins passes the
        // pin's x.
        if (slider.transform.position.x + sliderOffset > nextPin.transform.position.x)
        {
            FoldPinUp();
        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (action == "startDrag")
        {
            currentPaperClip = component.gameObject;
            paperClipWidth = component.gameObject.GetComponent<Paperclip>().clipWidth;
            paperClipId = component.gameObject.GetComponent<Paperclip>().clipId;
            nextPin = component.GetComponent<Paperclip>().GetNextPin();
            sliderOffset = component.GetComponent<Paperclip>().offsetToPins;
            component.GetComponent<Slider>().doUpdate = true;
        }
        // Runs for every action, including "release", before doUpdate is turned off.
        UpdateSlider(component.gameObject);
        if (action == "release")
        {
            component.GetComponent<Slider>().doUpdate = false;
        }
    }

    private void ResetPuzzle()
    {
        counter = 0;
        pinsUpUnlocked = false;
        pinsDownUnlocked = false;
        Sounds.instance.Play("MechSound3");
        // Walks the pins from last child to first; pinsDown is read with the same index, so it
        // needs at least as many children as pinsUp.
        int count = pinsUp.transform.childCount-1;
        for (int i = count; i > -1; i--)
        {
            // Staggers the reset from the last pin outward: with five pins, count is 4, so the
            // last pin starts at 0 s and the first at 0.08 s.
            float delay = 0.02f * (count - i);
            GameObject pinUp = pinsUp.transform.GetChild(i).gameObject;
            GameObject pinDown = pinsDown.transform.GetChild(i).gameObject;
            pinUp.GetComponent<ComboSlider>().ResetPin(delay);
            pinDown.GetComponent<ComboSlider>().ResetPin(delay);
        }

        int clipCount = paperClips.transform.childCount;
        for (int i = 0; i < clipCount; i++)
        {
            GameObject clip = paperClips.transform.GetChild(i).gameObject;
            clip.GetComponent<Slider>().doUpdate = false;
            clip.GetComponent<Slider>().xMin = clip.GetComponent<Paperclip>().startX;
            clip.GetComponent<Paperclip>().ResetClip();
        }
    }

    private void CheckComplete()
    {
        // Clips with id 1 or 2 complete the upper row; any other id completes the lower row.
        if(paperClipId == 1 || paperClipId == 2)
        { 
            pinsUpUnlocked = true;
        }
        else
        {
            pinsDownUnlocked = true;
        }
        if(pinsUpUnlocked && pinsDownUnlocked)
        {
            PuzzleComplete();
        }
    }

    private void PuzzleComplete()
    {
        int clipCount = paperClips.transform.childCount;
        for (int i = 0; i < clipCount; i++)
        {
            GameObject clip = paperClips.transform.GetChild(i).gameObject;
            clip.GetComponent<Slider>().enabled = false;
        }
        Invoke("OnPuzzleComplete", 0.5f);
    }

    void OnPuzzleComplete()
    {
        level.CloseupAction("UnlockPuzzleComplete");
    }
}

/*
 * Closeup with a locked small box and a scheme hint. A tap on lockTap asks the level to open
 * closeup 3, and a tap on schemeTap shows the big hint until Hide3SchemeHint is called. Unlocking
 * turns the lock tap off, fades the box cap and makes the box content interactable.
 */
using UnityEngine;

public class Closeup14_1 : Closeup
{
    public static Closeup14_1 instance;
    public GameObject smallBoxCap, smallBoxContent, schemeHintBig;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "lockTap":
                level.OpenCloseup(3);
                break;
            case "schemeTap":
                Show3SchemeHint();
                break;
        }
    }

    public void OnSmallBoxUnlocked()
    {
        EnableTapArea("lockTap", false);
        Sounds.instance.Play("MetalHatch");
        Utils.Fade(smallBoxCap, 0f, 0.6f, 0);
        smallBoxContent.GetComponent<Interactable>().isEnabled = true;
    }

    void Show3SchemeHint()
    {
        schemeHintBig.SetActive(true);
        Sounds.instance.Play("Click", 0.6f);
    }

    public void Hide3SchemeHint()
    {
        schemeHintBig.SetActive(false);
    }
}

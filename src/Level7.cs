/*
 * Level 7 controller: it sets the level id, loops the lightsOff fade, spins the rays, and turns
 * action strings from closeups into calls on other closeups. Some actions first open a closeup by
 * index and then start that closeup's animation. Back is intercepted on Closeup7_6 while the mask
 * or sceptre is selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7 : Level
{
    public GameObject glass;
    public GameObject throne;
    public GameObject rays;
    private float rotation;
    public GameObject lightsOff;
    float speed = 8f;

    #region level initializer
    public override void InitLevel()
    {
        levelId = 7;
        HideLights();
    }
    #endregion

    /// <summary>
    /// ShowLights and HideLights call each other by name through iTween's oncomplete, giving an
    /// endless 3-second fade in and out.
    /// </summary>
    public void ShowLights()
    {
        Hashtable ht = new Hashtable();
        ht.Add("alpha", 1);
        ht.Add("time", 3);
        ht.Add("oncomplete", "HideLights");
        ht.Add("oncompletetarget", gameObject);

        iTween.FadeTo(lightsOff, ht);

    }

    public void HideLights()
    {
        Hashtable ht = new Hashtable();
        ht.Add("alpha", 0);
        ht.Add("time", 3);
        ht.Add("oncomplete", "ShowLights");
        ht.Add("oncompletetarget", gameObject);

        iTween.FadeTo(lightsOff, ht);
    }

    public override void UpdateChild()
    {
        // The rotation grows by 8 degrees per second of frame time, about the z axis.
        rotation = rotation + speed * Time.deltaTime;
        Quaternion rot = Quaternion.AngleAxis(rotation, Vector3.forward);
        rays.transform.rotation = rot;
    }

    #region closeup actions
    public override void CloseupAction(string action)
    {
        switch (action)
        {
            case "openSideDoor":
                OpenSideDoor();
                break;

            case "doorCoverOff":
                RemoveDoorCover();
                break;

            case "pipeCover":
                RemovePipeCover();
                break;

            case "glassDown":
                StartCoroutine(RemoveGlass());
                break;

            case "throneDown":
                RemoveThrone();
                break;

            case "doorUnlocked":
                // Invoke finds DoorUnlockComplete by name after 0.5 seconds, so renaming that
                // method would stop the unlock from running.
                Invoke("DoorUnlockComplete", 0.5f);
                break;
        }
    }

    public void DoorUnlockComplete()
    {
        Sounds.instance.Play("Woosh", 0.6f, true, false);
        OpenCloseup(1);
        Closeup7_1.instance.DelayedDoorAnimation();
        HideBackButton();
    }

    private void RemoveThrone()
    {
        throne.SetActive(false);
    }

    IEnumerator RemoveGlass()
    {
        // The glass animation starts 2 seconds after the action, once closeup 1 has been opened.
        yield return new WaitForSeconds(2f);
        OpenCloseup(1);
        Sounds.instance.Play("keyLocking", 1f, true, false);
        Closeup7_1.instance.DelayedGlassAnimation();
        glass.SetActive(false);
    }

    private void OpenSideDoor()
    {
        OpenCloseup(3);
        Closeup7_3.instance.StartDelayedOpen();
    }

    private void RemoveDoorCover()
    {
        Closeup7_3.instance.OpenCover();
    }

    private void RemovePipeCover()
    {
        Closeup7_5.instance.RemovePipeCover();
    }
    #endregion

    public override void GoBack()
    {
        // On Closeup7_6 with either item selected, the first back press only deselects the item
        // and stays on the closeup; the next press leaves normally.
        if ((Inventory.instance.GetSelectedItemType() == "Room7Mask" || Inventory.instance.GetSelectedItemType() == "Room7Scipter") && currentCloseup == Closeup7_6.instance)
        {
            Sounds.instance.Play("Click", 0.6f, true, false);
            Inventory.instance.DeselectItem();
        }
        else
        {
            base.GoBack();
        }
    }
}

/*
 * Closeup with a pipe tap that opens closeup 6 and a pipe cover that can be hidden from outside.
 */
using UnityEngine;

public class Closeup7_5 : Closeup
{
    #region properties
    public static Closeup7_5 instance;

    public GameObject pipeCover;
    public GameObject crystal;
    #endregion

    #region initor
    public override void Init()
    {
        instance = this;
    }
    #endregion

    #region TapDetection
    // CALLED BY CLOSEUP TAP
    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "pipes":
                level.OpenCloseup(6);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Level7 calls this when the cover is cut away in Closeup7_6, so this view shows the same
    /// state.
    /// </summary>
    public void RemovePipeCover()
    {
        pipeCover.SetActive(false);
    }

    #region component interactions
    // GLOBAL FUNCTION CALLED BY ANY COMPONENT WHEN IT IS CHANGED
    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "device")
        {

        }
    }
    #endregion
}

/*
 * Localizes a child Text at Start from a text id, applying the primary font, an optional font-size
 * reduction for non-default fonts, and case changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomButton : MonoBehaviour
{
    public string textId;
    public bool allCaps = true;
    public bool active = true;
    public bool allLowerCase = false;

    public bool reduceNonDefault = false;
    public int longerThan = 0;
    public int reduceAmount = 0;

    // Use this for initialization
    void Start ()
    {
        if(!active)
            return;
        
        Text t = gameObject.GetComponentInChildren<Text>();
        if(textId == null || t == null)
            return;

        t.font = Language.font1;
        string text = Language.GetText(textId);

        if(reduceNonDefault && !Language.isDefaultFont)
        {
            // With longerThan 0 every text shrinks; otherwise, e.g. with longerThan 10, only texts
            // of 11 or more characters shrink.
            if(longerThan == 0 || text.Length > longerThan)
                t.fontSize -= reduceAmount;
        }
        
        if(allCaps)
            text = text.ToUpper();
        
        // Runs after the upper-case step, so enabling both leaves the text lower case.
        if(allLowerCase)
            text = text.ToLower();
        
        t.text = text;
    }
}

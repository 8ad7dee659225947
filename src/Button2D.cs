/*
 * A press-and-release button that reports to its Closeup through ComponentAction. It sends 1 with
 * "mouseDown" and 0 with "mouseUp", and ignores both while disabled.
 */
using UnityEngine;


public class Button2D : BaseComponent
{    
	public bool pressed;
    public string soundId = "SnapWoosh";

    // Use this for initialization
    public override void Init()
    {
       
    }  


    void OnMouseDown()
    {
        if (!isEnabled) return;
        pressed = true;
        main.ComponentAction(this, 1f,"mouseDown");      
    }

    void OnMouseUp()
    {
        if (!isEnabled) return;
        pressed = false;        
        main.ComponentAction(this, 0, "mouseUp");          
    }
}

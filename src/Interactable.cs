/*
 * A tappable object that, when enabled and not under a UI element, passes itself to
 * Level.instance.DoInteraction and then tells its Closeup if one is set. The sound plays only for
 * Removeable items, and only when soundId is not "none".
 */
using UnityEngine;

public class Interactable : BaseComponent
{    
	public enum InteractableType { Removeable, Pickable };
	public InteractableType interactableType;
    public string id;
    public bool fade = true;
    public string soundId = "Click";

    // Use this for initialization
    public override void Init()
    {
       
	}
                      
    void OnMouseDown()
    {
        if (!isEnabled || IsPointerOverUIObject()) return;

		Level.instance.DoInteraction (this);
        if (main != null)
            main.ComponentAction(this, 0,"");
        if (soundId != "none")
        {
            if (interactableType == InteractableType.Removeable)
            {
                Sounds.instance.Play(soundId, 0.6f, true, false);
            }
        }
  	}    
}

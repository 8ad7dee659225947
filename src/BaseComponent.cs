/*
 * The base for tappable scene objects that belong to a Closeup. Start adds a 2D box collider,
 * which Unity sizes by default to the object, then scales it by colliderScale, applies
 * colliderOffset and calls the virtual Init. isEnabled gates input in subclasses, and Enable also
 * tells them of the change through OnEnabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class BaseComponent : MonoBehaviour
{
    public bool isUI;
	public Closeup main;        
    [HideInInspector]                
    public BoxCollider2D tapArea;
   
    public Vector2 colliderScale;
    public Vector2 colliderOffset;

    public bool isEnabled= true;
    public bool doUpdate = true;

    // Use this for initialization
    void Start ()
	{
		tapArea = gameObject.AddComponent<BoxCollider2D>();
        // A zero on one scale axis leaves that axis unchanged; for example, a scale of (1.5, 0)
        // widens the box by half and keeps its height.
        if(colliderScale.x != 0)
            tapArea.size = new Vector2(tapArea.size.x * colliderScale.x, tapArea.size.y);
        if (colliderScale.y != 0)
            tapArea.size = new Vector2(tapArea.size.x, tapArea.size.y * colliderScale.y);
        tapArea.offset = colliderOffset;
        Init ();
	}

	public virtual void Init ()
	{
		
	}
    
    public void Enable(bool enable, bool keepUpdating = true)
    {
        isEnabled = enable;
        doUpdate = keepUpdating;
        OnEnabled(isEnabled);
    }

    public virtual void OnEnabled(bool enable)
    {
        
    }

    public bool IsPointerOverUIObject()
    {
        // UI components skip the check and always return false, so an overlapping UI element never
        // blocks their taps.
        if (isUI) return false;
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    public virtual void Finish()
    {
                       
    }

}

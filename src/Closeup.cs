/*
 * The base for a zoomed-in view inside a level. On each new mouse press that is not over UI, it
 * casts a 2D ray from the main camera and passes the name of the first collider hit to the virtual
 * Tapped. UpdateChild gives subclasses a hook that runs every frame. Tap areas live under a child
 * named TapAreas and can be switched on or off by name. SetRelatives links the level and parent
 * closeup and runs Init again, so Init can run twice for one closeup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Closeup : MonoBehaviour
{    
    public int id;
    public int parentId;

    public bool isPopup = false;  
    public bool screenshotBackground = false;    
    public string inventoryItemId;
    public SpriteRenderer screenshot;
    [HideInInspector]
    public Level level;
    public Closeup parentCloseup;
    private GameObject tapAreas;

    public bool isEnabled = true;     

    void Start()
    {        
        // A missing TapAreas child throws here and the exception is swallowed, leaving tapAreas
        // null, so EnableTapArea has nothing to toggle.
        try
        {
            tapAreas = gameObject.transform.FindChild("TapAreas").gameObject;
        }
        catch (System.Exception) { }        
        Init();    
	}

    public virtual void Init()
    {
    }
    
    public virtual void SetScreenshotBackground(Texture2D texture)
    {
        if(!screenshotBackground || screenshot == null || texture == null)
            return;       
        screenshot.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // The sprite is centred horizontally on the main camera at z zero and tinted gray.
        screenshot.transform.position = new Vector3(Camera.main.transform.position.x,0,0);
        screenshot.color = Color.gray;
    }
	
	public virtual void ComponentAction(BaseComponent component, float value, string action = "")
	{
		
	}


    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !IsPointerOverUIObject())
        {
            DoRaycast();
        }
        UpdateChild();
    }

    bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    public virtual void UpdateChild()
    {

    }

    public void EnableTapArea(string name, bool active)
    {
        if (tapAreas == null) return;
        Transform t = tapAreas.transform.FindChild(name);
        if (t)
        {
            t.gameObject.SetActive(active);
        }
    }   

    public void SetRelatives(Level l, Closeup p)
    {
        level = l;
        parentCloseup = p;
        Init();
    }

    void DoRaycast()
    {
        if (!gameObject.activeSelf) return;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D[] hits;
        hits = Physics2D.GetRayIntersectionAll(ray, Mathf.Infinity);
        if (hits.Length > 0)
        {
            // Only the first hit counts, and its GameObject name serves as the tap id, so tap
            // objects must carry the names that subclasses check for.
            string tapId = hits[0].collider.gameObject.name;
            Tapped(tapId);
        }
    }
    
    public virtual void Tapped(string tapId)
    {

    }
    public void Show()
	{
		
	}
	
	public virtual bool GoBack()
	{        
        return false;
	}

    public virtual void Open()
    { }

    public virtual void Close()
	{        
	}

    void OnDisable()
    {
    }
    
   
}

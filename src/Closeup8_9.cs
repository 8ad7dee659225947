/*
 * UV flashlight closeup in which selecting the UV flashlight item opens a cutout circle on the
 * hidden text, and dragging moves it. Drags set a target position, Update eases the circle toward
 * it, and UpdateFlashlight writes position and size to the material each frame. Deselecting the
 * item shrinks the circle to zero.
 */
using UnityEngine;

public class Closeup8_9 : Closeup 
{	
	public static Closeup8_9 instance;

	public SpriteRenderer textUV;

	public float smoothing = 0.1f;

	private float size = 0;
	private float targetSize = 0;

	private Vector3 offset;

	private Vector3 position;
	private Vector3 targetPosition;

	private Vector3 startPosition = new Vector3(0, 1, 0);

	private Vector3 velocity = Vector3.zero;

	public bool flashlightOn;
	private bool dragging;

	public override void Init()
	{
		instance = this;

		// Removing before adding keeps a single handler if Init runs more than once.
		EventManager.OnInventoryEvent -= new EventManager.InventoryEvent(HandleInventoryEvent);
		EventManager.OnInventoryEvent += new EventManager.InventoryEvent(HandleInventoryEvent);

		UpdateFlashlight();
	}

	private void OnDisable()
	{
		// Clears a drag left open if the closeup is disabled before the mouse is released.
		dragging = false;
	}

	private void OnDestroy()
	{
		EventManager.OnInventoryEvent -= new EventManager.InventoryEvent(HandleInventoryEvent);
	}

	void OnMouseDown()
	{
		if (!flashlightOn)
		{
			return;
		}
	    
	    dragging = true;
	    
	    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
	}

	void OnMouseUp()
	{
	    dragging = false;
	}

	void Update()
	{
	    if(dragging)
	    {
	    	targetPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
	    }

	    position = Vector3.SmoothDamp(position, targetPosition, ref velocity, smoothing);

	    UpdateFlashlight();
	}

	public override void UpdateChild()
	{
		UpdateFlashlight();
	}

	private void HandleInventoryEvent(EventManager.InventoryEventType type, InventoryItem item)
	{
		if (type == EventManager.InventoryEventType.Select && item.type == "Room8flashlightUV")
		{
			ShowFlashlight(true);
		}
		else if (type == EventManager.InventoryEventType.Deselect && item.type == "Room8flashlightUV")
		{
			ShowFlashlight(false);
		}
	}

	private void UpdateFlashlight()
	{
		if (textUV == null)
		{
			return;
		}

		// Packs circle x, y and size into _CutoutParams, with 6 as the fourth component.
		textUV.material.SetVector("_CutoutParams", new Vector4(position.x, position.y, size, 6));
	}

	private void ShowFlashlight(bool show)
	{
		flashlightOn = show;

		size = flashlightOn ? 4 : 0;
		// Each show or hide recentres the circle at (0,1) with no pending movement.
		position = startPosition;
		targetPosition = startPosition;

		UpdateFlashlight();
	}
}

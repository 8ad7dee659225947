/*
 * Draggable block that slides on one axis at a time within four bounds and reports pick-up and
 * release to a Closeup14_11. A press stores the pointer offset and calls PickUpBlock. While the
 * block is held, Update picks the axis from the first movement, clamps the target and eases the
 * transform toward it. Release calls SnapBlock, and SetLimits must run before any drag.
 */
using UnityEngine;

public class Block14 : MonoBehaviour 
{	
	public Closeup main;
	public Vector2 tile;
	public int id;
	public int type;

	[HideInInspector]
	public BoxCollider2D tapArea;

	private Vector3 offset;
    
	public Vector3 position;

	private bool dragging;
	public bool updatePosition = true;

	public bool enabled = true;

	/// <summary>
	/// Bounds are read as min x, max y, max x, min y, matching the Clamp calls in Update.
	/// </summary>
	private float[] limits;

	private Vector3 velocity = Vector3.zero;
	public float smoothing = 0.1f;

	/// <summary>
	/// -1 means no axis chosen, 0 horizontal, 1 vertical.
	/// </summary>
	private int direction = -1;
	public bool canMove = true;

	private void Start()
	{
		tapArea = gameObject.GetComponent<BoxCollider2D>();
		position = gameObject.transform.localPosition;
	}

	public void SetLimits(float[] restrictions)
	{
		limits = restrictions;
		DetermineDirection();
	}

	/// <summary>
	/// An axis counts as fixed when both its bounds equal the current coordinate; direction changes
	/// only when exactly one axis is free.
	/// </summary>
	private void DetermineDirection()
	{
		bool horizontal = true;
		
		if (limits[0] == position.x && limits[2] == position.x)
		{
			horizontal = false;	
		}

		bool vertical = true;

		if (limits[1] == position.y && limits[3] == position.y)
		{
			vertical = false;	
		}

		if (horizontal && !vertical)
		{
			direction = 0;		//Going horizontal
		}

		if (vertical && !horizontal)
		{
			direction = 1;		//Going vertical
		}
	}

	public void SetOnTile(Vector2 t, Vector3 tilePosition, bool instant = true)
	{
		tile = t;
		position = tilePosition;

		if (instant)
		{
			gameObject.transform.position = position;
		}
	}

	void OnMouseDown()
	{
		if (!enabled)
		{
			return;
		}
	    
	    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
	    dragging = true;
		direction = -1;

		((Closeup14_11)main).PickUpBlock(this);

		Sounds.instance.Play("Click", 0.3f, true, false);
	}

	void OnMouseUp()
	{
	    dragging = false;
		((Closeup14_11)main).SnapBlock(this);
	}

	void Update()
	{
		if (!canMove)
		{
			return;
		}

	    if(dragging)
	    {
			Vector3 target = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));

			if (direction == -1)
			{
				float dX = Mathf.Abs((target.x + offset.x) - position.x);
				float dY = Mathf.Abs((target.y + offset.y) - position.y);

				// Under 0.1 on both axes the axis stays undecided; for example, dX 0.05 and dY 0.2
				// locks the drag vertical.
				if (dX < 0.1 && dY < 0.1)
				{
					return;
				}

				if (dX > dY)
				{
					direction = 0;
				}
				else
				{
					direction = 1;
				}
			}

			if (direction == 0)
			{
				position.x = target.x + offset.x;
			}

			if (direction == 1)
			{
				position.y = target.y + offset.y;
			}


			position.x = Mathf.Clamp(position.x, limits[0], limits[2]);
			position.y = Mathf.Clamp(position.y, limits[3], limits[1]);
	    }

	    if (updatePosition)
	    {
	    	transform.position = Vector3.SmoothDamp(transform.position, position, ref velocity, smoothing);
	    }
	}
}

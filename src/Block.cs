/*
 * Drags one block of a sliding-block puzzle along a single axis and eases it toward a target
 * position. On mouse down it asks its Closeup4_9 owner for permission, and the owner recomputes
 * the clamp limits through SetLimits. Update then moves the target along the chosen axis, clamps
 * it and SmoothDamps the transform toward it. On mouse up the owner snaps the block back onto a
 * grid tile.
 */
using UnityEngine;

public class Block : MonoBehaviour {

	public Closeup main;
	public Vector2 tile;
	[HideInInspector]
	public BoxCollider2D tapArea;
	public int id;

	private Vector3 offset;
	private Vector3 velocity = Vector3.zero;
	public Vector3 position;
	public bool updatePosition = true;
	public float smoothing = 0.1f;

	bool dragging;
	int direction = -1;
	/// <summary>
	/// Order is minimum x, maximum y, maximum x, minimum y, as built by
	/// Closeup4_9.UpdateBlockLimits; Update clamps y between elements 3 and 1.
	/// </summary>
	float[] limits;

	void Start() {
		tapArea = gameObject.AddComponent<BoxCollider2D>();
		position = gameObject.transform.localPosition;
	}

	public void SetLimits(float[] restrictions) {
		limits = restrictions;
		DetermineDirection();

	}

	/// <summary>
	/// Locks the axis when the limits allow movement along only one of them: equal x limits give
	/// vertical (1), and equal y limits give horizontal (0). If both axes or neither are free,
	/// direction stays -1 and Update picks it from the first drag.
	/// </summary>
	void DetermineDirection() {
		bool xd = true;
		if (limits[0] == position.x && limits[2] == position.x) {
			xd = false;
		}
		bool yd = true;
		if (limits[1] == position.y && limits[3] == position.y) {
			yd = false;
		}


		if(xd && !yd) {
			direction = 0;
		}
		if(yd && !xd) {
			direction = 1;
		}


	}

	public void SetOnTile(Vector2 t, Vector3 tilePosition, bool instant = true) {
		tile = t;
		position = tilePosition;
		if (instant) {
			gameObject.transform.position = position;
		}
	}

	
	void OnMouseDown() {
		// Reset before PickUpBlock so that SetLimits can lock a new axis for this drag.
		direction = -1;
		if (!((Closeup4_9)main).PickUpBlock(this))
			return;

		// The offset keeps the grab point under the cursor so the block does not jump to the
		// pointer.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		dragging = true;

	}

	
	void OnMouseUp() {
		dragging = false;
		((Closeup4_9)main).SnapBlock(this);
	}

	

	void Update() {
		if (dragging) {
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));



			// Until the cursor moves 0.1 units on an axis the block stays put; then the larger
			// movement picks the axis for the rest of the drag.
			if (direction == -1) {
				float diffx = Mathf.Abs(mousePosition.x + offset.x - position.x);
				float diffy =  Mathf.Abs(mousePosition.y + offset.y - position.y);
				if (diffx < 0.1 && diffy < 0.1) {
					return;
				}


				if (diffx > diffy) {
					direction = 0;


				}
				else {
					direction = 1;


				}

		}
			
			if (direction == 0) {
				position.x = mousePosition.x + offset.x;


			}

			if (direction == 1) {
				position.y = mousePosition.y + offset.y;


			}
			position.x = Mathf.Clamp(position.x, limits[0], limits[2]);

			position.y = Mathf.Clamp(position.y, limits[3], limits[1]);

			

		}

		// Closeup4_9 clears this while the wheel turns, so the parented block follows the rotation
		// instead of being pulled back.
		if (updatePosition)
			transform.position = Vector3.SmoothDamp(transform.position, position, ref velocity, smoothing);
	}
	
}

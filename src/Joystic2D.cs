/*
 * Draggable knob that follows the pointer within a circle of the given radius around its start
 * point and eases back to the center when released. Each frame, Update smooths the knob toward its
 * target and publishes its offset as value, scaled so the rim reads about 1.
 */
using UnityEngine;

public class Joystic2D : BaseComponent {
	private Vector3 offset;
	private Vector3 startPosition;
	private Vector3 targetPosition;
	private Vector3 velocity = Vector3.zero;
	public Vector2 value = new Vector2();
	public float smoothing = 0.1f;
	public bool dragging;
	public float radius = 0.6f;




	public override void Init () {
		startPosition = gameObject.transform.position;
		targetPosition = startPosition;
	}
	
	void OnMouseDown(){
		if (!isEnabled) return;
		if (IsPointerOverUIObject()) return;
		Sounds.instance.Play("ButtonBright", 1f, true);
		dragging = true;
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
	}
	
	void OnMouseUp(){
		dragging = false;
	}

	void StartDrag(){
		if (!isEnabled) return;
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
	}

	void Update () {
		if (dragging){
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
			targetPosition = Camera.main.ScreenToWorldPoint(mousePos);


			float dx = targetPosition.x - startPosition.x;
			float dy = targetPosition.y - startPosition.y;
			float distance = (float)System.Math.Sqrt(dx * dx + dy * dy);

			// A pointer beyond the rim is projected onto it along the same direction. With radius
			// 0.6 and the pointer 1.2 units to the right, the angle is 0 and the target becomes
			// start.x + 0.6, so value.x heads to 1.
			if (distance > radius){
				float angle = Mathf.Atan2(dy, dx);
				targetPosition.x = startPosition.x + (float)System.Math.Cos(angle) * radius;
				targetPosition.y = startPosition.y + (float)System.Math.Sin(angle) * radius;
			}
		} else {
			targetPosition = startPosition;
		}
		transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothing);
		value.x = (transform.position.x - startPosition.x) / radius;
		value.y = (transform.position.y - startPosition.y) / radius;
	}
}

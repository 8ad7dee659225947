/*
 * Node in the untangle game that mirrors its related Switch. A click toggles that switch rather
 * than the square itself, and SetState shows the inner square with a punch effect and a delayed
 * sound when on.
 */
using UnityEngine;

public class Square : BaseComponent {
	public UntangleGame game;
	public GameObject innerSquare;
	public bool isOn;
	public int id;
	public Vector3 startPosition;
	public Vector3 targetPosition;
	public GameObject relatedSwitch;
	public float speed = 5f;
	public Vector2 velocity = new Vector2();

	void Start () {
		startPosition = gameObject.transform.position;
		targetPosition = startPosition;
		isOn = false;
		Render();
	}
	void OnMouseDown(){
		if (!relatedSwitch.GetComponent<Switch>().isEnabled) return;
		if (IsPointerOverUIObject()) return;
		relatedSwitch.GetComponent<Switch>().Toggle();
	}
	public void SetState(bool state){
		isOn = state;
		Render();
	}

	/// <summary>
	/// limits holds min x, min y, max x, max y in local space. For example, limits {-1,-1,1,1} keep
	/// the square inside that box however large velocity is, and z is forced to 0.
	/// </summary>
	public void Move(Vector2 velocity, float[] limits){
		transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x + velocity.x * Time.deltaTime * speed, limits[0], limits[2]), 
		                                      Mathf.Clamp(transform.localPosition.y + velocity.y * Time.deltaTime * speed, limits[1], limits[3]), 0f);
	}
	private void Render(){
		innerSquare.SetActive(isOn);
		if (isOn){
			Invoke("PlayOn", 0.1f);
			iTween.PunchScale(innerSquare, new Vector3(1f, 1f, 1f), 0.6f);
		}
	}
	public void PlayOn(){
		Sounds.instance.Play("coin", 0.2f, true);
	}
	public void ResetMe(){
		isOn = false;
		iTween.MoveTo(gameObject, startPosition, 0.6f);
		Render();
	}
}

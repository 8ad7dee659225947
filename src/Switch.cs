/*
 * Toggle button that notifies whichever of its UntangleGame and Closeup15_5 owners are set, and
 * draws its state by sprite swap or, with flip, a vertical mirror. With autoReset, a toggle flips
 * back after 0.6s; that reset passes reset=true so it does not schedule another.
 */
using UnityEngine;

public class Switch : BaseComponent {
	public Sprite[] sprites;
	public UntangleGame game;
	public Closeup15_5 parent;
	public bool isOn;
	public bool autoReset;
	public int id;
	public bool flip;
	
	void OnMouseDown(){
		if (!isEnabled) return;
		if (IsPointerOverUIObject()) return;
		Toggle();
	}
	public void Toggle(bool reset = false){
		Sounds.instance.Play("keyLocking", 1f, true);
		isOn = !isOn;
		if (game != null) game.SwitchToggled(this);
		if (parent != null) parent.SwitchToggled(this);
		Render();
		if (!reset && autoReset) Invoke("ResetMe", 0.6f);
	}
	public void ResetMe(){
		Toggle(true);
	}
	public void SetState(bool state){
		isOn = state;
		Render();
	}
	private void Render(){
		if (!flip){
			gameObject.GetComponent<SpriteRenderer>().sprite = sprites[isOn ? 1 : 0];
		} else {
			gameObject.transform.localScale = new Vector3(1f, isOn ? -1 : 1, 1f);
		}
	}
}

/*
 * Handles the lever and metal sliders. Level1 unlocks the first slider through TurnElectricityOff.
 * Snapping that slider to 0 enables the lever and reports metalSlidersComplete. Snapping the lever
 * to 1 hides the water and reports leverPulled. Each frame the second slider is held within a band
 * below the first.
 */
using UnityEngine;

public class Closeup1_3 : Closeup
{
	public static Closeup1_3 instance;
	public GameObject metalSlider;
	public GameObject metalSlider2;
	public GameObject metalSlider3;
	public BaseComponent lever;
	public GameObject effects;
	public GameObject water;
	private float sliderDistance = 0.1f;
	
	public override void Init ()
	{
		instance = this;
	}
	
	public override void Tapped (string tapId) {
		switch(tapId){
			case "door":
				level.OpenCloseup(5);
				break;
		}
	}

	public override void UpdateChild () {
		UpdateMetalPosition();
	}
	
	void UpdateMetalPosition(){
		Vector3 p1 = metalSlider.transform.position;
		Vector3 p2 = metalSlider2.transform.position;

		// This keeps the second slider between 1.645 and sliderDistance below the first: with the
		// first at y = 2, the second is clamped to [0.355, 1.9].
		float y1 = p1.y - 1.645f;
		float y2 = p1.y - sliderDistance;
		p2.y = Mathf.Clamp(p2.y, y1, y2);
		metalSlider2.transform.position = p2;

	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "") {
		if(component.gameObject.name == "lever" && action == "snap"){
			if(value == 1 ){
				lever.Enable(false, true);
				water.SetActive(false);
				level.CloseupAction("leverPulled");
			}
			return;
		}
		// Non-snap slider events reclamp the second slider at once instead of waiting for the next
		// UpdateChild.
		if(component.gameObject.name == "metalSlider"){
			if(action == "snap"){
				if(value == 0){
					lever.Enable(true, true);

					// The slider locks itself once solved, so it cannot report completion a second
					// time.
					component.Enable(false, true);
					level.CloseupAction("metalSlidersComplete");
				}
				return;
			}
			UpdateMetalPosition();
		}
	}
	
	public void TurnElectricityOff(){
		effects.SetActive(false);
		metalSlider.GetComponent<Slider>().Enable(true, true);
	}
	
	public override void Open () {
		
	}
	
	public override void Close () {
	
	}

}

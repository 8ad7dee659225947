/*
 * Shows the pressure gauge closeup: tapping opens closeup 9. UpdateSmoke, called from Closeup12_9
 * every frame, shows each smoke object while its valve is wrong.
 */
using UnityEngine;

public class Closeup12_8 : Closeup {
	
	
	public static Closeup12_8 instance;
	public GameObject[] smoke;
	
	
	public override void Init(){
		
		instance = this;
		
	}
	
	
	
	public override void Tapped(string tapId)
	{		
		switch (tapId){
			
		case "pressureTap":

			level.OpenCloseup(9);
			
			break;
			
		}
		
	}

	internal void UpdateSmoke (bool[] correct)
	{
		// Valve 1 drives two smoke objects, so the four smokes map to flags 0, 1, 1 and 2.
		smoke [0].SetActive (!correct [0]);
		smoke [1].SetActive (!correct [1]);
		smoke [2].SetActive (!correct [1]);
		smoke [3].SetActive (!correct [2]);
	}
}

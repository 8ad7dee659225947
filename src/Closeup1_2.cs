/*
 * Second closeup: its puzzle tap opens closeup 6, and Closeup1_6 pushes its panel state here
 * through the static instance and SetPanel.
 */
using UnityEngine;

public class Closeup1_2 : Closeup
{
	public static Closeup1_2 instance;
	public GameObject[] panels;
	
	public override void Init ()
	{
		instance = this;
		SetPanel(0);
	}
	
	public override void Tapped (string tapId) {
		switch(tapId){
			case "puzzle":
				level.OpenCloseup(6);
				break;
		}
	}
	
	/// <summary>
	/// As in Closeup1_1, this leaves only the panel at index active, and an index outside the array
	/// throws.
	/// </summary>
	public void SetPanel(int index){
		for(int i = 0; i < panels.Length; i++){
			panels[i].SetActive(false);
		}
		panels[index].SetActive(true);
	}
	
	public override void Open () {
		
	}
	
	public override void Close () {
	
	}

}

/*
 * Desk closeup that routes taps to closeups 9 and 12 and opens two drawers, each once. Opening a
 * drawer fades it in, disables its tap area and enables the interactables inside it: the paper
 * sheet on the right, the tool and hacksaw on the left.
 */
using UnityEngine;

public class Closeup8_8 : Closeup 
{	
	public static Closeup8_8 instance;

	public GameObject drawerLeft;
	public GameObject drawerRight;

	public GameObject tool;
	public GameObject hacksaw;

	public GameObject paperSheet;
	public GameObject paperSheetPlaced;

	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "desk1":
				level.OpenCloseup(9);
				break;

			case "sheetTap":
				level.OpenCloseup(12);
				break;

			case "rightDrawer":
				OpenRightDrawer();
				break;

			case "leftDrawer":
				OpenLeftDrawer();
				break;
		}
	}

	/// <summary>
	/// Only makes the placed-sheet object visible; it changes no other state.
	/// </summary>
	public void PlaceSheet()
	{
		paperSheetPlaced.SetActive(true);
	}

	private void OpenRightDrawer()
	{
		Sounds.instance.Play("DoorCreack2", 0.6f, true, false);

		drawerRight.SetActive(true);
		Utils.FadeFrom(drawerRight, 0, 0.5f);

		// Disabling the tap area stops a second tap from replaying the sound and fade.
		EnableTapArea("rightDrawer", false);

		paperSheet.GetComponent<Interactable>().isEnabled = true;
	}

	private void OpenLeftDrawer()
	{
		Sounds.instance.Play("DoorCreack2", 0.6f, true, false);

		drawerLeft.SetActive(true);
		Utils.FadeFrom(drawerLeft, 0, 0.5f);

		EnableTapArea("leftDrawer", false);
		tool.GetComponent<Interactable>().isEnabled = true;
		hacksaw.GetComponent<Interactable>().isEnabled = true;
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		Debug.Log(component);

		if (action == "startDrag")
		{
		}
	}
}

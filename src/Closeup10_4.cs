/*
 * Opening the bag fades the closed bag, makes the shells interactable and disables bagTap, so it
 * happens only once.
 */
using UnityEngine;

public class Closeup10_4 : Closeup 
{

	public static Closeup10_4 instance;

	public GameObject bagClosed;
	public GameObject shells;
	
	#region OVERRIDES
	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "bagTap" : OpenBag();
			break;
		}
	}
	
	#endregion

	#region HANDLERS
	private void OpenBag()
	{
		Sounds.instance.Play("Fabric2", 0.6f);
		Utils.Fade(bagClosed,0,0.5f,0);
		shells.GetComponent<Interactable>().isEnabled = true;
		EnableTapArea("bagTap",false);

	}

	#endregion
}

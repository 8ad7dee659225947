/*
 * Lock closeup. Placing the selected Room11Key in the lock shows the key, tells the level
 * "keyPlaced", disables the tap area and consumes the item. Turning the key drawer's rotator until
 * it snaps at -180 plays a sound, stops the rotator and reports "drawerOpen".
 */
using UnityEngine;

public class Closeup11_8 : Closeup {

	public static Closeup11_8 instance;
	public GameObject key;

	public override void Init () {
		instance = this;
	}
	public override void Tapped(string tapId){
		switch(tapId){
		case "lockTap":
			OnLockTap();
			break;
		}
	}
	private void OnLockTap(){
		if (Inventory.instance.GetSelectedItemType() == "Room11Key"){
			Sounds.instance.Play("SnapClean", 1f, true);
			key.SetActive(true);
			level.CloseupAction("keyPlaced");
			EnableTapArea("lockTap", false);
			Inventory.instance.RemoveItemOfType("Room11Key");
		}
	}
	public override void ComponentAction(BaseComponent component, float value, string action=""){
		if (component.gameObject.name == "keyDrawer"){
			if (action == "snap" && value == -180f){
				Sounds.instance.Play("unlock", 1f, true);
				component.gameObject.GetComponent<Rotator>().enabled = false;
				level.CloseupAction("drawerOpen");
			}
		}
	}

}

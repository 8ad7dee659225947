/*
 * When the lava is tapped with the empty bucket selected, swaps the empty bucket for a full one.
 * The new item is collected at the tap object's position converted to canvas space.
 */
using UnityEngine;

public class Closeup12_3 : Closeup {
	
	public static Closeup12_3 instance;
	public GameObject lavaTap;

	public override void Init(){

		instance = this;


	}



	public override void Tapped(string tapId){


		switch (tapId){

		case "lavaTap":

			CollectLava();

			break;

		}





	}


	void CollectLava(){

		if(Inventory.instance.GetSelectedItemType() == "Room12BucketEmpty"){

			Sounds.instance.Play("SnapWoosh", 0.6f);
			Inventory.instance.RemoveItemOfType("Room12BucketEmpty");
			Inventory.instance.CollectItem("Room12BucketFull", Utils.WorldToCanvasPosition(lavaTap.transform.position));


		}

	}


}

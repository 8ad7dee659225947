/*
 * Registers itself as the static instance; its tap switch acts on no id.
 */
using UnityEngine;

public class Closeup12_10 : Closeup {

	public static Closeup12_10 instance;

	public override void Init(){

		instance = this;		

	}
	
	public override void Tapped (string tapId)
	{		
		switch (tapId){
		case "dummy":

			break;
		}

	}

}

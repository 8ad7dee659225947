/*
 * Closeup holding the swap puzzle, with a single tap area that stays disabled until SwapPuzzle
 * calls PuzzleComplete. Taps then step through a state counter: glue (0 to 1), cardboard (1 to 2),
 * then a squash-and-restore tween that swaps the cardboard for the hint (2 to 3).
 */
using UnityEngine;
using System.Collections;

public class Closeup11_9 : Closeup {

	public static Closeup11_9 instance;
	public SwapPuzzle puzzle;
	public GameObject glue;
	public GameObject cardboard;
	public GameObject holder;
	public GameObject hint;
	/// <summary>
	/// In state 0 the tap needs glue, in 1 it needs cardboard, and in 2 it turns the cardboard; 3
	/// has no case, so later taps do nothing.
	/// </summary>
	private int state;

	public override void Init () {
		instance = this;
		puzzle.StartGame();
		EnableTapArea("tap", false);
	}
	public void PuzzleComplete(){
		EnableTapArea("tap", true);
	}
	public override void Tapped(string tapId){
		switch(tapId){
		case "tap":
			switch(state){
			case 0:
				if (Inventory.instance.GetSelectedItemType() == "Room11Glue"){
					Inventory.instance.RemoveItemOfType("Room11Glue");
					Sounds.instance.Play("Squish", 1f, true);
					glue.SetActive(true);
					Utils.FadeFrom(glue, 0f, 0.2f, 0f);
					state = 1;
				}
				break;

			case 1:
				if (Inventory.instance.GetSelectedItemType() == "Room11Cardboard"){
					Inventory.instance.RemoveItemOfType("Room11Cardboard");
					Sounds.instance.Play("whooshShort", 1f, true);
					cardboard.SetActive(true);
					state = 2;
				}
				break;
			case 2:
				print("TURN");
				state = 3;
				TurnCardboard();
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Flattens holder to 1% height over 0.4s. ShutComplete runs when that tween ends, so its swap
	/// of cardboard for hint happens while holder is flat, before holder scales back to full size.
	/// </summary>
	private void TurnCardboard(){
		Sounds.instance.Play("FabricShort", 1f, true);
		puzzle.gameObject.SetActive(false);
		glue.SetActive(false);
		Hashtable properties = new Hashtable();
		properties.Add("scale", new Vector3(1f, 0.01f, 1f));
		properties.Add("time", 0.4f);
		properties.Add("OnComplete", "ShutComplete");
		properties.Add("OnCompleteTarget", gameObject);
		properties.Add("easeType", iTween.EaseType.easeOutCirc);
		iTween.ScaleTo(holder, properties);	
	}
	internal void ShutComplete(){
		cardboard.SetActive(false);
		hint.SetActive(true);

		Hashtable properties = new Hashtable();
		properties.Add("scale", new Vector3(1f, 1f, 1f));
		properties.Add("time", 0.4f);
		properties.Add("easeType", iTween.EaseType.easeInCirc);
		iTween.ScaleTo(holder, properties);
	}
}

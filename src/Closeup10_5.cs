/*
 * Handles three seats and two doors. Each door tap opens that door's closeup until OnDoorUnlock or
 * OnDoorRightUnlock marks the door open. After that, the left door completes the level and the
 * right door opens closeup 9. The side seats lift once each. The middle seat lifts on its first
 * tap and opens closeup 7 on later taps. Every lift reports its tap id to the level.
 */
using UnityEngine;

public class Closeup10_5 : Closeup 
{

	public static Closeup10_5 instance;

	#region OVERRIDES
	public GameObject leftSeat;
	public GameObject middleSeat;
	public GameObject rightSeat;
	public GameObject seatNoNote;
	public GameObject seatNote;
	public GameObject doorSmallSlider;
	public GameObject doorMain;
	public GameObject doorRight;
	private bool middleSeatUp;
	private bool rightDoorUnlocked;
	private bool mainDoorUnlocked;

	public override void Init()
	{
		instance = this;
	}
	
	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			
			case "doorLeft" :

			// The doorLeft tap depends on mainDoorUnlocked, which only OnDoorUnlock sets.
			if(!mainDoorUnlocked) ShowLeftDoor();
			else level.LevelComplete();

			break;

			case "doorRight" : 
			
			if(!rightDoorUnlocked) ShowRightDoor();
			else ShowSecondFloor();

			break;

			case "seatLeft" :
			LiftSeat(leftSeat);
			// The side seat tap areas close after one lift, while the middle seat tap stays active
			// so it can open the seat closeup.
			EnableTapArea("seatLeft", false);
			level.CloseupAction("seatLeft");
			break;

			case "seatMiddle" :
			// middleSeatUp is never cleared, so the lift happens only once.
			if(!middleSeatUp) 
			{
				middleSeatUp = true;
				LiftSeat(middleSeat);
				level.CloseupAction("seatMiddle");
			}
			else ShowSeatCloseup();
			
			break;

			case "seatRight" :
			LiftSeat(rightSeat);
			EnableTapArea("seatRight", false);
			level.CloseupAction("seatRight");
			break;
		}
	}
	#endregion


	#region HANDLERS
	public void RemoveComboCover()
	{
		doorSmallSlider.SetActive(false);
	}

	private void ShowLeftDoor()
	{
		level.OpenCloseup(6);
	}

	private void ShowSeatCloseup()
	{
		level.OpenCloseup(7);
	}

	private void ShowRightDoor()
	{
		level.OpenCloseup(8);
	}

	private void ShowSecondFloor()
	{
		level.OpenCloseup(9);
	}

	private void LiftSeat(GameObject seat)
	{
		seat.SetActive(true);
		Utils.FadeFrom(seat,0,1,0);
		Sounds.instance.Play("creakWeak", 0.6f);
	}

	public void ShowNote()
	{
		seatNote.SetActive(true);
	}

	public void HideNote()
	{
		seatNote.SetActive(false);
		seatNoNote.SetActive(true);
	}

	public void OnDoorUnlock()
	{
		Sounds.instance.Play("DoorCreack2", 1);
		mainDoorUnlocked = true;
		Utils.Fade(doorMain, 0, 0.5f, 0);
	}

	public void OnDoorRightUnlock()
	{
		rightDoorUnlocked = true;
		Utils.Fade(doorRight, 0, 1, 0);
		Sounds.instance.Play("LeverPulled", 0.6f);
	}

	#endregion
}

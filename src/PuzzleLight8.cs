/*
 * Clickable light that reports its id to a Closeup8_5 on press; TurnOn shows or hides its lit
 * state.
 */
using UnityEngine;

public class PuzzleLight8 : MonoBehaviour 
{	
	public GameObject onState;
	public Closeup main;
	public int id;

	public void TurnOn(bool on=true)
	{
		onState.SetActive(on);
	}

	void OnMouseDown()
	{
		((Closeup8_5)main).LightPressed(id);
	}
}

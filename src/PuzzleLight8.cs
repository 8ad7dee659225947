using UnityEngine;

public class PuzzleLight8 : MonoBehaviour 
{	
	public GameObject onState;
	public Closeup main;
	public int id;

	public void TurnOn(bool flag=true)
	{
		onState.SetActive(flag);
	}

	void OnMouseDown()
	{
		((Closeup8_5)main).LightPressed(id);
	}
}

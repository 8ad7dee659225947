/*
 * Handles a locked container that is opened through closeup 3. Tapping unlockPuzzle opens closeup
 * 3 until OnUnlockComplete runs. That call fades the container and makes the scissors and key
 * interactable. UpdatePuzzleState cycles which of the first three puzzleStates children is
 * visible.
 */
using UnityEngine;

public class Closeup10_2 : Closeup 
{

	public static Closeup10_2 instance;

	public GameObject containerClosed;
	public GameObject scissors;
	public GameObject key;
	public GameObject puzzleStates;
	private bool unlockComplete;
	private int counter = 1;

	#region OVERRIDES
	public override void Init()
	{
		instance = this;
	}

	public override void Tapped(string tapId)
	{
		switch(tapId) 
		{
			case "unlockPuzzle" :

				if(!unlockComplete) 
				{
					ShowUnlockPuzzle();
				}


			break;
		}
	}
	
	public override void ComponentAction(BaseComponent component, float value, string action = "" )
	{
		if(component.gameObject.name == "device") 
		{
		}
	}

	public void UpdatePuzzleState()
	{
		// counter starts at 1 and wraps from 3 to 0, so successive calls show child 1, 2, 0, 1 and
		// so on. All three children are hidden first, so only one is visible at a time.
		if(counter == 3) counter = 0;
		
		for(int i=0; i<3; i++ ) 
		{
			puzzleStates.transform.GetChild(i).gameObject.SetActive(false);
		}

		puzzleStates.transform.GetChild(counter).gameObject.SetActive(true);
		Debug.Log(puzzleStates.transform.GetChild(counter).gameObject);
		counter++;
		
	}
	
	#endregion

	#region HANDLERS
	private void ShowUnlockPuzzle()
	{
		level.OpenCloseup(3);
	}

	public void OnUnlockComplete()
	{
		unlockComplete = true;
		scissors.SetActive(true);
		key.SetActive(true);
		Utils.Fade(containerClosed, 0, 0.5f, 0);
		Sounds.instance.Play("LeverPulled", 0.6f);
		scissors.GetComponent<Interactable>().isEnabled = true;
		key.GetComponent<Interactable>().isEnabled = true;
		
	}

	#endregion
}

/*
 * Level 9 waits one second after the block puzzle is solved, then opens closeup 10 and shows the
 * metal bridge there.
 */
using UnityEngine;
using System.Collections;

public class Level9 : Level 
{	
	public override void InitLevel()
	{
		levelId = 9;
	}

	public override void CloseupAction(string action)
	{
		switch(action)
		{
			case "blockPuzzleComplete":
				StartCoroutine(ShowMetalBridge());
				break;
		}
	}

	private IEnumerator ShowMetalBridge()
	{
		yield return new WaitForSeconds(1f);

		OpenCloseup(10);
		Closeup9_10.instance.ShowMetalBridge();
	}
}

/*
 * Start stores each bracket's initial x as its base and spreads the brackets to size 4.
 * TweenBrackets moves the left bracket out by size times 0.09 from its base and the right bracket
 * the same amount the other way, over 0.5 s: size 4 gives 0.36 each way, and size 1 gives 0.09.
 */
using UnityEngine;

public class Slot6 : MonoBehaviour {

	public GameObject leftBracket;
	public GameObject rightBracket;

	float Pos1Left;
	float Pos1Right;
	float increment = 0.09f;

	void Start(){
		Pos1Left = leftBracket.transform.position.x;
		Pos1Right = rightBracket.transform.position.x;
		var size = 4;
		TweenBrackets (size);
	}

	public void TweenBrackets(int size, bool sound = true){
		iTween.MoveTo (leftBracket, iTween.Hash ("x", (Pos1Left - (size * increment)), "time", 0.5f, "oncomplete", "tweenComplete", "oncompletetarget", gameObject));
		iTween.MoveTo (rightBracket, iTween.Hash ("x", (Pos1Right + (size * increment)), "time", 0.5f, "oncomplete", "TweenComplete", "oncompletetarget", gameObject));
	}

	void TweenComplete(){
		
	}
}

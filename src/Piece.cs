/*
 * One tile of the swap puzzle. startPosition, captured in Init, is its solved spot, and
 * targetPosition tracks where the latest move sends it, so InPlace can be checked while a 0.9s
 * move tween is still running. Taps are passed to the owning SwapPuzzle.
 */
using UnityEngine;

public class Piece : MonoBehaviour {

	public int id;
	public bool selected;
	public bool hidden;
	public SwapPuzzle game;
	public Vector2 startPosition;
	public Vector2 targetPosition;
	public SpriteRenderer sprite;

	internal void Init(){
		startPosition = gameObject.transform.position;
		targetPosition = startPosition;
		sprite = gameObject.GetComponent<SpriteRenderer>();
	}
	public void Hide(){
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		hidden = true;
	}
	public void Show(){
		sprite.enabled = true;
		hidden = false;
	}
	void OnMouseDown(){
		game.PieceTapped(this);
	}
	public void Select(bool isSelected){
		selected = isSelected;
		// Selected tiles grow to 110% over 0.6s; deselecting returns them to 100%.
		float scale = isSelected ? 1.1f : 1f;
		Sounds.instance.Play("Paper", 1f, true);
		iTween.ScaleTo(gameObject, new Vector3(scale, scale, scale), 0.6f);
	}
	internal void MoveToPosition(Vector3 position, bool instant=false){
		targetPosition = position;
		if (instant){
			transform.position = position;
		} else {
			iTween.MoveTo(gameObject, targetPosition, 0.9f);
		}
	}
	public void SetDepth(int depth){
		sprite.sortingOrder = depth;
	}
	public bool InPlace(){
		return (targetPosition.x == startPosition.x && targetPosition.y == startPosition.y);
	}
}

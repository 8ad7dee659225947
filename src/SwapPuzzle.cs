/*
 * Tile-swapping puzzle. Start scrambles the pieces with a fixed series of instant swaps and hides
 * pieces 0 and 15, which a Room11Hint1 or Room11Hint2 item reveals. Tapping a tile selects it,
 * tapping it again deselects it, and tapping another tile swaps the two. Once every piece is in
 * place, two timed effects run and Closeup11_9 is told the puzzle is done.
 */
using UnityEngine;

public class SwapPuzzle : MonoBehaviour {

	public Piece[] pieces;
	private Piece currentPiece;
	public int gameState = 1;
	public int depth = 21;

	void Start () {
		gameState = 1;
		for (int i=0; i<pieces.Length; i++){
			pieces[i].Init();
		}
		pieces[0].Hide();
		pieces[15].Hide();

		// Instant swaps update positions at once, so each swap sees the results of the previous
		// ones; pieces[18] moves twice. Requires at least 20 pieces.
		Swap(pieces[0], pieces[11], true);
		Swap(pieces[1], pieces[9], true);
		Swap(pieces[18], pieces[2], true);
		Swap(pieces[14], pieces[6], true);
		Swap(pieces[13], pieces[19], true);
		Swap(pieces[15], pieces[7], true);
		Swap(pieces[18], pieces[12], true);
	}
	public void StartGame(){
	}

	public void PieceTapped(Piece piece){
		// gameState 2, set by GameOver, blocks all further taps.
		if (gameState > 1) return;

		if (piece.hidden){
			string item = Inventory.instance.GetSelectedItemType();
			if (item == "Room11Hint2" || item == "Room11Hint1"){
				piece.Show();
				Inventory.instance.RemoveItemOfType(item);
			}
			return;
		}

		PutOnTop(piece);

		if (currentPiece == null){
			currentPiece = piece;
			piece.Select(true);
		}
		else if (currentPiece == piece){
			currentPiece = null;
			piece.Select(false);
		}
		else {
			Swap (currentPiece, piece);
			currentPiece.Select(false);
			piece.Select(false);
			currentPiece = null;
			CheckComplete();
		}
	}

	private void Swap(Piece piece1, Piece piece2, bool instant = false){
		Vector3 position1 = piece1.transform.position;
		Vector3 position2 = piece2.transform.position;

		piece1.MoveToPosition(position2, instant);
		piece2.MoveToPosition(position1, instant);
	}

	void Update () {
		if (gameState > 1) return;
	}

	private void CheckComplete(){
		bool correct = true;
		for (int i=0; i<pieces.Length; i++){
			if (!pieces[i].InPlace()) correct = false;
		}
		if (correct) GameOver();
	}
	private void GameOver(){
		print("COMPLETE");
		gameState = 2;
		Invoke("EndEffect", 1f);
	}

	public void EndEffect(){
		for (int i=0; i<pieces.Length; i++){
			pieces[i].Select(true);
		}
		Invoke("EndEffect2", 1f);
	}
	public void EndEffect2(){
		for (int i=0; i<pieces.Length; i++){
			pieces[i].Select(false);
		}
		Closeup11_9.instance.PuzzleComplete();
	}
	public void PutOnTop(Piece piece){
		// Each tap draws the tile one sorting step above all earlier ones, starting from 22.
		depth ++;
		piece.SetDepth(depth);
	}
}

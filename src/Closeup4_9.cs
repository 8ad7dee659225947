/*
 * Runs a sliding-block puzzle on a 4x4 grid with a rotating wheel. grid marks occupied cells by
 * [x, y], with y growing downward on screen. Block calls PickUpBlock on mouse down, which frees
 * its cell and computes how far the block may slide. On mouse up, SnapBlock rounds the position to
 * a tile, and PutBlockOnTile marks that cell occupied and parents the block to the wheel if it
 * lands on a wheel tile. Tapping the wheel turns it and moves its block between the wheel tiles,
 * and busy blocks picks and turns until iTween calls EnableRotation.
 */
using UnityEngine;
using System.Collections;


public class Closeup4_9 : Closeup {
	public static Closeup4_9 instance;
	

	public bool puzzleDone;
	public Block[] blocks;
	
	

	/// <summary>
	/// 1 marks an occupied cell; ResetPuzzle rebuilds this layout.
	/// </summary>
	int[,] grid = new int[,] { {0, 1, 1, 1}, {0, 0, 1, 1}, {0, 1, 1, 1}, {0, 0, 0, 0} };

	Vector2 gridStart = new Vector2(-1.650f, 1.63f);
	Vector2 gridSize = new Vector2(1.11f, 1.11f);
	
	public Vector2 topWheelTile = new Vector2(1, 1);
	public Vector2 bottomWheelTile = new Vector2(2, 2);
	
	int wheelState;
	public bool busy;
	
	/// <summary>
	/// iTween arguments; "oncomplete" calls EnableRotation on this object when a turn ends.
	/// </summary>
	Hashtable rotateEffect;


	public GameObject wheel;
	public Block blockInWheel;

	public GameObject[] lamps;

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
		rotateEffect = new Hashtable();
		rotateEffect.Add("z", -90);
		rotateEffect.Add("time", 0.3f);
		rotateEffect.Add("oncomplete", "EnableRotation");
		rotateEffect.Add("oncompletetarget", gameObject);
		rotateEffect.Add("easeType", iTween.EaseType.easeInOutQuad);
	
		ResetPuzzle();
	}
	

	
	/// <summary>
	/// Example: tile (1,0) gives (-0.54, 1.63, 0). Only the bottom wheel tile gets a small extra
	/// offset.
	/// </summary>
	public Vector3 GetTilePosition(Vector2 tile) {
		float x = 0f;
		float y = 0f;
		if (tile.x == bottomWheelTile.x && tile.y == bottomWheelTile.y) {
			x = -0.07f;
			y = -0.01f;
	}
		return new Vector3(gridStart.x + tile.x * gridSize.x + x, gridStart.y - tile.y * gridSize.y + y, 0);
	}

	public void PutBlockOnTile(Block block, Vector2 tile, bool instant = true) {
		Vector3 position = GetTilePosition(tile);
		block.SetOnTile(tile, position, instant);
		

		grid[(int)tile.x, (int)tile.y] = 1;
		if ((tile.x == topWheelTile.x && tile.y == topWheelTile.y) || (tile.x == bottomWheelTile.x && tile.y == bottomWheelTile.y)) {
			block.gameObject.transform.SetParent(wheel.transform);
			blockInWheel = block;
		}

		UpdateResult();
	}

	void UpdateResult() {
		bool success = true;
		for (int i = 0; i < 4; i++) {
			// Lamp i lights only when block i is on tile (i,0) and its world z angle truncates to
			// 0; any other case clears success.
			if (blocks[i].tile.x == i && blocks[i].tile.y  == 0) {
				if ((int)blocks[i].gameObject.transform.rotation.eulerAngles.z == 0) {
					lamps[i].SetActive(true);
					continue;
				}
				
			}
			lamps[i].SetActive(false);
			success = false;
			
		}
		if (success)
			PuzzleComplete();
	}
	
	public bool PickUpBlock(Block block) {
		if (busy)
			return false;

		Sounds.instance.Play("ButtonBright", 0.4f, true);

		


		if (block == blockInWheel) {
			blockInWheel = null;
			block.gameObject.transform.SetParent(transform);
		}






		// The block's own cell is freed so it does not count as an obstacle in UpdateBlockLimits.
		grid[(int)block.tile.x, (int)block.tile.y] = 0;
		UpdateBlockLimits(block);
		
		
		return true;
	}

	public void UpdateBlockLimits(Block block) {
		// Each direction counts free cells until the grid edge or an occupied cell. Example after
		// reset, picking the block at (3,0): left is blocked by (2,0), right by the edge, and up
		// finds (3,1) to (3,3) free. So y may drop 3.33 below the tile while x is fixed, which
		// locks the block to vertical movement.
		float[] limits = new float[] { gridStart.x, gridStart.y, gridStart.x + 3 * gridSize.x, gridStart.y -3*gridSize.y}; 
		Vector3 bp = GetTilePosition(block.tile);

		int left = 0;
		for (int i = 1; i < 4; i++) {
			if (block.tile.x-i < 0 || grid[(int)block.tile.x-i, (int)block.tile.y] == 1)
				break;
			left++;
		}

		int right = 0;
		for (int i = 1; i < 4; i++) {
			if (block.tile.x+i > 3 || grid[(int)block.tile.x+i, (int)block.tile.y] == 1)
				break;
			right++;
		}

		int up = 0;
		for (int i = 1; i < 4; i++) {
			if (block.tile.y+i > 3 || grid[(int)block.tile.x, (int)block.tile.y+i] == 1)
				break;
			up++;
		}

		int down = 0;
		for (int i = 1; i < 4; i++) {
			if (block.tile.y-i < 0 || grid[(int)block.tile.x, (int)block.tile.y-i] == 1)
				break;
			down++;
		}

		print(grid.ToString());

		limits[0] = bp.x - left * gridSize.x;
		limits[1] = bp.y + down * gridSize.y;
		
		limits[2] = bp.x + right * gridSize.x;
		limits[3] = bp.y - up * gridSize.y;




		block.SetLimits(limits);
	}
	
	public void SnapBlock(Block block) {

		float x = block.position.x - gridStart.x;
		float y = block.position.y - gridStart.y;

		// Example: a block at x 0.65 is 2.3 from gridStart, and 2.3 / 1.11 rounds to column 2; y
		// uses the distance below gridStart.
		Vector2 tile = new Vector2(Mathf.Round(x / gridSize.x), Mathf.Round(Mathf.Abs(y) / gridSize.y)); 
		PutBlockOnTile(block, tile, false);


	}

	#endregion
	
	public override void Tapped (string tapId)
	{
		switch (tapId)
		{
			
		case "wheel":
			if (!busy)
				ToggleWheel();
			break;
		case "reset":
			ResetPuzzle();
			break;

		}
	}

	public void EnableRotation() {
		busy = false;
		if (blockInWheel != null) {
			blockInWheel.updatePosition = true;
		}
	}
	
	void ToggleWheel() {
		
		if (wheelState == 0) {
			// In state 1 the top wheel tile is always marked occupied, and the bottom tile is
			// occupied only if a block rides the wheel.
			rotateEffect["z"] = -90;
			wheelState = 1;
			
	
			
			iTween.RotateTo(wheel, rotateEffect);
			grid[(int)topWheelTile.x, (int)topWheelTile.y] = 1;
			if (blockInWheel != null) {
				blockInWheel.SetOnTile(bottomWheelTile, GetTilePosition(bottomWheelTile) ,false);
				grid[(int)bottomWheelTile.x, (int)bottomWheelTile.y] = 1;
			}
			else {
				grid[(int)bottomWheelTile.x, (int)bottomWheelTile.y] = 0;
			}
			
		}
		else {
			wheelState = 0;
			rotateEffect["z"] = 0;
			iTween.RotateTo(wheel, rotateEffect);
			grid[(int)bottomWheelTile.x, (int)bottomWheelTile.y] = 1;
			if (blockInWheel != null) {
				blockInWheel.SetOnTile(topWheelTile, GetTilePosition(topWheelTile) ,false);
				grid[(int)topWheelTile.x, (int)topWheelTile.y] = 1;
			}
			else {
				grid[(int)topWheelTile.x, (int)topWheelTile.y] = 0;
			}

			
		}
		Sounds.instance.Play("Click", 0.3f, true);
		// busy and the frozen block target last until EnableRotation, so the parented block turns
		// with the wheel.
		busy = true;
		if (blockInWheel != null) {
			blockInWheel.updatePosition = false;
		}



		
	
	}

	void PuzzleComplete () {
		if (puzzleDone)
			return;

		Sounds.instance.Play("ReleaseSlider", 0.6f, true);

		puzzleDone = true;
		level.CloseupAction("numbersPuzzleComplete");
		
		
	}

	void ResetPuzzle() {
		// Ignored once the puzzle is solved or while the wheel is turning.
		if (puzzleDone || busy)
			return;

		grid = new int[,] {{0, 1, 1, 1}, {0, 0, 1, 1}, {0, 1, 1, 1}, {0, 0, 0, 0}};
		if (blockInWheel != null) {
			blockInWheel.gameObject.transform.SetParent(transform);
			blockInWheel = null;
		}
		PutBlockOnTile(blocks[0], new Vector2(0, 0), true);
		PutBlockOnTile(blocks[1], new Vector2(1, 0), true);
		PutBlockOnTile(blocks[2], new Vector2(3, 0), true);
		PutBlockOnTile(blocks[3], new Vector2(2, 0), true);

		blocks[0].gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		blocks[1].gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0, -90));
		blocks[2].gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0, -90));
		blocks[3].gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0, -90));
		// Turns the wheel back to state 0 before the lamps are rechecked.
		if (wheelState == 1)
			ToggleWheel();
		UpdateResult();
	}

	public override void Open ()
	{
	
	}
}

/*
 * Sliding block puzzle on a columns by rows grid, 4 by 4 by default. grid marks occupied tiles
 * with 1 and free ones with 0, and Init marks every block's starting tile. A picked-up block frees
 * its tile and may move up to the nearest edge or block in each direction. A dropped block snaps
 * to the nearest tile, and the goal block landing on the goal tile finishes the puzzle once.
 */
using UnityEngine;

public class Closeup14_11 : Closeup 
{	
	public static Closeup14_11 instance;

	public Block14[] blocks;

	public Vector2 gridStart = new Vector2(-1.65f, 1.63f);
	public Vector2 gridSize = new Vector2(1.11f, 1.11f);
	public int columns = 4;
	public int rows = 4;

	public int goalType;
	public Vector2 goalTile;

	public bool puzzleDone;

	private int[,] grid;

	public override void Init()
	{
		instance = this;

		grid = new int[columns, rows];
		foreach (Block14 block in blocks)
		{
			PutBlockOnTile(block, block.tile, true);
		}
	}

	public Vector3 GetTilePosition(Vector2 tile)
	{
		// Tile y counts downward on screen. Tile (2, 1) maps to (-1.65 + 2.22, 1.63 - 1.11) =
		// (0.57, 0.52).
		return new Vector3(gridStart.x + tile.x * gridSize.x, gridStart.y - tile.y * gridSize.y, 0);
	}

	private void PutBlockOnTile(Block14 block, Vector2 tile, bool instant)
	{
		block.SetOnTile(tile, GetTilePosition(tile), instant);
		grid[(int)tile.x, (int)tile.y] = 1;
	}

	public void PickUpBlock(Block14 block)
	{
		// The block's own tile is cleared first so it does not stop itself. The limits are sent as
		// left x, top y, right x and bottom y.
		grid[(int)block.tile.x, (int)block.tile.y] = 0;

		Vector3 p = GetTilePosition(block.tile);

		//Tile y grows downwards on screen
		block.SetLimits(new float[] {
			p.x - FreeTiles(block.tile, -1, 0) * gridSize.x,
			p.y + FreeTiles(block.tile, 0, -1) * gridSize.y,
			p.x + FreeTiles(block.tile, 1, 0) * gridSize.x,
			p.y - FreeTiles(block.tile, 0, 1) * gridSize.y });
	}

	private int FreeTiles(Vector2 tile, int dx, int dy)
	{
		int count = 0;
		int x = (int)tile.x + dx;
		int y = (int)tile.y + dy;

		// Counts free tiles from the neighbour outward until it hits the edge or an occupied tile.
		// On row 0 with tile (3, 0) taken, a block at (1, 0) moving right gets 1.
		while (x >= 0 && x < columns && y >= 0 && y < rows && grid[x, y] == 0)
		{
			count++;
			x += dx;
			y += dy;
		}

		return count;
	}

	public void SnapBlock(Block14 block)
	{
		// This is the inverse of GetTilePosition, rounded. An x of 0.4 gives (0.4 + 1.65) / 1.11 ≈
		// 1.85, which rounds to column 2.
		Vector2 tile = new Vector2(Mathf.Round((block.position.x - gridStart.x) / gridSize.x), Mathf.Round((gridStart.y - block.position.y) / gridSize.y));
		PutBlockOnTile(block, tile, false);

		if (block.type == goalType && tile.x == goalTile.x && tile.y == goalTile.y)
		{
			PuzzleComplete();
		}
	}

	private void PuzzleComplete()
	{
		// puzzleDone makes a second goal snap do nothing. Disabling every block also ends further
		// moves.
		if (puzzleDone)
		{
			return;
		}

		Sounds.instance.Play("ReleaseSlider", 0.6f, true);

		puzzleDone = true;

		foreach (Block14 block in blocks)
		{
			block.enabled = false;
		}

		level.CloseupAction("electricPuzzleComplete");
	}
}

// Level 9 (the crane): a fixture scene with the block puzzle and the exit, the path over the metal
// bridge, and the rules of the sliding blocks the path rests on.
using UnityEngine;
using Xunit;

public class Level9Tests
{
    Closeup9_9 puzzle;
    Closeup9_10 exit;
    Block2 goalBlock, blocker;

    // A 4 x 4 grid: the goal block (type 1) on tile (0,0) must reach tile (3,0); a block of
    // type 2 on tile (2,0) is in its way.
    Level9 Enter()
    {
        return Fixture.Enter<Level9>(9, s =>
        {
            for (int i = 1; i <= 8; i++) s.Closeup<Closeup>(i);
            puzzle = s.Closeup<Closeup9_9>(9, 0, c =>
            {
                goalBlock = Block(s, c, "goalBlock", 1, new Vector2(0, 0));
                blocker = Block(s, c, "blocker", 2, new Vector2(2, 0));
                c.blocks = new[] { goalBlock, blocker };
                c.goalType = 1;
                c.goalTile = new Vector2(3, 0);
            });
            exit = s.Closeup<Closeup9_10>(10, 0, c =>
            {
                s.Tap(c, "exitBtn");
                c.metalBridge.SetActive(false);
            });
            s.CloseupButton(9);
        });
    }

    static Block2 Block(LevelScene<Level9> s, Closeup9_9 c, string name, int type, Vector2 tile)
    {
        return s.Part<Block2>(c, name, b =>
        {
            b.gameObject.AddComponent<BoxCollider2D>();
            b.main = c;
            b.type = type;
            b.tile = tile;
        });
    }

    // Drags the block by a number of tiles right (x) and down (y).
    void Drag(Block2 block, float x, float y)
    {
        Fixture.Drag(block.gameObject, new Vector3(x * puzzle.gridSize.x, -y * puzzle.gridSize.y, 0));
    }

    void AssertOnTile(Block2 block, float x, float y)
    {
        Assert.Equal((x, y), (block.tile.x, block.tile.y));
        Vector3 p = puzzle.GetTilePosition(block.tile);
        Assert.Equal(p.x, block.transform.position.x, 1);
        Assert.Equal(p.y, block.transform.position.y, 1);
    }

    [Fact]
    public void PlaysOverTheBridgeToTheExit()
    {
        Level9 level = Enter();
        Fixture.Tap("closeupBtn9");
        Drag(blocker, 0, 1);
        Drag(goalBlock, 3.5f, 0);
        AssertOnTile(goalBlock, 3, 0);
        Assert.True(puzzle.puzzleDone);

        Player.Run(1.5f);
        Assert.Equal(9, level.currentCloseupId);
        Assert.True(exit.metalBridge.activeSelf);
        Fixture.Tap("exitBtn");

        Assert.Equal(9, Fixture.SavedRecord());
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void BlockStaysInTheGridAndStopsBeforeAnOccupiedTile()
    {
        Enter();
        Fixture.Tap("closeupBtn9");
        Drag(goalBlock, -2, 0);
        AssertOnTile(goalBlock, 0, 0);
        Drag(goalBlock, 0, -2);
        AssertOnTile(goalBlock, 0, 0);
        Drag(goalBlock, 3, 0);
        AssertOnTile(goalBlock, 1, 0);
        Drag(goalBlock, 0, 5);
        AssertOnTile(goalBlock, 1, 3);
        Drag(blocker, -3, 0);
        AssertOnTile(blocker, 0, 0);
        Assert.False(puzzle.puzzleDone);
        Assert.Empty(Player.errors);
    }

    [Fact]
    public void DropSnapsToTheNearestTile()
    {
        Enter();
        Fixture.Tap("closeupBtn9");
        Drag(goalBlock, 0.6f, 0);
        AssertOnTile(goalBlock, 1, 0);
        Drag(goalBlock, 0, 1.4f);
        AssertOnTile(goalBlock, 1, 1);
        Drag(goalBlock, 0, 0.4f);
        AssertOnTile(goalBlock, 1, 1);
        // A block of another type on the goal tile solves nothing.
        Drag(blocker, 0.6f, 0);
        AssertOnTile(blocker, 3, 0);
        Assert.False(puzzle.puzzleDone);
        Assert.Empty(Player.errors);
    }
}

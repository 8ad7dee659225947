using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void OpensCloseupFromMainView()
    {
        Level2 level = Fixture.Enter<Level2>(2, s =>
        {
            s.Closeup<Closeup2_1>(1, 0, c => c.levers = new GameObject[0]);
            s.CloseupButton(1);
        });
        Assert.NotNull(level);
        Fixture.Tap("closeupBtn1");
        Assert.Equal(0, level.currentCloseupId);
        Fixture.Back();
        Assert.Equal(-1, level.currentCloseupId);
        Assert.Empty(Player.errors);
    }
}

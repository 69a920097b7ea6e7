using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests of this one class run one at a time.
public class GameTests
{
    static T Find<T>()
    {
        return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    [Fact]
    public void OnevsBotLoadsTheMatchAndTheBallLeavesTheCentreAfterOneSecond()
    {
        Program.Start();
        Program.Do("OnevsBot");
        Assert.Equal("1vsBot", Application.loadedLevelName);
        Program.Do("40");
        Transform ball = Find<BallCntrl>().transform;
        Assert.Equal(0, ball.position.x);
        Program.Do("20");
        Assert.True(ball.position.x > 0.1f);
    }
}

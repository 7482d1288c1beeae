using UnityEngine;
using Xunit;

/// <summary>The small scripts that no menu reaches, in the sandbox scene.</summary>
public class SandboxTests
{
    [Fact]
    public void Player1AndPlayer2DriveTheirCarsWithTheArrowKeys()
    {
        Play.StartToMenu();
        Play.Do("load Sandbox");
        Transform car1 = Play.Find<Player1>("Player1 Car").transform, car2 = Play.Find<Player2>("Player2 Car").transform;
        float x1 = car1.position.x, x2 = car2.position.x;
        Play.Do("keys RightArrow");
        GameHost.Wait(50);
        // Player1 drives its wheel joint forward; Player2 turns its hinge the other way.
        Assert.True(car1.position.x > x1 + 1);
        Assert.True(car2.position.x < x2 - 1);
        Assert.Empty(StandIn.exceptions);
    }
}

/*
 * Holding the mouse moves the player along +z with the pen's stars emitting. After release, the
 * player stops, the stars stop and the progress slider has advanced.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void HoldingMovesThePlayerAndReleasingStopsIt()
    {
        Run("wait 0.5");
        Transform player = Find("Player").transform;
        Assert.Equal(0, player.position.z);
        Run("hold mouse 2");
        Assert.InRange(player.position.z, 2.5f, 3.1f);
        Assert.True(Find("Player/Pen_New(Clone)/star").GetComponent<ParticleSystem>().isEmitting);
        // The extra half second lets any remaining motion end before the stopped z is recorded.
        Run("wait 0.5");
        float stopped = player.position.z;
        Run("wait 1");
        Assert.Equal(stopped, player.position.z);
        Assert.False(Find("Player/Pen_New(Clone)/star").GetComponent<ParticleSystem>().isEmitting);
        Assert.True(Find("Canvas/Progress").GetComponent<Slider>().value > 0.15f);
        Assert.True(Find("Color").transform.localScale.z < 2f);
    }
}

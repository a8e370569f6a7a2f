/*
 * Checks in-play input through scripted commands: what the back key does in each escape state, how
 * far the pen tilts idle and held, when the banner code is logged, and that Y halts and O resumes
 * motion.
 */
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
    [Fact]
    public void BackKeyDependsOnWhereThePlayerIs()
    {
        Run("wait 0.1", "press Escape");
        Assert.Contains("actionCode:1302", log.ToString());
        Run("click Canvas/Setting", "press Escape", "wait 0.2");
        Assert.False(Shown("Canvas/SettingPanel"));
        Assert.Equal(EscapeType.Gaming, UISetting.escapeType);
        // Escape after moving returns the player to the origin. Under EscapeType.AD below, it logs
        // nothing and the player stays put.
        Run("hold mouse 1", "press Escape", "wait 0.5");
        Assert.Equal(Vector3.zero, Find("Player").transform.position);

        Run("hold mouse 1");
        log.GetStringBuilder().Clear();
        UISetting.escapeType = EscapeType.AD;
        Run("press Escape", "wait 0.5");
        Assert.DoesNotContain("actionCode", log.ToString());
        Assert.NotEqual(Vector3.zero, Find("Player").transform.position);

        UISetting.escapeType = EscapeType.Gaming;
        Die();
        log.GetStringBuilder().Clear();
        Run("press Escape");
        Assert.Contains("actionCode:1302", log.ToString());
    }

    /// <summary>
    /// Maps the 0 to 360 range of localEulerAngles onto -180 to 180 so that tilts either way can be
    /// range-checked. For example, 350 becomes -10.
    /// </summary>
    static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

    [Fact]
    public void PenSwaysTipsBackWhileHeldAndStandsUpAgain()
    {
        Run("wait 0.1");
        Transform pen = Find("Player/Pen_New(Clone)/Pen").transform;
        for (int frame = 0; frame < 300; frame++)
        {
            Host.Frames(Host.Step);
            Assert.InRange(Signed(pen.localEulerAngles.z), -15.5f, 15.5f);
        }
        Run("hold mouse 1.5");
        Assert.InRange(Signed(pen.localEulerAngles.x), -60.5f, -50);
        Run("wait 1");
        Assert.InRange(Signed(pen.localEulerAngles.x), -1, 1);
    }

    [Fact]
    public void BannerIsAskedForAfterFourSeconds()
    {
        // Code 2102 must be missing at 4.2 s and logged by 4.4 s.
        Run("wait 4.2");
        Assert.DoesNotContain("actionCode:2102", log.ToString());
        Run("wait 0.2");
        Assert.Contains("actionCode:2102", log.ToString());
    }

    [Fact]
    public void YStopsTimeAndOStartsIt()
    {
        Run("hold mouse 0.5", "press Y", "hold mouse 1");
        Transform player = Find("Player").transform;
        float z = player.position.z;
        Run("hold mouse 1");
        Assert.Equal(z, player.position.z);
        Run("press O", "hold mouse 0.5");
        Assert.True(player.position.z > z + 0.5f);
    }
}

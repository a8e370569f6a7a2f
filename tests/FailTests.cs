/*
 * Covers hitting the obstacle: the death effects and sounds, the survive page with its countdown,
 * reviving for coins, and the failure page reached by skipping or by dying twice. Printed is
 * called before each step whose output matters, so each captured sound or vibrate line belongs to
 * that step. The coin checks rely on a start of 200 coins, with one revive leaving 150.
 */
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FailTests : GameTest
{
    [Fact]
    public void HittingTheObstacleShowsTheSurvivePage()
    {
        Run("hold mouse 3.4");
        // Discards the output from the hold, so the failed sound and vibrate line checked below
        // come from the hit itself.
        Printed();
        Until(() => ChangeSkin.isStop);
        Assert.False(Shown("Player/Pen_New(Clone)/Pen"));
        Run("wait 0.05");
        // The spline mover's tween is cleared after the hit, so the player stops following the
        // path.
        Assert.Null(Object.FindObjectOfType<splineMove>().tween);
        string printed = Printed();
        Assert.Contains("sound: failed", printed);
        Assert.Contains("vibrate", printed);
        var particle = Find("Player/DieParticle(Clone)");
        Assert.Equal(Find("Player").GetComponent<MeshRenderer>().material.color, particle.GetComponent<ParticleSystemRenderer>().material.color);

        // LevelFail is still hidden 0.65 s after the hit and shows by 0.75 s.
        Run("wait 0.6");
        Assert.False(Shown("Canvas/LevelFail"));
        Run("wait 0.1");
        Assert.True(Shown("Canvas/LevelFail/Survive"));
        Assert.Equal("45%", Text("Canvas/LevelFail/Survive/Percent"));
        int count = int.Parse(Text("Canvas/LevelFail/Survive/CountDown"));
        Printed();
        Run("wait 1");
        Assert.True(int.Parse(Text("Canvas/LevelFail/Survive/CountDown")) < count);
        Assert.Contains("sound: timeDown", Printed());
        // The death particle has been destroyed by now; Unity's bool test on a destroyed object
        // gives false.
        Assert.False(particle);
    }

    [Fact]
    public void ReviveWithCoinsMovesOnPastTheObstacle()
    {
        Die();
        var move = Object.FindObjectOfType<splineMove>();
        int point = move.currentPoint;
        Printed();
        Run("click Canvas/LevelFail/Survive/Coins");
        Assert.Equal(150, PlayerPrefs.GetInt("C"));
        Assert.Equal("150", Text("Canvas/Gold/Count"));
        Assert.Null(GameObject.Find("Obstacle"));
        Assert.False(Shown("Canvas/LevelFail"));
        Assert.True(Shown("Player/Pen_New(Clone)/Pen"));
        Assert.Contains("sound: revive", Printed());
        Transform aura = GameObject.Find("CFX3_MagicAura_A_Runic(Clone)").transform;
        Quaternion turned = aura.localRotation;
        Run("wait 1");
        Assert.NotEqual(turned, aura.localRotation);
        // Reviving advances the mover one waypoint past its death point, and on this path waypoint
        // n sits at z = n.
        Assert.Equal(point + 1, move.currentPoint);
        Assert.Equal(new Vector3(0, 0, point + 1), Find("Player").transform.position);

        // With 40 coins, below the 50 a revive takes, Coins is disabled on the next death, and
        // Host.Run returns that message instead of an empty string.
        PlayerPrefs.SetInt("C", 40);
        Run("click Canvas/Restart", "wait 0.5");
        Die();
        Assert.Equal("Canvas/LevelFail/Survive/Coins is not interactable\n", Host.Run("click Canvas/LevelFail/Survive/Coins"));
    }

    [Fact]
    public void SkipOrASecondDeathShowsTheFailurePageAndRegameReplays()
    {
        // A saved level of 2 makes Regame's reload visible as build index 2 rather than the
        // default 0.
        PlayerPrefs.SetInt("L", 2);
        Die();
        Run("click Canvas/LevelFail/Survive/Skip");
        Assert.False(Shown("Canvas/LevelFail/Survive"));
        Assert.Equal("45%", Text("Canvas/LevelFail/Failure/Percent"));
        Run("click Canvas/LevelFail/Failure/Regame", "wait 0.5");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Shown("Canvas/LevelFail"));
        Assert.Equal(Vector3.zero, Find("Player").transform.position);

        Die();
        // A revive followed by a second death skips the survive page; 64% shows the second death
        // came further along.
        Run("click Canvas/LevelFail/Survive/Coins", "hold mouse 1", "wait 8");
        Assert.False(Shown("Canvas/LevelFail/Survive"));
        Assert.True(Shown("Canvas/LevelFail/Failure"));
        Assert.Equal("64%", Text("Canvas/LevelFail/Failure/Percent"));
    }
}

/*
 * Covers reaching the finish: the award and celebration, the delayed LevelComplete page and
 * buttons, and the pause ad request logged shortly after them. It also checks that Next pays the
 * award and opens the next level, and that past level 60 a random level opens.
 */
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WinTests : GameTest
{
    [Fact]
    public void ReachingTheFinishShowsTheAwardAndTheLevelComplete()
    {
        Until(() => finishTrigger.gameOver, "mouse");
        Assert.InRange(finishTrigger.awardCount, 15, 24);
        Assert.Equal(finishTrigger.awardCount + "+", Text("Canvas/LevelComplete/Award"));
        Assert.True(Shown("Player/Celebration"));
        // After the finish the mover keeps running at speed 2, so the player moves on by more than
        // 0.9 in half a second.
        Assert.Equal(2, Object.FindObjectOfType<splineMove>().speed);
        Transform player = Find("Player").transform;
        float reached = player.position.z;
        Run("wait 0.5");
        Assert.True(player.position.z > reached + 0.9f);
        // LevelComplete is hidden 1.1 s after the finish and shown by 1.25 s. Its buttons appear
        // about a second later, and the pause ad follows 0.25 s after that.
        Run("wait 0.6");
        Assert.False(Shown("Canvas/LevelComplete"));
        Run("wait 0.15");
        Assert.True(Shown("Canvas/LevelComplete"));
        Assert.False(Shown("Canvas/LevelComplete/Next"));
        Run("wait 1");
        Assert.True(Shown("Canvas/LevelComplete/Next"));
        Assert.True(Shown("Canvas/LevelComplete/AdButton"));
        Assert.DoesNotContain("showPauseAd", log.ToString());
        Run("wait 0.25");
        Assert.Contains("showPauseAd", log.ToString());
    }

    [Fact]
    public void RestartBeforeTheButtonsShowAsksForNoPauseAd()
    {
        // Restarting 1.25 s after the hold ends, before the buttons show, must leave no pause ad
        // in the log even 2 s later.
        Run("hold mouse 6", "wait 1.25", "click Canvas/Restart", "wait 2");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.DoesNotContain("showPauseAd", log.ToString());
    }

    [Fact]
    public void NextPaysTheAwardAndOpensTheNextLevel()
    {
        Win();
        Run("wait 1", "click Canvas/LevelComplete/Next");
        // The award is added to the starting 200 coins, and the saved level moves from 0 to 1.
        int coins = 200 + finishTrigger.awardCount;
        Assert.Equal(coins, PlayerPrefs.GetInt("C"));
        Assert.Equal(coins.ToString(), Text("Canvas/Gold/Count"));
        Assert.Equal(1, PlayerPrefs.GetInt("L"));
        Run("wait 0.5");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("关卡 2", Text("Canvas/Level"));
        Assert.False(Shown("Canvas/LevelComplete"));
    }

    [Fact]
    public void PastLevelSixtyEachWinOpensOneRandomLevel()
    {
        PlayerPrefs.SetInt("L", 60);
        var loads = new List<int>();
        // Reading Host creates the game before the handler subscribes, so the first recorded load
        // is the saved level's scene.
        Assert.NotNull(Host);
        SceneManager.sceneLoaded += (scene, mode) => loads.Add(scene.buildIndex);
        Run("wait 1");
        Assert.Single(loads);
        Assert.Equal(loads[0], SceneManager.GetActiveScene().buildIndex);
        Win();
        Run("wait 1", "click Canvas/LevelComplete/Next", "wait 1");
        Assert.Equal(61, PlayerPrefs.GetInt("L"));
        // Next records two loads, build index 59 and then one more scene; Restart reloads that
        // same scene rather than picking again.
        Assert.Equal(3, loads.Count);
        Assert.Equal(59, loads[1]);
        Run("click Canvas/Restart", "wait 1");
        Assert.Equal(4, loads.Count);
        Assert.Equal(loads[2], loads[3]);
    }
}

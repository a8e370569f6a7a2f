/*
 * Plays a level to a win or a loss through scripted commands and checks the panels that follow:
 * the coins stored under key C (read with 200 as fallback), the level index L, and whether music,
 * button sound and escape state survive an ad button.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void RatingAfterAWinPaysFourTimesTheAward()
    {
        // A count of 4 makes the rating panel appear after the win, and the theory below shows
        // that 5 does not.
        PlayerPrefs.SetInt("rate_reqcount", 4);
        Win();
        Assert.True(Shown("Canvas/Comment/Comment"));
        int coins = PlayerPrefs.GetInt("C", 200);
        // At 0.9 s after Yes the panel is gone but the balance is unchanged, and the payout lands
        // within 0.2 s more. For example, with an award of 10 the balance rises by 40.
        Run("click Canvas/Comment/Comment/Yes", "wait 0.9");
        Assert.False(Shown("Canvas/Comment"));
        Assert.Equal(coins, PlayerPrefs.GetInt("C", 200));
        Run("wait 0.2");
        Assert.Equal(coins + 4 * finishTrigger.awardCount, PlayerPrefs.GetInt("C"));
        Assert.Equal(PlayerPrefs.GetInt("C").ToString(), Find("Canvas/Gold/Count").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    public void RatingRefusedOrNotDuePaysNothing(int counter, bool asked)
    {
        PlayerPrefs.SetInt("rate_reqcount", counter);
        Win();
        Assert.Equal(asked, Shown("Canvas/Comment/Comment"));
        if (asked) Run("click Canvas/Comment/Comment/No");
        Run("wait 1.5");
        Assert.False(Shown("Canvas/Comment"));
        Assert.Equal(200, PlayerPrefs.GetInt("C", 200));
    }

    [Fact]
    public void InAuditTheAdButtonOpensTheNextLevel()
    {
        AndroidUtil._isAudit = true;
        Win();
        Run("wait 1", "click Canvas/LevelComplete/AdButton", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("L"));
        Assert.Equal("关卡 2", Text("Canvas/Level"));
    }

    [Theory]
    [InlineData("Canvas/LevelFail/Survive/Ad", EscapeType.FailurePanel)]
    [InlineData("Canvas/LevelComplete/AdButton", EscapeType.SucceedPanel)]
    public void AdButtonLeavesMusicSoundAndBackKeyOn(string button, EscapeType panel)
    {
        if (panel == EscapeType.FailurePanel) Die();
        else Run("hold mouse 6", "wait 2.5");
        Printed();
        Run("click " + button);
        Assert.True(scr_Audio.Bg.isPlaying);
        Assert.Contains("sound: button", Printed());
        Assert.Equal(panel, UISetting.escapeType);
    }
}

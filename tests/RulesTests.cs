/*
 * Calls game rules directly, without running frames: the settings file shared by two save/load
 * pairs, the rate prompt's counters, and the video callback off Android. The file lives in the
 * fresh GAME_DATA folder, so each run starts without it.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void SettingsFileIsSharedByBothSavesAndLoads()
    {
        string file = Path.Combine(data, "data2.dat");
        StartScene.bl_SetVib = false;
        StartScene.bl_SetBgm = false;
        StartScene.Save();
        // One byte per setting, in vibrate, sounds, music order: vibrate and music are off here
        // and sounds stays on.
        Assert.Equal(new byte[] { 0, 1, 0 }, File.ReadAllBytes(file));
        MyUtil.Save();
        Assert.Equal(new byte[] { 0, 1, 0 }, File.ReadAllBytes(file));

        StartScene.bl_SetVib = StartScene.bl_SetBgm = true;
        MyUtil.Load();
        Assert.Equal((false, true, false), (StartScene.bl_SetVib, StartScene.bl_SetSounds, StartScene.bl_SetBgm));
        File.WriteAllBytes(file, new byte[] { 1, 0, 1 });
        StartScene.Load();
        Assert.Equal((true, false, true), (StartScene.bl_SetVib, StartScene.bl_SetSounds, StartScene.bl_SetBgm));

        // Both loaders ignore a two-byte file and keep the values loaded before it.
        File.WriteAllBytes(file, new byte[] { 0, 1 });
        StartScene.Load();
        MyUtil.Load();
        Assert.Equal((true, false, true), (StartScene.bl_SetVib, StartScene.bl_SetSounds, StartScene.bl_SetBgm));
    }

    [Fact]
    public void RatePromptOpensOnItsCounterRuleUntilAnswered()
    {
        Run("wait 0.1");
        var util = Object.FindObjectOfType<AndroidUtil>();
        var raised = new List<AdType>();
        util._eventInterface += raised.Add;
        Transform comment = UISetting.Comment;
        // With a fresh counter the prompt opens only on the fifth call, after four earlier
        // requests.
        for (int before = 0; before < 7; before++) Assert.Equal(before == 4, util.ShowRate(comment));
        Assert.True(Shown("Canvas/Comment/Mask"));

        Run("click Canvas/Comment/Comment/No");
        Assert.False(Shown("Canvas/Comment"));
        // Answering No closes the prompt without raising any event.
        Assert.Empty(raised);
        Assert.True(util.ShowRate(comment));
        Run("click Canvas/Comment/Comment/Yes");
        Assert.False(Shown("Canvas/Comment"));
        Assert.Equal(new[] { AdType.Active_showRate }, raised);
        Assert.Equal(1, PlayerPrefs.GetInt("isShow"));

        // Once Yes is answered, isShow is 1 and ShowRate refuses but still counts the request, so
        // 10 becomes 11.
        PlayerPrefs.SetInt("rate_reqcount", 10);
        Assert.False(util.ShowRate(comment));
        Assert.Equal(11, PlayerPrefs.GetInt("rate_reqcount"));

        // Five showings in all, then never again.
        PlayerPrefs.SetInt("isShow", 0);
        int shown = 0;
        for (int call = 0; call < 30; call++) if (util.ShowRate(comment)) shown++;
        // Two of the five showings were used above, so only three more open in thirty calls, and
        // the last one sets isShow again.
        Assert.Equal(3, shown);
        Assert.Equal(1, PlayerPrefs.GetInt("isShow"));

        // The direct prompt, a level further down, answers each press once however often it opened.
        raised.Clear();
        util.showResultAdDirectly(comment.parent, false, 0);
        util.showResultAdDirectly(comment.parent, false, 0);
        comment.Find("Comment/Yes").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { AdType.Active_showRate }, raised);
    }

    [Fact]
    public void VideoOffAndroidAnswersNotWatchedAtOnce()
    {
        bool notWatched = false, watched = false;
        // Off Android, the not-watched callback runs inside callPay, so both flags can be checked
        // right after it.
        AndroidUtil.callPay(AndroidUtil.ACTION_AD_WATCH, new WatchingVedio(() => notWatched = true, () => watched = true));
        Assert.True(notWatched);
        Assert.False(watched);
    }
}

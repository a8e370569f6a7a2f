/*
 * Toggles music, sound and vibration in the settings panel and checks their sprites and audio. It
 * then restarts on the same data folder to show the choices are loaded again. Sprites reads the
 * three sprite names in Music, Sound, Vibrate order. Switch clicks each button once, which flips
 * all three.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    static string[] Sprites() => new[] { "Music", "Sound", "Vibrate" }
        .Select(name => Find("Canvas/SettingPanel/" + name).GetComponent<Image>().sprite.name).ToArray();

    void Switch() => Run("click Canvas/SettingPanel/Music", "click Canvas/SettingPanel/Sound", "click Canvas/SettingPanel/Vibrate");

    [Fact]
    public void SwitchesTakeEffectAndAreLoadedOnTheNextStart()
    {
        Run("wait 0.1", "click Canvas/Setting");
        Assert.Equal(EscapeType.Setup, UISetting.escapeType);
        Assert.Equal(new[] { "music_on", "sound_on", "vibrate_on" }, Sprites());
        Switch();
        Assert.Equal(new[] { "music_off", "sound_off", "vibrate_off" }, Sprites());
        Assert.False(scr_Audio.Bg.isPlaying);
        Assert.False(scr_Audio.AudShot.enabled);
        // Closing takes time: the panel is still shown 0.05 s later and is gone by 0.15 s, when
        // escapeType is back to Gaming.
        Run("click Canvas/SettingPanel/Close", "wait 0.05");
        Assert.True(Shown("Canvas/SettingPanel"));
        Run("wait 0.1");
        Assert.False(Shown("Canvas/SettingPanel"));
        Assert.Equal(EscapeType.Gaming, UISetting.escapeType);
        Printed();
        Die();
        // With vibration off, dying prints no vibrate line.
        Assert.DoesNotContain("vibrate", Printed());

        // Restart resets the static fields but keeps the data folder, so the off states must come
        // from the saved settings.
        Restart();
        Run("wait 0.1", "click Canvas/Setting");
        Assert.Equal(new[] { "music_off", "sound_off", "vibrate_off" }, Sprites());
        Assert.False(scr_Audio.Bg.isPlaying);
        Assert.False(scr_Audio.AudShot.enabled);
        Switch();
        Assert.Equal(new[] { "music_on", "sound_on", "vibrate_on" }, Sprites());
        Assert.True(scr_Audio.Bg.isPlaying);
        Assert.True(scr_Audio.AudShot.enabled);
        Run("click Canvas/SettingPanel/Close", "wait 0.2");
        Printed();
        Die();
        Assert.Contains("vibrate", Printed());
    }
}

/*
 * Checks the title scene: the camera entry and title fade, Play leading into the game, mute, help,
 * settings, button sounds, the gear and Escape. The constructor loads Title, so each test begins
 * there. Most tests first step 80 frames, past the entry that the first test checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleJobs : Play
{
    public TitleJobs() => FrameLoop.Load("Title");

    [Fact]
    public void EntryRaisesTheCameraAndFadesTheTitleInBeforeButtonsWork()
    {
        Do("1", "click Play");
        Assert.InRange(Y("Main Camera"), 1.85f, 1.9f);
        Do("70");
        // The Play click sent during entry was ignored, so no click sound was logged.
        Assert.Equal(0, Count("sound: play click"));
        Assert.True(Y("Main Camera") >= 3);
        Assert.True(Get<Button>("Play").enabled);
        float titleAlpha = Get<Text>("Title").color.a;
        // Title alpha follows camera height from 1.85: at y 2.775 it is 0.5, and the play label is
        // never brighter.
        Assert.Equal((Y("Main Camera") - 1.85f) / 1.85f, titleAlpha, 3);
        Assert.InRange(Get<Text>("PlayLabel").color.a, 0, titleAlpha);
    }

    [Fact]
    public void PlayLowersTheCameraAndLoadsTheGame()
    {
        Do("80", "click Play", "30");
        // After Play, the other buttons stop responding, the title music stops once, and the
        // camera drops back toward 2.
        Assert.False(Get<Button>("Help").enabled);
        Assert.Equal(1, Count("sound: stop title music"));
        Assert.InRange(Y("Main Camera"), 2, 2.6f);
        Do("60");
        Assert.Equal("Game", FrameLoop.scene);
    }

    [Fact]
    public void MuteSilencesTheMixerAndIsRestoredOnTheNextStart()
    {
        Do("80", "click Mute");
        Assert.Equal(-80, Host.Mixer.values["BGMVol"]);
        Assert.Equal(-80, Host.Mixer.values["EffectVol"]);
        Assert.True(Get<Image>("SoundOff").enabled);
        Assert.False(Get<Image>("SoundOn").enabled);
        // Reloading restores the muted state from saved values; unmuting sets music to -5 and
        // effects to 0.
        FrameLoop.Load("Title");
        Do("80");
        Assert.Equal(-80, Host.Mixer.values["BGMVol"]);
        Assert.True(Get<Image>("SoundOff").enabled);
        Do("click Mute");
        Assert.Equal(-5, Host.Mixer.values["BGMVol"]);
        Assert.Equal(0, Host.Mixer.values["EffectVol"]);
        Assert.True(Get<Image>("SoundOn").enabled);
    }

    [Fact]
    public void HelpFadesInAndOnlyOkAfterTheFadeClosesIt()
    {
        // An OK sent 10 frames into the fade-in is ignored, so the image is fully shown 25 frames
        // later.
        Do("80", "click Help", "10", "click OK", "25");
        Assert.True(Get<Image>("HelpImage").enabled);
        Assert.Equal(1, Get<Image>("HelpImage").color.a);
        // Likewise, Help pressed 5 frames into closing does not reopen it.
        Do("click OK", "5", "click Help", "30");
        Assert.False(Get<Image>("HelpImage").enabled);
        Assert.Equal(0, Get<Image>("HelpImage").color.a);
    }

    [Fact]
    public void SettingsSlideInAndKeepTheSliders()
    {
        Do("80", "click Config", "20");
        Assert.Equal(0, Y("ConfigPanel"));
        Assert.Equal(0, Get<Slider>("BGMVol").value);
        Do("slide BGMVol 0.3", "slide SEVol 0.7", "click ConfigClose", "20");
        Assert.Equal(500, Y("ConfigPanel"));
        FrameLoop.Load("Title");
        Do("1");
        Assert.Equal(0.3f, Get<Slider>("BGMVol").value);
        Assert.Equal(0.7f, Get<Slider>("SEVol").value);
    }

    [Fact]
    public void ButtonSoundsPlayTheirClipAndIgnoreAMissingOne()
    {
        // Two buttons are pressed but only one click sound is expected, so one press plays none.
        Do("80", "click Mute", "click Config", "1");
        Assert.Equal(1, Count("sound: play click"));
    }

    [Fact]
    public void GearHoldsItsStartUntilConfigThenEasesTowardTheEnd()
    {
        Do("80");
        Assert.Equal(Quaternion.identity, Host.Find("Gear").transform.localRotation);
        Do("click Config", "1");
        float first = Host.Find("Gear").transform.localRotation.z;
        Do("30");
        // Within 30 frames the gear turns at least 0.05 further but stays below 0.7.
        Assert.InRange(Host.Find("Gear").transform.localRotation.z, first + 0.05f, 0.7f);
    }

    [Fact]
    public void EscapeQuitsOnTheTitleAndInTheGame()
    {
        Do("key Escape");
        Assert.True(Application.quit);
        // Cleared so the quit from the Game scene is seen on its own.
        Application.quit = false;
        FrameLoop.Load("Game");
        Do("key Escape");
        Assert.True(Application.quit);
    }
}

/*
 * Runs the Home scene, which Host.Start in the constructor builds before each test. It checks the
 * start-up logs and banner, the button slide-in, the sound and music toggles, the link buttons and
 * exit, and the idle animations. Toggle state is read three ways: from the sprite in show output,
 * from AudioListener and from ManagerSound.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
    public HomeTests()
    {
        Host.Start();
    }

    [Fact]
    public void StartLogsTheScreenSetsUpTheBannerAndSlidesTheButtonsIn()
    {
        Assert.Contains("GA: screen Home", Out.ToString());
        // On the first frame BtnPlay is not yet at its resting y of 1; it slides in over the next
        // second.
        Assert.NotEqual(1f, Named("BtnPlay").transform.position.y);
        Do("wait 1");
        // The web fetch fails against the closed proxy port set in GameTest, yet a banner is still
        // requested.
        Assert.Contains("Error downloading", Out.ToString());
        Assert.Contains("ad: banner YOUR_ADMOB_BANNER_ID", Out.ToString());
        Assert.Equal((0f, 1f), (Named("BtnPlay").transform.position.x, Named("BtnPlay").transform.position.y));
        Assert.Equal((-2f, -4f), (Named("BtnExit").transform.position.x, Named("BtnExit").transform.position.y));
    }

    [Fact]
    public void PlayLoadsSelectLevelOnlyAfterEightTenthsOfASecond()
    {
        // 0.76 s falls just short of the 0.8 s delay. One more 0.02 s frame passes it, and the
        // scene changes at the end of that frame.
        Do("click BtnPlay", "wait 0.76");
        Assert.Equal("Home", Engine.Scene);
        Do("wait 0.02");
        Assert.Equal("SelectLevel", Engine.Scene);
    }

    [Fact]
    public void SoundToggleMutesTheListenerKeepsTheFlagAndASecondClickUndoesIt()
    {
        Do("click BtnSound2");
        Assert.Contains("button BtnSound2 [SoundOff]", Show());
        Assert.True(AudioListener.pause);
        Assert.Equal(0f, AudioListener.volume);
        // isVolum reads true while sound is muted and false again after the second click.
        Assert.True(ManagerSound.Ins.isVolum);
        Do("click BtnSound2");
        Assert.Contains("button BtnSound2 [SoundOn]", Show());
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(ManagerSound.Ins.isVolum);
    }

    [Fact]
    public void MusicToggleDisablesAndEnablesTheMusicSource()
    {
        AudioSource music = ManagerSound.Ins.GetComponent<AudioSource>();
        Do("click BtnMusic");
        Assert.False(music.enabled);
        Assert.Contains("button BtnMusic [MusicOff]", Show());
        Do("click BtnMusic");
        Assert.True(music.enabled);
        Assert.False(ManagerSound.Ins.isMusic);
    }

    [Fact]
    public void FlagsAreShownAgainWhenHomeIsBuiltAnew()
    {
        // Leaving Home and coming back rebuilds the scene. The toggles must still show off, and
        // ManagerSound must exist only once.
        Do("click BtnSound2", "click BtnMusic", "click BtnPlay", "wait 1", "click BtnBack", "wait 1");
        Assert.Equal("Home", Engine.Scene);
        string screen = Show();
        Assert.Contains("button BtnSound2 [SoundOff]", screen);
        Assert.Contains("button BtnMusic [MusicOff]", screen);
        Assert.Single(Engine.Objects, g => g.name == "ManagerSound");
    }

    [Fact]
    public void MoreGamesAndShareOpenTheirUrlAndExitEndsTheLoop()
    {
        Do("click BtnMoreGame", "click BtnShare");
        Assert.Equal(2, Regex.Matches(Out.ToString(), "open URL: https://play.google.com/store/apps/details\\?id=com.example.moregames").Count);
        Do("click BtnExit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void EyesBlinkPlayPulsesAndClickEffectsGo()
    {
        EyeAnimation eyes = Named("Character").GetComponent<EyeAnimation>();
        // At 2.98 s eye2 is showing and the click effect still exists. 0.4 s later eye1 is back
        // and the effect is gone.
        Do("click BtnMoreGame", "wait 2.98");
        Assert.True(eyes.eye2.activeSelf && !eyes.eye1.activeSelf);
        Assert.Contains(Engine.Objects, g => g.name == "ClickEffect(Clone)");
        Do("wait 0.4");
        Assert.True(eyes.eye1.activeSelf && !eyes.eye2.activeSelf);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "ClickEffect(Clone)");
        // The Play button pulses, so its scale is below 1 at this moment.
        float scale = Named("BtnPlay").transform.localScale.x;
        Assert.InRange(scale, 0.8f, 0.99f);
    }
}

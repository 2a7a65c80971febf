/*
 * Covers the title, menu and music scripts by attaching each to a fresh object, giving it
 * generated clips and reading which clip each AudioSource reports as playing after whole frames of
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MusicAndMenuTests : SceneTest
{
    /// <summary>
    /// Each clip holds 100 one-channel samples per second, so it lasts exactly the given number of
    /// seconds; the switch times below depend on that.
    /// </summary>
    static AudioClip Clip(string name, int seconds = 1) => AudioClip.Create(name, 100 * seconds, 1, 100, false);

    [Fact]
    public void TitleTracksStartTogetherOneSecondAfterStart()
    {
        TitleMusicLaunchDelay title = Make("Title").AddComponent<TitleMusicLaunchDelay>();
        title.TitleTrack1 = title.gameObject.AddComponent<AudioSource>();
        title.TitleTrack2 = title.gameObject.AddComponent<AudioSource>();
        title.TitleTrack1.clip = Clip("one");
        title.TitleTrack2.clip = Clip("two");
        Run(0.95f);
        // At 57 frames neither track plays; at 63 frames both do, which brackets the one-second
        // start.
        Assert.Null(title.TitleTrack1.nowPlaying);
        Assert.Null(title.TitleTrack2.nowPlaying);
        Run(0.1f);
        Assert.Same(title.TitleTrack1.clip, title.TitleTrack1.nowPlaying);
        Assert.Same(title.TitleTrack2.clip, title.TitleTrack2.nowPlaying);
    }

    [Fact]
    public void StartLoadsTheFirstLevelAndReplayTheMenu()
    {
        Make("Menu").AddComponent<MenuController>().StartGame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Make("Credits").AddComponent<Credits>().Replay();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LevelMusicFadesInTheFirstTrackThenAlternates()
    {
        MusicHandler music = Make("Music").AddComponent<MusicHandler>();
        music.audioMain = music.gameObject.AddComponent<AudioSource>();
        music.audioFirst = Clip("first");
        music.audioSecond = Clip("second", 2);
        Run(0.5f);
        Assert.Same(music.audioFirst, music.audioMain.nowPlaying);
        // Half a second in, the first clip plays at a partial volume, so the track is fading in.
        Assert.InRange(music.audioMain.volume, 0.05f, 0.3f);
        Run(1);
        Assert.Same(music.audioSecond, music.audioMain.nowPlaying);
        // The one-second first clip has given way to the two-second second clip by 1.5 s. At 3.2 s
        // the first clip is back, and its volume is near 0 again.
        Run(1.7f);
        Assert.Same(music.audioFirst, music.audioMain.nowPlaying);
        Assert.InRange(music.audioMain.volume, 0, 0.1f);
    }

    [Fact]
    public void BossMusicWaitsTwoSecondsThenPlaysItsClipsInTurn()
    {
        BossMusicController music = Make("Boss Music").AddComponent<BossMusicController>();
        music.mainAudio = music.gameObject.AddComponent<AudioSource>();
        music.intro = Clip("intro");
        music.main = Clip("main");
        music.solo = Clip("solo");
        music.end = Clip("end");
        Run(1.9f);
        Assert.Null(music.mainAudio.nowPlaying);
        Run(0.6f);
        Assert.Same(music.intro, music.mainAudio.nowPlaying);
        Assert.InRange(music.mainAudio.volume, 0.2f, 0.35f);
        // Every clip lasts one second, so each extra second moves playback to the next clip, and
        // after end the cycle returns to intro.
        foreach (AudioClip next in new[] { music.main, music.solo, music.end, music.intro })
        {
            Run(1);
            Assert.Same(next, music.mainAudio.nowPlaying);
        }
    }
}

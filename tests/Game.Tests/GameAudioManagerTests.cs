/*
 * Exercises GameAudioManager on sounds set up by UiScene.Audio. It covers one-shot, looping,
 * interrupted and pitch-shifted playback by name, and per-owner copies. It also covers music
 * crossfades and fade-out, and volume and mute switches saved to PlayerPrefs, including muting
 * around ads. Each test starts from fresh prefs so that switch states do not carry over.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameAudioManagerTests
{
    [Fact]
    public void PlaysLoopsStopsInterruptsAndPitchShiftsNamedSoundsAndKeepsOwnedCopies()
    {
        UiScene.FreshPrefs();
        var audio = UiScene.Audio(1f, "Hit", "Engine");
        audio.maxAudioCount = 2;
        Engine.Step(0.02f);
        AudioSource hit = audio.Sound("Hit"), engine = audio.Sound("Engine");

        audio.PlaySingleAudio("Hit");
        TestScene.Run(0.5f);
        // Interrupting restarts the clip from time 0.
        audio.InterruptPlaySingleAudio("Hit");
        Assert.Equal(0f, hit.time);
        TestScene.Run(1.1f);
        Assert.False(hit.isPlaying);
        audio.PlayRandomPitchAudio("Hit");
        Assert.InRange(hit.pitch, 0.5f, 1f);
        audio.StopSingleAudio("Hit");

        audio.PlaySingleLoopAudio("Engine");
        TestScene.Run(1.5f);
        // Without the second argument the loop keeps playing. Passing true stops it at once.
        audio.StopSingleLoopAudio("Engine");
        Assert.True(engine.isPlaying);
        audio.StopSingleLoopAudio("Engine", true);
        Assert.False(engine.isPlaying);

        object car = new object(), train = new object();
        // car plays on the sound itself and train gets one child copy. train's second request
        // reuses that copy rather than adding another.
        audio.PlayMultipleAudio("Engine", car);
        audio.PlayMultipleAudio("Engine", train);
        audio.PlayMultipleAudio("Engine", train);
        var copy = engine.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal(1, engine.transform.childCount);
        Assert.True(copy.isPlaying);
        // Stopping train's sound silences only its copy, and car's keeps playing.
        audio.StopMultipleAudio("Engine", train);
        Assert.False(copy.isPlaying);
        Assert.True(engine.isPlaying);
    }

    [Fact]
    public void PicksAndCrossfadesMusicAndFadesItOut()
    {
        UiScene.FreshPrefs();
        var audio = UiScene.Audio(10f, "Bgm1", "Bgm2", "Shop");
        audio.bgms = new List<AudioSource> { audio.Sound("Bgm1"), audio.Sound("Bgm2") };
        audio.shopSounds = new List<AudioSource> { audio.Sound("Shop") };
        Engine.Step(0.02f);

        audio.PlayShopBgm();
        Assert.True(audio.Sound("Shop").isPlaying);
        audio.StopSingleAudio("Shop");
        // A 2 s fade brings Bgm1 to 0.2–0.3 after 1 s and to exactly 0.5 once the fade is done.
        audio.FadeBgm(2f, "Bgm1");
        TestScene.Run(1f);
        Assert.InRange(audio.Sound("Bgm1").volume, 0.2f, 0.3f);
        TestScene.Run(1.1f);
        Assert.Equal(0.5f, audio.Sound("Bgm1").volume);

        // Fading to Shop stops Bgm1 and raises Shop to 0.5. PlayBgm then moves back to one of the
        // bgms and stops Shop.
        audio.FadeBgm(2f, "Shop");
        TestScene.Run(2.1f);
        Assert.False(audio.Sound("Bgm1").isPlaying);
        Assert.Equal(0.5f, audio.Sound("Shop").volume);
        audio.PlayBgm();
        TestScene.Run(3.1f);
        Assert.False(audio.Sound("Shop").isPlaying);
        Assert.True(audio.Sound("Bgm1").isPlaying || audio.Sound("Bgm2").isPlaying);

        audio.FadeOutBgm();
        TestScene.Run(2.1f);
        Assert.False(audio.Sound("Bgm1").isPlaying || audio.Sound("Bgm2").isPlaying);
    }

    [Fact]
    public void MutesAndSetsVolumesBySwitchAndRestoresAfterAnAd()
    {
        UiScene.FreshPrefs();
        var audio = UiScene.Audio(10f, "Bgm", "Hit", "Bgm2");
        Engine.Step(0.02f);
        AudioSource bgm = audio.Sound("Bgm"), hit = audio.Sound("Hit");
        audio.PlaySingleLoopAudio("Bgm", true);
        // Music and effects take separate volumes: the Bgm loop takes 0.2 and the Hit effect takes
        // 0.3.
        audio.SetSoundVolume(0.2f);
        audio.SetEffectVolume(0.3f);
        Assert.Equal(0.2f, bgm.volume);
        Assert.Equal(0.3f, hit.volume);

        // The sound switch mutes music only and stores 0 under SoundSwitch. Muting for an ad
        // silences everything, and reopening returns each source to its switch state.
        audio.SoundSwitchCommand.Execute();
        Assert.True(bgm.mute);
        Assert.False(hit.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSwitch"));
        audio.ADMuteAllAudio();
        Assert.True(hit.mute);
        audio.ADOpenAllAudio();
        Assert.True(bgm.mute);
        Assert.False(hit.mute);
        // With music off, effects still play and stop, and new music takes over at once.
        audio.PlaySingleLoopAudio("Hit");
        audio.StopSingleLoopAudio("Hit", true);
        Assert.False(hit.isPlaying);
        audio.PlayMultipleAudio("Hit", null);
        Assert.True(hit.isPlaying);
        audio.bgms = new List<AudioSource> { audio.Sound("Bgm2") };
        audio.PlayBgm();
        Assert.True(audio.Sound("Bgm2").isPlaying && !bgm.isPlaying);
        audio.EffectSwitchCommand.Execute();
        Assert.True(hit.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("EffectSwitch"));
        audio.PlayMultipleAudio("Hit", null);
        // A copy made while effects are switched off starts muted.
        Assert.True(hit.transform.GetChild(0).GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void OutputAudioEnumWritesAConstantPerSoundFileByFolder()
    {
        // OutputAudioEnum reads Assets/Audio under the current directory, so the test builds a
        // temporary tree and switches to it for the call.
        var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        foreach (var folder in new[] { "Common", "InGameAudio", "MainMenuAudio" })
            Directory.CreateDirectory(Path.Combine(root, "Assets/Audio", folder));
        foreach (var file in new[] { "Common/click.wav", "Common/back.mp3", "Common/notes.txt", "MainMenuAudio/menu.mp3" })
            File.WriteAllText(Path.Combine(root, "Assets/Audio", file), "");
        var old = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(root);
        string code;
        try { code = GameAudioManager.OutputAudioEnum(); }
        finally { Directory.SetCurrentDirectory(old); }

        Assert.Contains("public class AudioName", code);
        // Each .wav or .mp3 file becomes a capitalised constant tagged with its folder, listed in
        // name order. The .txt file is left out.
        Assert.Contains("\t[AudioName(AudioUsage.Common)]\n\tpublic const string Back = \"back\";\n\t[AudioName(AudioUsage.Common)]\n\tpublic const string Click = \"click\";", code);
        Assert.Contains("\t[AudioName(AudioUsage.MainMenuAudio)]\n\tpublic const string Menu = \"menu\";", code);
        Assert.DoesNotContain("notes", code);
    }
}

/*
 * Checks that GameSettingViewModel starts with sound, effects and vibration all on under fresh
 * prefs. It also checks that each command toggles its switch, with the matching effect on audio
 * mute and vibration, and that a new start reads the saved switches back. UiScene.Audio puts
 * sources named Au_Button_01 and Bgm under the audio manager so their mute flags can be read.
 */
using UnityEngine;
using Xunit;

public class GameSettingViewModelTests
{
    [Fact]
    public void LoadsTheSavedSwitchesAllOnAtFirstTogglesAndSavesThem()
    {
        UiScene.FreshPrefs();
        var boxes = UiScene.Boxes("SettingMessagebox");
        var audio = UiScene.Audio(1f, "Au_Button_01", "Bgm");
        var settings = UiScene.Add<GameSettingViewModel>();
        Engine.Step(0.02f);
        Assert.True(settings.SoundSwitch && settings.EffectSwitch && settings.VibrationSwitch);
        Utils.Vibrate();
        Assert.Equal(1, Handheld.vibrations);

        audio.PlaySingleLoopAudio("Bgm", true);
        settings.SwitchEffectCommand.Execute();
        settings.SwitchVibrationCommand.Execute();
        // Turning effects off mutes the button sound but leaves the Bgm loop unmuted.
        Assert.True(audio.Sound("Au_Button_01").mute);
        Assert.False(audio.Sound("Bgm").mute);
        // Sound controls Bgm. Toggled twice, it ends on, which is the value the reload expects.
        settings.SwitchSoundCommand.Execute();
        Assert.True(audio.Sound("Bgm").mute);
        settings.SwitchSoundCommand.Execute();
        Utils.Vibrate();
        // Vibration is now off, so the count stays at the 1 from before.
        Assert.Equal(1, Handheld.vibrations);
        boxes.Open("SettingMessagebox");
        settings.CloseCommand.Execute();
        Assert.False(boxes.IsOpen("SettingMessagebox"));

        Engine.Reset();
        UiScene.Boxes();
        settings = UiScene.Add<GameSettingViewModel>();
        Engine.Step(0.02f);
        // After the reset, the saved values come back: sound on, effects and vibration off.
        Assert.True(settings.SoundSwitch);
        Assert.False(settings.EffectSwitch);
        Assert.False(settings.VibrationSwitch);
    }
}

/*
 * Checks that AudioPlayer plays audioName when its button is pressed, and plays disabledAudioName
 * when asked for the disabled sound of a button that is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AudioPlayerTests
{
    [Fact]
    public void PlaysTheSoundForTheButtonsState()
    {
        UiScene.FreshPrefs();
        var audio = UiScene.Audio(1f, "Click", "Denied");
        Button button = null;
        var player = UiScene.Add<AudioPlayer>(p =>
        {
            button = p.gameObject.AddComponent<Button>();
            p.audioName = "Click";
            p.disabledAudioName = "Denied";
        });
        Engine.Step(0.02f);

        button.Press();
        Assert.True(audio.Sound("Click").isPlaying);
        Assert.False(audio.Sound("Denied").isPlaying);
        button.interactable = false;
        player.PlayDisabledButtonAudio();
        Assert.True(audio.Sound("Denied").isPlaying);
    }
}

/*
 * Holds the UI tests' shared scene helpers and checks MessageBoxManager. A box opened with
 * PendingOpen waits while another box is open. CloseCurrentMessagebox reports IgnoreExit, Success
 * or NoMessageBox. The yes and no commands report through the result callback. Panels are plain
 * GameObjects, so open or closed is read from activeSelf.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gravity.DataBinding;
using UnityEngine;
using Xunit;

// Scene pieces the UI tests share: the binding manager with a message box manager and its panels,
// the audio manager with its named sources, and a fresh PlayerPrefs folder.
public static class UiScene
{
    /// <summary>
    /// Builds a BindingManager and then a MessageBoxManager with one panel per name, in the given
    /// order, so tests can index panels.
    /// </summary>
    public static MessageBoxManager Boxes(params string[] names)
    {
        TestScene.Build("Bindings", go => go.AddComponent<BindingManager>());
        return Add<MessageBoxManager>(boxes =>
        {
            foreach (var name in names)
                boxes.panels.Add(new MessageBoxManager.Panel { name = name, panel = new GameObject(name) });
        });
    }

    public static bool IsOpen(this MessageBoxManager boxes, string name)
    {
        // Find returns null for a name not passed to Boxes, and the .panel access would then
        // throw.
        return boxes.panels.Find(p => p.name == name).panel.activeSelf;
    }

    /// <summary>
    /// Builds a scene object named after T, adds T, and runs wire on it inside the build callback.
    /// Callers get the component back through the captured local.
    /// </summary>
    public static T Add<T>(Action<T> wire = null) where T : Component
    {
        T component = null;
        TestScene.Build(typeof(T).Name, go => { component = go.AddComponent<T>(); wire?.Invoke(component); });
        return component;
    }

    /// <summary>
    /// The clip runs at 1000 samples a second with one channel, so 1 s gives (int)(1 * 1000) = 1000
    /// samples. playOnAwake is off, so the source stays silent until the code under test plays it.
    /// </summary>
    public static AudioSource Source(GameObject owner, string name, float seconds)
    {
        var source = new GameObject(name).AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        // With a null owner, the source stays at the scene root. Otherwise it becomes a child of
        // the owner, which is where Sound searches.
        if (owner != null) source.transform.SetParent(owner.transform, false);
        return source;
    }

    public static GameAudioManager Audio(float seconds, params string[] names)
    {
        return Add<GameAudioManager>(audio =>
        {
            foreach (var name in names) Source(audio.gameObject, name, seconds);
            // Copy is built with no owner, so Sound does not find it. It is used as
            // baseAudioPrefab.
            audio.baseAudioPrefab = Source(null, "Copy", seconds).gameObject;
        });
    }

    public static AudioSource Sound(this GameAudioManager audio, string name)
    {
        // Only direct children are searched. The method returns null when no child has the name.
        foreach (Transform child in audio.transform)
            if (child.name == name) return child.GetComponent<AudioSource>();
        return null;
    }

    public static void FreshPrefs()
    {
        // Each call names a new random folder under the temp path and then resets the engine. The
        // tests that call it expect defaults afterwards, such as all setting switches on.
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        Engine.Reset();
    }
}

public class MessageBoxManagerTests
{
    [Fact]
    public void PendingBoxesWaitForTheOpenOnesAndTheBackKeyLeavesIgnoreExitBoxes()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes("Box", "Toast", "Loading");
        // Loading, the third panel, is marked ignoreExit.
        boxes.panels[2].ignoreExit = true;
        Engine.Step(0.02f);

        boxes.Open("Box");
        // Box is open, so Toast waits instead of showing. ClosePending on Box then opens it.
        boxes.PendingOpen("Toast", ScreenPanelsContainer.DummyMsgBoxArgs);
        Assert.False(boxes.IsOpen("Toast"));
        boxes.ClosePending("Box");
        Assert.True(boxes.IsOpen("Toast"));

        boxes.Open("Loading");
        boxes.Close("Toast", false);
        boxes.PendingOpen("Toast", ScreenPanelsContainer.DummyMsgBoxArgs);
        boxes.ClosePending("Toast");
        // With Loading open, false reports IgnoreExit and true reports Success. Toast ends closed,
        // and the next false call finds no box to close.
        Assert.Equal(MessageBoxExitResult.IgnoreExit, boxes.CloseCurrentMessagebox(false));
        Assert.Equal(MessageBoxExitResult.Success, boxes.CloseCurrentMessagebox(true));
        Assert.False(boxes.IsOpen("Toast"));
        Assert.Equal(MessageBoxExitResult.NoMessageBox, boxes.CloseCurrentMessagebox(false));
    }

    [Fact]
    public void TheOpenBoxShowsItsTextsAndAnswersYesOrNo()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes("Box");
        var answers = new List<MessageBoxResult>();
        Engine.Step(0.02f);

        // While the box is open, the args texts show on the manager. MessageText is null again
        // once the box has closed.
        boxes.Open("Box", new MessageBoxManager.MessageBoxArgs { messageText = "Buy?", yesText = "Buy", resultCallback = answers.Add });
        Assert.Equal("Buy?", boxes.MessageText);
        Assert.Equal("Buy", boxes.YesText);
        // Yes reports Yes through resultCallback but leaves the box open. No reports No and closes
        // it.
        boxes.YesCommand.Execute();
        Assert.True(boxes.IsOpen("Box"));
        boxes.NoCommand.Execute();
        Assert.False(boxes.IsOpen("Box"));
        Assert.Null(boxes.MessageText);
        Assert.Equal(new[] { MessageBoxResult.Yes, MessageBoxResult.No }, answers);
    }
}

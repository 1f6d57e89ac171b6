/*
 * Checks that GameInput reports each virtual button as down only on the frame its axis, button,
 * swipe or tap begins, and that it reports nothing while input is disabled. Build sets up two
 * scene objects: the input object, with five configs, and a reader. Each frame the reader ORs
 * every button that IsButtonDown reports into one flag value and appends it to downs. Frame steps
 * one 0.05 s tick and returns that frame's value. Tap touches for one frame, then releases, and
 * returns the value of the release frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using VB = GameInput.VirtualButton;

public class GameInputTests
{
    /// <summary>
    /// Assigned inside Build's scene callback. The reader's update closure reads it every frame.
    /// </summary>
    GameInput input;
    /// <summary>
    /// Holds one combined flag value per stepped frame. Frame returns only the newest entry.
    /// </summary>
    readonly List<VB> downs = new List<VB>();

    void Build(bool enableInput)
    {
        Engine.Reset();
        TestScene.Build("input", go =>
        {
            var touch = go.AddComponent<TouchInput>();
            touch.swipeInfo = new TouchInput.InputInfo();
            input = go.AddComponent<GameInput>();
            input.touchInput = touch;
            input.EnableInput = enableInput;
            // Left and Right share the Horizontal axis and differ only by sign. Of these two, only
            // Right also maps a swipe. SingleTap and Skill have no axis, so they come only from
            // single and double taps.
            input.inputConfigs = new[]
            {
                new GameInput.InputConfig { input = VB.Left, axisInput = GameInput.AxisInput.Negative, axisName = "Horizontal" },
                new GameInput.InputConfig { input = VB.Right, axisInput = GameInput.AxisInput.Positive, axisName = "Horizontal", swipeInput = GameInput.SwipeInput.SwipeRight },
                new GameInput.InputConfig { input = VB.Bomb, axisInput = GameInput.AxisInput.Button, axisName = "Fire1" },
                new GameInput.InputConfig { input = VB.SingleTap, swipeInput = GameInput.SwipeInput.SingleTap },
                new GameInput.InputConfig { input = VB.Skill, swipeInput = GameInput.SwipeInput.DoubleTap },
            };
        });
        // A reader after the input object, as the player reads it in its Update.
        TestScene.Build("reader", go => go.AddComponent<Probe>().onUpdate = () =>
            downs.Add(Enum.GetValues<VB>().Where(b => b != VB.None && input.IsButtonDown(b)).Aggregate(VB.None, (a, b) => a | b)));
    }

    VB Frame()
    {
        // One 0.05 s step. During it the reader adds that frame's combined flags to downs.
        Engine.Step(0.05f);
        return downs.Last();
    }

    VB Tap()
    {
        Input.SetTouch(new Vector2(200, 200));
        Frame();
        Input.EndTouch();
        // The tap is read on the release frame, not on the frame the touch went down.
        return Frame();
    }

    [Fact]
    public void AxesButtonsSwipesAndTapsPressOnceOnTheFrameTheyBegin()
    {
        Build(true);
        TestScene.Run(0.5f);

        Input.SetAxis("Horizontal", -1);
        Assert.Equal(VB.Left, Frame());
        // The axis is still held at -1, but Left is reported only on the frame it began.
        Assert.Equal(VB.None, Frame());
        Input.SetAxis("Horizontal", 1);
        // Moving the axis straight from -1 to 1 starts Right as a new press.
        Assert.Equal(VB.Right, Frame());
        // The axis is back at 0 here, so the Right seen after the touch comes from the swipe
        // config, not the axis.
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Fire1", true);
        Assert.Equal(VB.Bomb, Frame());
        Assert.Equal(VB.None, Frame());
        Input.SetButton("Fire1", false);

        Input.SetTouch(new Vector2(100, 500));
        // Touching down at x = 100 starts nothing. The move to x = 400 on the next frame, 300
        // pixels to the right, reads as a right swipe.
        Assert.Equal(VB.None, Frame());
        Input.SetTouch(new Vector2(400, 500));
        Assert.Equal(VB.Right, Frame());
        Input.EndTouch();
        // Lifting the finger after a swipe reports no SingleTap.
        Assert.Equal(VB.None, Frame());

        // Half a second passes before the taps, apart from the swipe. The two taps then follow
        // each other directly.
        TestScene.Run(0.5f);
        Assert.Equal(VB.SingleTap, Tap());
        // The second tap, coming right after the first, reports SingleTap and the DoubleTap-mapped
        // Skill in the same frame.
        Assert.Equal(VB.SingleTap | VB.Skill, Tap());
    }

    [Fact]
    public void NothingRegistersWhileInputIsDisabled()
    {
        Build(false);
        Input.SetAxis("Horizontal", -1);
        Input.SetButton("Fire1", true);
        // With EnableInput false, neither the held axis nor the held button shows up.
        Assert.Equal(VB.None, Frame());
        TestScene.Run(0.5f);
        Assert.Equal(VB.None, Tap());

        // After enabling, the axis goes to 0 for one frame so that the following -1 is a fresh
        // press that reports Left.
        input.EnableInput = true;
        Input.SetAxis("Horizontal", 0);
        Frame();
        Input.SetAxis("Horizontal", -1);
        Assert.Equal(VB.Left, Frame());
    }
}

using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchInputTests
{
    TouchInput touch;
    readonly List<string> log = new List<string>();

    /// <summary>
    /// Every handler writes to one log, so tests can assert on event order.
    /// </summary>
    void Build()
    {
        Engine.Reset();
        TestScene.Build("touch", go =>
        {
            touch = go.AddComponent<TouchInput>();
            touch.swipeInfo = new TouchInput.InputInfo();
            touch.swipeUpwardsWeight = 50;
        });
        touch.OnSwipe += d => log.Add("swipe " + d);
        touch.OnSingleTap += () => log.Add("single");
        touch.OnDoubleTap += () => log.Add("double");
        touch.OnDelayedSingleTap += () => log.Add("delayed");
        touch.OnTapScreen += p => log.Add("tap " + p.x);
    }

    void Drag(Vector2 from, Vector2 to)
    {
        Input.SetTouch(from);
        Engine.Step(0.05f);
        Input.SetTouch(to);
        Engine.Step(0.05f);
        Input.EndTouch();
        Engine.Step(0.05f);
    }

    [Fact]
    public void FingerBecomesWeightedSwipesAndSingleDoubleAndDelayedTaps()
    {
        Build();
        // 120 right against 100 up: the upward weight of 50 makes it 150 up.
        Drag(new Vector2(0, 0), new Vector2(120, 100));
        // Downward moves get no weight, so 200 down beats 50 left.
        Drag(new Vector2(0, 0), new Vector2(-50, -200));
        Assert.Equal(new[] { "swipe Up", "swipe Down" }, log);

        log.Clear();
        // The wait keeps the first tap from pairing with the earlier input.
        TestScene.Run(0.5f);
        Drag(new Vector2(10, 10), new Vector2(10, 10));
        // Tap and single fire at once. A second tap in time gives double instead of delayed. The
        // tap after a double gets no delayed even after the wait.
        Drag(new Vector2(20, 10), new Vector2(20, 10));
        Drag(new Vector2(30, 10), new Vector2(30, 10));
        TestScene.Run(0.5f);
        Drag(new Vector2(40, 10), new Vector2(40, 10));
        Assert.Equal(new[] { "tap 10", "single", "delayed", "tap 20", "single", "double", "tap 30", "single",
            "tap 40", "single", "delayed" }, log);
    }

    [Fact]
    public void ShortDragIsATapAndSwipeStartedBeforeInputStopsIsDropped()
    {
        Build();
        TestScene.Run(0.5f);
        // 20 pixels at 320 dpi is under the 0.1 inch minimum.
        Drag(new Vector2(0, 0), new Vector2(20, 0));
        Assert.Equal(new[] { "tap 20", "single", "delayed" }, log);

        log.Clear();
        // This touch was down when input stopped, so it is dropped even though input resumes
        // before it ends.
        Input.SetTouch(new Vector2(0, 0));
        Engine.Step(0.05f);
        touch.AcceptInput = false;
        Engine.Step(0.05f);
        touch.AcceptInput = true;
        Input.SetTouch(new Vector2(300, 0));
        Engine.Step(0.05f);
        Input.EndTouch();
        Engine.Step(0.05f);
        Assert.Empty(log);
    }
}

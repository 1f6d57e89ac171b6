/*
 * Checks that the loading panel raises OnAdTimeOut and closes itself after ten seconds open, and
 * that closing it earlier cancels the timeout. First the panel is open for 5 s, then closed, then
 * 6 more seconds pass, with no timeout. Reopened, it is still open at 9.9 s and has closed with
 * one timeout by 10.1 s.
 */
using UnityEngine;
using System;
using Gravity.GameEvent;
using Xunit;

public class LoadingViewModelTests
{
    [Fact]
    public void ClosesItselfAndTimesOutAfterTenSecondsUnlessClosedFirst()
    {
        Engine.Reset();
        const string panel = "LoadingViewModelPanel";
        var boxes = UiScene.Boxes(panel);
        UiScene.Add<LoadingViewModel>();
        int timeouts = 0;
        Action<OnAdTimeOut> onTimeOut = e => timeouts++;
        EventManager.Instance.AddListener(onTimeOut);
        Engine.Step(0.02f);

        boxes.Open(panel);
        TestScene.Run(5f);
        boxes.Close(panel, true);
        TestScene.Run(6f);
        Assert.Equal(0, timeouts);

        boxes.Open(panel);
        TestScene.Run(9.9f);
        Assert.True(boxes.IsOpen(panel));
        TestScene.Run(0.2f);
        // The listener is removed before the asserts, so it is gone even if one of them fails.
        EventManager.Instance.RemoveListener(onTimeOut);
        Assert.False(boxes.IsOpen(panel));
        Assert.Equal(1, timeouts);
    }
}

/*
 * Checks that the back key first closes an open message box and, when no box is open, pops the
 * current screen state. PressBack holds Escape for one 0.02 s frame and releases it for another,
 * so each call counts as one press.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameMenuCloseManagerTests
{
    static void PressBack()
    {
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step(0.02f);
        Input.SetKey(KeyCode.Escape, false);
        Engine.Step(0.02f);
    }

    [Fact]
    public void BackKeyClosesTheOpenBoxElseGoesBackAScreen()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes("SettingMessagebox");
        var screens = UiScene.Add<ScreenManagerEx>();
        UiScene.Add<GameMenuCloseManager>();
        var log = new List<string>();
        screens.RegisterStateEvent("GachaBoxMenu", () => log.Add("enter"), () => log.Add("exit"));
        Engine.Step(0.02f);

        screens.PushState("GachaBoxMenu");
        boxes.Open("SettingMessagebox");
        PressBack();
        Assert.False(boxes.IsOpen("SettingMessagebox"));
        // The first press only closed the box. The screen state stayed, so no exit is logged yet.
        Assert.Equal(new[] { "enter" }, log);
        PressBack();
        PressBack();
        // After the two extra presses, GachaBoxMenu has logged exit exactly once.
        Assert.Equal(new[] { "enter", "exit" }, log);
    }
}

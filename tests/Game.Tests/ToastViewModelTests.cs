using UnityEngine;
using Xunit;

public class ToastViewModelTests
{
    [Fact]
    public void ShowsTheLatestTextInOnePanelAndClosesAFullDurationAfterIt()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes("ToastViewModelPanel");
        int opened = 0;
        boxes.RegisterStateEvent("ToastViewModelPanel", () => opened++, null);
        var toast = UiScene.Add<ToastViewModel>();
        Engine.Step(0.02f);

        toast.ShowText("a");
        TestScene.Run(1f);
        // The second text replaces the first in the panel that is already open and restarts the
        // timer. The panel closes about 2 s after "b", not after "a".
        toast.ShowText("b", true);
        Assert.Equal("b", toast.Description);
        Assert.True(toast.InGame);
        TestScene.Run(1.9f);
        Assert.True(boxes.IsOpen("ToastViewModelPanel"));
        TestScene.Run(0.2f);
        Assert.False(boxes.IsOpen("ToastViewModelPanel"));
        Assert.Equal(1, opened);
    }
}

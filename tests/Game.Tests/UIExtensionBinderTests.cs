using Gravity.DataBinding;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

public class UIExtensionBinderTests
{
    [Fact]
    public void UICircleBinderFillsTheCircle()
    {
        Engine.Reset();
        var model = new PanelModel { Count = 40 };
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        var circle = TestScene.Build("Circle", go => go.AddComponent<UICircleBinder>().valuePath = "Count", panel.transform)
            .GetComponent<UICircle>();
        Engine.Step(0.02f);
        // The bound value becomes the fill percent unchanged.
        Assert.Equal(40f, circle.FillPercent);

        model.Count = 75;
        Assert.Equal(75f, circle.FillPercent);
    }

    [Fact]
    public void HorizontalScrollSnapBinderMovesTheSnapAndReportsTheEndedPage()
    {
        Engine.Reset();
        var model = new PanelModel { Page = 2 };
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        HorizontalScrollSnap snap = null;
        TestScene.Build("Snap", go =>
        {
            snap = go.AddComponent<HorizontalScrollSnap>();
            var binder = go.AddComponent<HorizontalScrollSnapBinder>();
            // The two paths run in opposite directions: Page drives the snap, and the page the
            // snap ends on is written to Count.
            binder.sourcePath = "Count";
            binder.changeSourcePath = "Page";
        }, panel.transform);
        Engine.Step(0.02f);
        Assert.Equal(2, snap.CurrentPage);
        Assert.Equal(2, model.Count);

        // A page change made on the snap itself is reported to Count.
        snap.GoToScreen(4);
        Assert.Equal(4, model.Count);

        // Changing Page moves the snap, and the page it ends on also lands in Count.
        model.Page = 1;
        Assert.Equal(1, snap.CurrentPage);
        Assert.Equal(1, model.Count);
    }
}

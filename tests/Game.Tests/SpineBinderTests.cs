using Gravity.DataBinding;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class SpineBinderTests
{
    [Fact]
    public void SkeletonBinderSwitchesTheSkeleton()
    {
        Engine.Reset();
        var model = new PanelModel { Flag = false };
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        SkeletonAnimation skeleton = null;
        TestScene.Build("Skeleton", go =>
        {
            skeleton = go.AddComponent<SkeletonAnimation>();
            go.AddComponent<SkeletonBinder>().path = "Flag";
        }, panel.transform);
        // One step lets the binder find the DataContext and apply the initial Flag of false.
        Engine.Step(0.02f);
        Assert.False(skeleton.valid);

        // No step is needed here because the binder reacts to the property change at once.
        model.Flag = true;
        Assert.True(skeleton.valid);
    }

    [Fact]
    public void SpineAnimationBinderPlaysTheNamedAnimationWithOneCompleteHandler()
    {
        Engine.Reset();
        int first = 0, second = 0;
        var model = new PanelModel { Title = "open", Complete = entry => first++ };
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        SkeletonAnimation skeleton = null;
        var spine = TestScene.Build("Spine", go =>
        {
            var binder = go.AddComponent<SpineAnimationBinder>();
            binder.animationName = "Title";
            binder.completeCB = "Complete";
            skeleton = go.GetComponent<SkeletonAnimation>();
        }, panel.transform);
        Engine.Step(0.02f);
        Assert.Equal("open", skeleton.AnimationName);
        // Running past the animation's end fires the complete handler exactly once.
        TestScene.Run(1.1f);
        Assert.Equal(1, first);

        // The handler is swapped before the title, so the first handler must be detached: it stays
        // at one while the new one fires.
        model.Complete = entry => second++;
        model.Title = "close";
        TestScene.Run(1.1f);
        Assert.Equal("close", skeleton.AnimationName);
        Assert.Equal(1, first);
        Assert.Equal(1, second);

        // Destroying the binder's object must remove its binding from the panel's context.
        Object.Destroy(spine);
        Engine.Step(0.02f);
        Assert.Empty(panel.GetComponent<DataContext>().BindingList);
    }
}

using Gravity.DataBinding;
using UnityEngine;
using Xunit;

public class UI3DModelItemBinderTests
{
    [Fact]
    public void ShowsTheBoundPrefabAndReloadsItWhenDirty()
    {
        Engine.Reset();
        var model = new PanelModel { Title = "Cars/Car1" };
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        var preview = TestScene.Build("Preview", go =>
        {
            go.AddComponent<UI3DModelItem>();
            var binder = go.AddComponent<UI3DModelItemBinder>();
            binder.prefabNamePath = "Title";
            binder.dirtyPath = "Flag";
        }, panel.transform).transform;
        Engine.Step(0.02f);
        Assert.Equal("Car1(Clone)", preview.GetChild(0).name);

        model.Title = "Cars/Car2";
        // A new path replaces the shown instance rather than adding one beside it.
        Assert.Equal(1, preview.childCount);
        var shown = preview.GetChild(0);
        Assert.Equal("Car2(Clone)", shown.name);

        // Setting the dirty flag reloads the same prefab as a new instance.
        model.Flag = true;
        Assert.NotSame(shown, preview.GetChild(0));
    }

    [Fact]
    public void WithoutTheModelItemItLogsAndLeavesQuietly()
    {
        Engine.Reset();
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = new PanelModel());
        var lone = TestScene.Build("Lone", go => go.AddComponent<UI3DModelItemBinder>(), panel.transform);

        // The missing UI3DModelItem is reported in the log, and neither the first step nor the
        // destroy may throw.
        string log = TestScene.Logged(() =>
        {
            Engine.Step(0.02f);
            Object.Destroy(lone);
        });
        Assert.Contains("Require", log);
        Assert.DoesNotContain("Exception", log);
    }
}

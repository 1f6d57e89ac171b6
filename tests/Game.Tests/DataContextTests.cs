/*
 * Builds small scenes of DataContext components with binders under them. A context named after a
 * source registered with BindingManager picks that source up, and its binders follow the model's
 * property changes without another engine step. A context tracks its named source as that source
 * is added, removed and replaced. A binder uses the nearest context above it, and a binder with no
 * context logs an error.
 */
using Gravity.DataBinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataContextTests
{
    /// <summary>
    /// Adds a BoolSelector on path: target is active when the value is true and inverseTarget when
    /// it is false. A null parent leaves it at the scene root.
    /// </summary>
    static BoolSelector AddBoolSelector(GameObject parent, string path, GameObject target, GameObject inverseTarget)
    {
        BoolSelector selector = null;
        TestScene.Build("Bool", go =>
        {
            selector = go.AddComponent<BoolSelector>();
            selector.path = path;
            selector.targets = new[] { target };
            selector.inverseTargets = new[] { inverseTarget };
        }, parent == null ? null : parent.transform);
        return selector;
    }

    /// <summary>
    /// A null sourceName is used below for a context whose Source is set by hand.
    /// </summary>
    static GameObject AddContext(string name, string sourceName, Transform parent = null)
    {
        return TestScene.Build(name, go => go.AddComponent<DataContext>().sourceName = sourceName, parent);
    }

    [Fact]
    public void NamedSourceDrivesBoolAndAlphaSelectors()
    {
        Engine.Reset();
        Localization.Instance.Language = Language.ENU;
        var model = new PanelModel { Flag = true, Count = 2, Tint = Color.red };
        TestScene.Build("Bindings", go => go.AddComponent<BindingManager>());
        GameObject on = new GameObject("On"), off = new GameObject("Off");
        var low = new GameObject("Low").AddComponent<Image>();
        var high = new GameObject("High").AddComponent<Image>();
        var panel = AddContext("Panel", "Panel");
        AddBoolSelector(panel, "Flag", on, off);
        TestScene.Build("Alpha", go =>
        {
            var selector = go.AddComponent<AlphaIntSelector>();
            selector.path = "Count";
            selector.testFunction = AlphaIntSelector.TestFunction.LessEqual;
            // At Count 2, only the value-1 config passes LessEqual (1 ≤ 2), so low is shown and
            // high is hidden. At Count 3 the value-3 config passes too, and high is shown.
            selector.configs = new[]
            {
                new AlphaIntSelector.Config { value = 1, targets = new Graphic[] { low } },
                new AlphaIntSelector.Config { value = 3, targets = new Graphic[] { low, high } },
            };
        }, panel.transform);
        var text = TestScene.Build("Text", go =>
        {
            var binder = go.AddComponent<CultureTextBinder>();
            binder.textSourcePath = "Count";
            // N1 gives one decimal place, so Count 2 reads "x2.0" and Count 3 reads "x3.0".
            binder.textFormatString = "x{0:N1}";
            binder.colorSourcePath = "Tint";
        }, panel.transform).GetComponent<Text>();
        BindingManager.Instance.AddSource(model, "Panel");

        Engine.Step(0.02f);
        Assert.True(on.activeSelf);
        Assert.False(off.activeSelf);
        Assert.Equal(1f, low.color.a);
        Assert.Equal(0f, high.color.a);
        Assert.Equal("x2.0", text.text);
        Assert.Equal(Color.red, text.color);

        // No step follows these setters, because the binders update as soon as the properties
        // change.
        model.Flag = false;
        model.Count = 3;
        model.Tint = Color.green;
        Assert.False(on.activeSelf);
        Assert.True(off.activeSelf);
        Assert.Equal(1f, high.color.a);
        Assert.Equal("x3.0", text.text);
        Assert.Equal(Color.green, text.color);
    }

    [Fact]
    public void ContextFollowsItsNamedSourceAsItComesGoesAndIsReplaced()
    {
        Engine.Reset();
        TestScene.Build("Bindings", go => go.AddComponent<BindingManager>());
        GameObject on = new GameObject("On"), off = new GameObject("Off");
        var panel = AddContext("Panel", "Panel");
        AddBoolSelector(panel, "Flag", on, off);
        // Stepping with no source leaves the context unbound. It then binds as soon as a matching
        // source is added.
        Engine.Step(0.02f);
        var context = panel.GetComponent<DataContext>();
        Assert.False(context.IsBound);

        var first = new PanelModel { Flag = true };
        BindingManager.Instance.AddSource(first, "Panel");
        Assert.Same(first, context.Source);
        Assert.True(on.activeSelf);

        // Removing the source unbinds the context but leaves the selectors as they were. Later
        // changes to the old model no longer reach them.
        BindingManager.Instance.RemoveSource(first);
        Assert.Null(BindingManager.Instance.GetSource("Panel"));
        Assert.False(context.IsBound);
        first.Flag = false;
        Assert.True(on.activeSelf);

        BindingManager.Instance.AddSource(new PanelModel { Flag = false }, "Panel");
        Assert.False(on.activeSelf);
    }

    [Fact]
    public void BindersUseTheNearestContextAndLogWithoutOne()
    {
        Engine.Reset();
        TestScene.Build("Bindings", go => go.AddComponent<BindingManager>());
        BindingManager.Instance.AddSource(new PanelModel { Flag = true }, "Outer");
        GameObject on = new GameObject("On"), off = new GameObject("Off");
        GameObject loneOn = new GameObject("LoneOn"), loneOff = new GameObject("LoneOff");
        var outer = AddContext("Outer", "Outer");
        var inner = AddContext("Inner", null, outer.transform);
        // inner is nearer than outer, so its own model wins and the selector sees Flag false, even
        // though the Outer source has Flag true.
        inner.GetComponent<DataContext>().Source = new PanelModel { Flag = false };
        AddBoolSelector(inner, "Flag", on, off);
        // This selector has no DataContext above it, so the step below logs "Failed to find
        // DataContext".
        var lone = AddBoolSelector(null, "Flag", loneOn, loneOff);

        string log = TestScene.Logged(() => Engine.Step(0.02f));
        Assert.False(on.activeSelf);
        Assert.True(off.activeSelf);
        Assert.Contains("Failed to find DataContext", log);

        // Destroying the unbound selector must not throw, and both of its targets keep their
        // default active state.
        log = TestScene.Logged(() => Object.Destroy(lone.gameObject));
        Assert.DoesNotContain("Exception", log);
        Assert.True(loneOn.activeSelf && loneOff.activeSelf);
    }
}

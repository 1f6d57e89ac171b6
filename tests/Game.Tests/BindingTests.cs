/*
 * Exercises the data-binding core, using PanelModel as both source and target. A Binding copies a
 * value along a dotted source path into a target member and follows each object on the path as it
 * changes. It copies on demand in either direction, and it logs missing members rather than
 * throwing. SetProperty and RelayCommand behaviour is checked last.
 */
using System;
using Gravity.DataBinding;
using UnityEngine;
using Xunit;

// A view model of the kind the binders read, for the data-binding tests.
public class PanelModel : BindableObject
{
    bool flag;
    int count;
    int page;
    string title;
    PanelModel child;
    ICommand command;
    Color tint;
    AnimatorTrigger trigger;
    Spine.AnimationState.TrackEntryDelegate complete;

    public bool Flag { get { return flag; } set { SetProperty(ref flag, value); } }
    public int Count { get { return count; } set { SetProperty(ref count, value); } }
    public int Page { get { return page; } set { SetProperty(ref page, value); } }
    /// <summary>
    /// Only Title passes its property name to SetProperty explicitly; the other properties use the
    /// overload without one.
    /// </summary>
    public string Title { get { return title; } set { SetProperty(ref title, value, "Title"); } }
    public PanelModel Child { get { return child; } set { SetProperty(ref child, value); } }
    public ICommand Command { get { return command; } set { SetProperty(ref command, value); } }
    public Color Tint { get { return tint; } set { SetProperty(ref tint, value); } }
    public AnimatorTrigger Trigger { get { return trigger; } set { SetProperty(ref trigger, value); } }
    public Spine.AnimationState.TrackEntryDelegate Complete { get { return complete; } set { SetProperty(ref complete, value); } }
    /// <summary>
    /// Both collections are created with the model and never replaced.
    /// </summary>
    public ObservableList<PanelModel> Items { get; } = new ObservableList<PanelModel>();
    public ObservableDictionary<string, PanelModel> Entries { get; } = new ObservableDictionary<string, PanelModel>();

    // Changes the title without raising PropertyChanged.
    public void SetTitleSilently(string value) { title = value; }
}

public class BindingTests
{
    [Fact]
    public void DottedPathFollowsEveryObjectOnIt()
    {
        Engine.Reset();
        var target = new PanelModel();
        var model = new PanelModel { Child = new PanelModel { Title = "a" } };
        var binding = new Binding("Child.Title", target, "Title");

        binding.Bind(model);
        Assert.Equal("a", target.Title);

        model.Child.Title = "b";
        Assert.Equal("b", target.Title);

        var old = model.Child;
        model.Child = new PanelModel { Title = "c" };
        // The old child's change must not reach the target, so the binding has stopped listening
        // to it.
        old.Title = "stale";
        Assert.Equal("c", target.Title);

        // A null link on the path gives the target null rather than an error.
        model.Child = null;
        Assert.Null(target.Title);

        // After Unbind the target keeps its last value, and no later source change reaches it.
        binding.Unbind();
        model.Child = new PanelModel { Title = "after" };
        Assert.Null(target.Title);
        Assert.False(binding.IsBound);
    }

    [Fact]
    public void UpdatesOnDemandAndOnANotifyAll()
    {
        Engine.Reset();
        var target = new PanelModel();
        var model = new PanelModel { Title = "a" };
        var binding = new Binding("Title", target, "Title");
        binding.Bind(model);

        // SetTitleSilently skips PropertyChanged, so the target keeps "a" until the binding is
        // asked to copy.
        model.SetTitleSilently("b");
        Assert.Equal("a", target.Title);
        binding.UpdateTarget();
        Assert.Equal("b", target.Title);

        model.SetTitleSilently("c");
        // A notify-all on the source is enough for the binding to re-read Title.
        model.NotifyAllPropertiesChanged();
        Assert.Equal("c", target.Title);

        target.SetTitleSilently("from target");
        // UpdateSource copies the other way, from the target's member back along the path into the
        // source.
        binding.UpdateSource();
        Assert.Equal("from target", model.Title);
    }

    [Fact]
    public void ResetTargetValueClearsTheTargetOnUnbindOnly()
    {
        Engine.Reset();
        var command = new RelayCommand(() => { });
        var model = new PanelModel { Command = command };
        PanelModel kept = new PanelModel(), reset = new PanelModel();
        var keeping = new Binding("Command", kept, "Command");
        // Both bindings copy the command while bound, but only the one with ResetTargetValue sets
        // its target back to null when unbound.
        var resetting = new Binding("Command", reset, "Command") { Flags = Binding.ControlFlags.ResetTargetValue };

        keeping.Bind(model);
        resetting.Bind(model);
        Assert.Same(command, reset.Command);

        keeping.Unbind();
        resetting.Unbind();
        Assert.Same(command, kept.Command);
        Assert.Null(reset.Command);
    }

    [Fact]
    public void MissingMembersAreLoggedAndTheTargetGetsTheDefault()
    {
        Engine.Reset();
        var target = new PanelModel { Count = 5 };
        string log = TestScene.Logged(() =>
        {
            // A missing source member still writes the default, 0, over the target's 5.
            new Binding("Nothing", target, "Count").Bind(new PanelModel());
            new Binding("Count", target, "Nowhere").Bind(new PanelModel());
        });

        Assert.Equal(0, target.Count);
        Assert.Contains("has no readable member Nothing", log);
        Assert.Contains("has no member Nowhere", log);
        // A null source throws instead of being logged.
        Assert.Throws<ArgumentNullException>(() => new Binding("Count", target, "Count").Bind(null));
    }

    [Fact]
    public void SetPropertyReportsAndRaisesOnlyChanges()
    {
        var model = new PanelModel();
        int raised = 0;
        model.PropertyChanged += (sender, name) => raised++;

        model.Count = 1;
        // Setting the same value again raises nothing, so two assignments give one event.
        model.Count = 1;

        Assert.Equal(1, raised);
        // A RelayCommand without a can-execute check can always run.
        Assert.True(new RelayCommand(() => { }, null).CanExecute());
        Assert.False(new RelayCommand(() => { }, () => false).CanExecute());
    }
}

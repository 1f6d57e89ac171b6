/*
 * Tests animator components that read commands and values from the model of a DataContext on the
 * parent panel. Event binders place a command call on a clip at a given time, kept inside the
 * clip's length, and a dotted path reaches into a child model. A roll-back binder turns a bool
 * property into the animator's playing direction.
 */
using Gravity.DataBinding;
using UnityEngine;
using Xunit;

public class AnimatorBinderTests
{
    [Fact]
    public void ClipEventsStayInsideTheClipAndRunTheirCommands()
    {
        Engine.Reset();
        int plain = 0, ex = 0;
        var model = new PanelModel
        {
            Command = new RelayCommand(() => plain++),
            Child = new PanelModel { Command = new RelayCommand(() => ex++) },
        };
        var clip = new AnimationClip { name = "Open", length = 5f };
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        // Two objects share the clip: each gets every event once.
        for (int i = 0; i < 2; i++)
            TestScene.Build("Animated", go =>
            {
                go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(clip);
                var binder = go.AddComponent<AnimatorEventBinder>();
                binder.name = "Open";
                binder.time = 9f;
                binder.commandPath = "Command";
                var binderEx = go.AddComponent<AnimatorEventBinderEx>();
                binderEx.name = "Open";
                binderEx.time = 0f;
                binderEx.commandPath = "Child.Command";
            }, panel.transform);

        // The events land at 4.9 s (0.1 s inside the end) and 1 s (1 s inside the start).
        Engine.Step(0.9f);
        // At 0.9 s the event moved to 1 s has not fired yet, and at 1.1 s it has fired once on
        // each of the two objects.
        Assert.Equal(0, ex);
        Engine.Step(0.2f);
        Assert.Equal(2, ex);
        Engine.Step(3.7f);
        // At 4.8 s the event at 4.9 s is still pending, and at 5.0 s it has run once per object.
        Assert.Equal(0, plain);
        Engine.Step(0.2f);
        Assert.Equal(2, plain);
    }

    [Fact]
    public void RollBackPlaysTheAnimatorBackwardsAndForwards()
    {
        Engine.Reset();
        var model = new PanelModel();
        Animator animator = null;
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        TestScene.Build("Animated", go =>
        {
            animator = go.AddComponent<Animator>();
            animator.speed = 1.5f;
            go.AddComponent<AnimatorRollBackBinder>().path = "Flag";
        }, panel.transform);
        // One step first, so the built objects have run before Flag changes.
        Engine.Step(0.02f);

        model.Flag = true;
        // Flag true reverses the animator by negating its speed while keeping the 1.5 magnitude,
        // and false restores it.
        Assert.Equal(-1.5f, animator.speed);
        model.Flag = false;
        Assert.Equal(1.5f, animator.speed);
    }
}

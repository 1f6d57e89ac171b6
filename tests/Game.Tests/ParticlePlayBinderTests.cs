/*
 * Builds a panel whose DataContext source is a model holding an AnimatorTrigger. Under it sits an
 * effect object with a particle system, an animator holding Idle and Pop clips, a PopCounter, and
 * a ParticlePlayBinder bound to the Trigger path. Setting the trigger shows and plays the
 * particles and plays Pop, whose animation event fires. With the 0.5 s delay the particles are
 * hidden afterwards, and resetting the trigger shows them without playing.
 */
using Gravity.DataBinding;
using UnityEngine;
using Xunit;

public class ParticlePlayBinderTests
{
    // Counts the animation events named OnPop on its object.
    class PopCounter : MonoBehaviour
    {
        public int pops;
        void OnPop(string parameter) { pops++; }
    }

    [Fact]
    public void TriggerPlaysAndStopsTheEffectReplaysTheStateAndHidesItAfterTheDelay()
    {
        Engine.Reset();
        var trigger = new AnimatorTrigger();
        var model = new PanelModel { Trigger = trigger };
        var pop = new AnimationClip { name = "Pop", length = 1f };
        // The event sits 0.05 s into Pop, early enough to fire within the first 0.3 s run.
        pop.AddEvent(new AnimationEvent { time = 0.05f, functionName = "OnPop" });
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        ParticleSystem fx = null;
        PopCounter counter = null;
        TestScene.Build("Effect", go =>
        {
            fx = new GameObject("Particles").AddComponent<ParticleSystem>();
            fx.transform.SetParent(go.transform, false);
            var animator = go.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip { name = "Idle", length = 1f }, pop);
            counter = go.AddComponent<PopCounter>();
            var binder = go.AddComponent<ParticlePlayBinder>();
            binder.sourcePath = "Trigger";
            binder.fx = fx;
            binder.isUseDelayTime = true;
            binder.delayTime = 0.5f;
            binder.animator = animator;
            binder.stateName = "Pop";
        }, panel.transform);
        // One short step after building, so the binder has started before its initial hidden state
        // is checked.
        Engine.Step(0.02f);
        Assert.False(fx.gameObject.activeSelf);

        trigger.SetTrigger();
        Assert.True(fx.gameObject.activeSelf);
        Assert.True(fx.isPlaying);
        TestScene.Run(0.3f);
        // At 0.3 s the event has fired once and the particles remain visible, since 0.3 is under
        // the 0.5 delay.
        Assert.Equal(1, counter.pops);
        Assert.True(fx.gameObject.activeSelf);
        TestScene.Run(0.3f);
        // 0.6 s in all passes the 0.5 s delay, so the particle object is now inactive.
        Assert.False(fx.gameObject.activeSelf);

        trigger.ResetTrigger();
        Assert.True(fx.gameObject.activeSelf);
        Assert.False(fx.isPlaying);
    }
}

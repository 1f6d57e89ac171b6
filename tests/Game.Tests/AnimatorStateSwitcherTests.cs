/*
 * Runs 200 steps of 0.05 s, 10 s in all, and records each time the Wave trigger is set, resetting
 * it so that every later set counts anew. With waits drawn from 1 to 2 s, 10 s must hold at least
 * four triggers. Every gap must fall within the range, and the gaps must differ, which shows that
 * each wait is drawn again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnimatorStateSwitcherTests
{
    [Fact]
    public void TriggersAgainAfterEachRandomWaitInTheRange()
    {
        Engine.Reset();
        Animator animator = null;
        TestScene.Build("npc", go =>
        {
            animator = go.AddComponent<Animator>();
            var switcher = go.AddComponent<AnimatorStateSwitcher>();
            switcher.animator = animator;
            switcher.during = new Vector2(1, 2);
            switcher.stateTrigger = "Wave";
        });
        var times = new List<float>();
        for (int i = 0; i < 200; i++)
        {
            Engine.Step(0.05f);
            if (animator.GetBool("Wave")) { times.Add(Time.time); animator.ResetTrigger("Wave"); }
        }
        Assert.True(times.Count >= 4);
        float last = 0;
        var gaps = new HashSet<float>();
        foreach (var t in times)
        {
            // 2.11 leaves room beyond 2 s, because a trigger is only noticed at the end of a 0.05
            // s step.
            Assert.InRange(t - last, 1f, 2.11f);
            gaps.Add(t - last);
            last = t;
        }
        Assert.True(gaps.Count > 1);
    }
}

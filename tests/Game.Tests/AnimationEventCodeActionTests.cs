/*
 * Plays a one-second clip whose event at 0.5 s names AnimationCodeFunction with the parameter
 * Open. The test checks that AnimationEventCodeAction then calls Open on codeObject exactly once,
 * even though Open is private.
 */
using UnityEngine;
using Xunit;

public class AnimationEventCodeActionTests
{
    public class Door : MonoBehaviour
    {
        public int opened;
        void Open() { opened++; }
    }

    [Fact]
    public void ClipEventCallsTheNamedMethodOnTheCodeObject()
    {
        Engine.Reset();
        var door = new GameObject("door").AddComponent<Door>();
        var clip = new AnimationClip { name = "Swing", length = 1 };
        clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "AnimationCodeFunction", stringParameter = "Open" });
        TestScene.Build("hinge", go =>
        {
            go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(clip);
            go.AddComponent<AnimationEventCodeAction>().codeObject = door.gameObject;
        });

        // 0.45 s falls before the event, and the next 0.1 s crosses 0.5 s exactly once.
        TestScene.Run(0.45f);
        Assert.Equal(0, door.opened);
        TestScene.Run(0.1f);
        Assert.Equal(1, door.opened);
    }
}

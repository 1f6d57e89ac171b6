/*
 * Builds a RenderController wired to a BendController and an animator. Through the shader global
 * vectors it checks what is pushed on enable, what a frame pushes and what is cleared when
 * disabled. Mark is written over the globals so a following step shows whether a frame wrote
 * anything. The second test shows a DebugRenderController pushing the same values for a controller
 * that is itself disabled.
 */
using UnityEngine;
using Xunit;

public class RenderControllerTests
{
    /// <summary>
    /// A value the controller never pushes, so finding it after a step means that global was not
    /// written.
    /// </summary>
    static readonly Vector4 Mark = new Vector4(9, 9, 9, 9);
    static readonly string[] Globals = { "_G_PivotPosition", "_G_BendSize", "_G_BendBias" };

    static Vector4 Global(string name) { return Shader.GetGlobalVector(name); }
    static void MarkAll() { foreach (var g in Globals) Shader.SetGlobalVector(Shader.PropertyToID(g), Mark); }

    static BendController Bend(GameObject go, Transform pivot)
    {
        var bend = go.AddComponent<BendController>();
        // Set to (2, 3), this reaches _G_BendSize as (0.002, 0.003).
        bend.bendSize = new Vector2(2, 3);
        bend.bendBias = new Vector2(10, -4);
        bend.pivotPoint = pivot;
        return bend;
    }

    [Fact]
    public void PushesBendGlobalsOnlyWhenChangedAndPicksDirection()
    {
        Engine.Reset();
        var pivot = new GameObject("pivot").transform;
        pivot.position = new Vector3(0, 0, 5);
        RenderController render = null;
        Animator animator = null;
        TestScene.Build("render", go =>
        {
            animator = go.AddComponent<Animator>();
            render = go.AddComponent<RenderController>();
            render.bendController = Bend(go, pivot);
            render.bendAnimator = animator;
        });
        // Enabling pushes everything as it is, the negative bias included.
        Assert.Equal(new Vector4(0, 0, 5, 0), Global("_G_PivotPosition"));
        Assert.Equal(new Vector4(0.002f, 0.003f, 0, 0), Global("_G_BendSize"));
        Assert.Equal(new Vector4(10, -4, 0, 0), Global("_G_BendBias"));

        Engine.Step(0.05f);
        // After one step the bias's y has gone from −4 to 0, with x still 10.
        Assert.Equal(new Vector4(10, 0, 0, 0), Global("_G_BendBias"));
        MarkAll();
        Engine.Step(0.05f);
        // With nothing changed, a frame writes none of the three globals.
        foreach (var g in Globals) Assert.Equal(Mark, Global(g));
        pivot.position = new Vector3(1, 0, 5);
        Engine.Step(0.05f);
        Assert.Equal(new Vector4(1, 0, 5, 0), Global("_G_PivotPosition"));
        // Moving the pivot pushes the pivot only, and the size keeps the mark.
        Assert.Equal(Mark, Global("_G_BendSize"));

        render.SetBendDirection(RenderController.BendDirection.Left);
        // Left sets the animator's Horizontal to −1, Right to 1, and Up to 0.
        Assert.Equal(-1, animator.GetInteger("Horizontal"));
        render.SetBendDirection(RenderController.BendDirection.Right);
        Assert.Equal(1, animator.GetInteger("Horizontal"));
        render.SetBendDirection(RenderController.BendDirection.Up);
        Assert.Equal(0, animator.GetInteger("Horizontal"));

        Assert.Same(render, RenderController.Instance);
        render.enabled = false;
        // Disabling zeroes all three globals.
        foreach (var g in Globals) Assert.Equal(new Vector4(0, 0, 0, 0), Global(g));
    }

    [Fact]
    public void DebugControllerDrivesADisabledRenderController()
    {
        Engine.Reset();
        var pivot = new GameObject("pivot").transform;
        RenderController render = null;
        TestScene.Build("render", go =>
        {
            render = go.AddComponent<RenderController>();
            render.bendController = Bend(go, pivot);
            render.enabled = false;
        });
        MarkAll();
        DebugRenderController debug = null;
        TestScene.Build("debug", go => { debug = go.AddComponent<DebugRenderController>(); debug.controller = render; });
        // The debug controller pushed the size on creation, though the render controller is
        // disabled.
        Assert.Equal(new Vector4(0.002f, 0.003f, 0, 0), Global("_G_BendSize"));

        pivot.position = new Vector3(0, 2, 0);
        Engine.Step(0.05f);
        Assert.Equal(new Vector4(0, 2, 0, 0), Global("_G_PivotPosition"));
        debug.enabled = false;
        // Disabling the debug controller zeroes the pivot again.
        Assert.Equal(new Vector4(0, 0, 0, 0), Global("_G_PivotPosition"));
    }
}

/*
 * Puts a ScreenGrayEffect on the main camera and checks which material draws the frame as blend
 * and gray mode change. It also checks that the effect switches itself off where image effects are
 * not supported.
 */
using UnityEngine;
using Xunit;

public class ScreenGrayEffectTests
{
    static ScreenGrayEffect Build()
    {
        ScreenGrayEffect effect = null;
        TestScene.Build("camera", go => { go.tag = "MainCamera"; effect = go.AddComponent<ScreenGrayEffect>(); });
        return effect;
    }

    /// <summary>
    /// Steps one frame and returns the material last used to draw to the screen, or null if nothing
    /// was drawn through a material.
    /// </summary>
    static Material Drawn()
    {
        Engine.Step(0.05f);
        return Graphics.screen.drawnWith;
    }

    [Fact]
    public void BlendsTheFrameThroughCircleThenFullGray()
    {
        Engine.Reset();
        var effect = Build();
        Assert.NotNull(Camera.main);
        effect.Init();
        // Before blend is set, nothing is drawn after Init.
        Assert.Null(Drawn());

        effect.blend = 0.5f;
        var circle = Drawn();
        Assert.Equal("Hidden/CircleGrayscale", circle.shader.name);
        Assert.Equal(0.5f, circle.GetFloat("_Blend"));
        effect.ChangeToGray();
        Assert.Equal("Hidden/Grayscale", Drawn().shader.name);
        effect.ResumeColor();
        // ResumeColor goes back to the very same circle material instance.
        Assert.Same(circle, Drawn());
    }

    [Fact]
    public void WithoutImageEffectsItSwitchesItselfOff()
    {
        Engine.Reset();
        SystemInfo.supportsImageEffects = false;
        var effect = Build();
        effect.Init();
        // Init disables the component at once. Later blend and ChangeToGray calls neither turn it
        // back on nor draw anything.
        Assert.False(effect.enabled);
        effect.blend = 0.5f;
        effect.ChangeToGray();
        Assert.False(effect.enabled);
        Assert.Null(Drawn());
    }
}

/*
 * Camera image effect that blits the screen through a grayscale material, with a blend factor and
 * a second circle-shaped grayscale material. Init must run first: it checks support, creates both
 * materials and selects the circle one. ChangeToGray and ResumeColor then switch between them.
 * Until Init succeeds, those two calls do nothing and the image passes through unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class ScreenGrayEffect : MonoBehaviour
{
    public float blend;

    Material material;
    Material circleMaterial;
    Material currentMaterial;
    bool supportEffects;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (currentMaterial == null)
        {
            Graphics.Blit(source, destination);
            return;
        }

        // A blend of exactly 0 copies the image without running the material.
        if (blend == 0)
        {
            Graphics.Blit(source, destination);
            return;
        }
        // The blend is pushed to the shader every frame, so changing the field takes effect on the
        // next rendered frame.
        currentMaterial.SetFloat("_Blend", blend);
        Graphics.Blit(source, destination, currentMaterial);
    }

    public void Init()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            supportEffects = false;
            return;
        }

        supportEffects = true;
        material = new Material(Shader.Find("Hidden/Grayscale"));
        circleMaterial = new Material(Shader.Find("Hidden/CircleGrayscale"));
        currentMaterial = circleMaterial;
    }

    public void ChangeToGray()
    {
        if (!supportEffects) return;

        currentMaterial = material;
        // Also turns the component back on; ResumeColor only swaps the material and leaves enabled
        // as it is.
        enabled = true;
    }

    public void ResumeColor()
    {
        if (!supportEffects) return;

        currentMaterial = circleMaterial;
    }
}

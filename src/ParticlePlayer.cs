using UnityEngine;

/// <summary>
/// Starts and stops particle effects; a missing effect is ignored.
/// </summary>
public static class ParticlePlayer
{
    public static void PlayFx(ParticleSystem fx)
    {
        if (fx == null)
        {
            return;
        }
        // Stopping first restarts an effect that is still playing.
        fx.Stop();
        fx.Play();
    }

    public static void StopFx(ParticleSystem fx)
    {
        if (fx == null)
        {
            return;
        }
        fx.Stop();
    }
}

using UnityEngine;

/// <summary>
/// A countdown ticked by hand: each Update adds the frame time, and IsEnd turns true once the
/// duration has passed.
/// </summary>
public class Timer
{
    private float duration;
    private bool ignoreTimeScale;
    private float elapsed;

    /// <summary>
    /// With ignoreTimeScale the timer counts real time, so it also runs while the game is paused.
    /// </summary>
    public Timer(float duration, bool ignoreTimeScale)
    {
        this.duration = duration;
        this.ignoreTimeScale = ignoreTimeScale;
    }

    public bool IsEnd
    {
        get { return elapsed >= duration; }
    }

    public void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
    }

    public void Reset()
    {
        elapsed = 0f;
    }
}

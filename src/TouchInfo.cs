/*
 * Mirrors Unity's TouchPhase values, adding None = 99 outside their range.
 */
using UnityEngine;

public enum TouchInfo
{
    None = 99,
    Began = TouchPhase.Began,
    Moved = TouchPhase.Moved,
    Stationary = TouchPhase.Stationary,
    Ended = TouchPhase.Ended,
    Canceled = TouchPhase.Canceled
}

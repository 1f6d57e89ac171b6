/*
 * Reads the first touch each frame and turns it into swipe and tap events. A swipe starts when the
 * touch begins. On each move, end or cancel, the swipe is checked against a minimum distance
 * measured in inches and given a weighted direction. A recognized swipe fires OnSwipe and is
 * dropped, so it is reported once. A touch that ends without one counts as a tap, which drives the
 * single, double and delayed tap events. AcceptInput pauses all of this and discards any swipe in
 * progress.
 */
using System;
using UnityEngine;

public class TouchInput : MonoBehaviour
{
    [Serializable]
    public class InputInfo
    {
        /// <summary>
        /// Because pixel distance is divided by screen dpi, this is in inches: 0.1 at 96 dpi means
        /// 9.6 pixels.
        /// </summary>
        public float minDistance = 0.1f;
        public float doubleTapDuration = 0.3f;
    }

    public InputInfo swipeInfo;

    // 0~100
    public float swipeDownwardsWeight;
    // 0~100
    public float swipeHorizontalWeight;
    // 0~100
    public float swipeUpwardsWeight;

    public enum SwipeDirection
    {
        Up,
        Down,
        Left,
        Right,
        None,
    }

    /// <summary>
    /// Start and end screen positions and times of the touch being tracked.
    /// </summary>
    class Swipe
    {
        public Vector3 start;
        public float startTime;
        public Vector3 end;
        public float endTime;
    }

    public bool AcceptInput { get; set; }

    Swipe currentSwipe;
    float lastTapTime;
    bool wasDoubleTapped;

    void Awake()
    {
        AcceptInput = true;
    }

    /// <summary>
    /// While input is not accepted, the open swipe and double-tap flag are dropped so a touch begun
    /// earlier cannot finish as a gesture; lastTapTime is kept.
    /// </summary>
    void Update()
    {
        if (AcceptInput)
        {
            HandleControls();
        }
        else
        {
            // Dismiss all input data
            if (currentSwipe != null || wasDoubleTapped)
            {
                currentSwipe = null;
                wasDoubleTapped = false;
            }
        }
    }

    void HandleControls()
    {
        // Only the first touch is read; other fingers are ignored.
        if (Input.touchCount > 0)
        {
            var touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                currentSwipe = new Swipe();
                currentSwipe.start = touch.position;
                currentSwipe.startTime = Time.realtimeSinceStartup;
            }

            // A swipe can fire while the finger is still moving, as soon as it passes the minimum
            // distance; clearing currentSwipe then stops the same touch from also counting as a
            // tap when it ends.
            if( touch.phase == TouchPhase.Ended ||
                touch.phase == TouchPhase.Moved ||
                touch.phase == TouchPhase.Canceled )
            {
                if (currentSwipe != null)
                {
                    currentSwipe.endTime = Time.realtimeSinceStartup;
                    currentSwipe.end = touch.position;
                    var swipeDirection = AnalyzeSwipe(currentSwipe);
                    if (swipeDirection != SwipeDirection.None)
                    {
                        if (OnSwipe != null) OnSwipe(swipeDirection);
                        currentSwipe = null;
                    }
                }
            }

            // On Ended both blocks run: if the first found no direction, currentSwipe is still
            // set, the same check runs again here and the touch becomes a tap.
            if (touch.phase == TouchPhase.Ended && currentSwipe != null)
            {
                currentSwipe.endTime = Time.realtimeSinceStartup;
                currentSwipe.end = touch.position;
                var swipeDirection = AnalyzeSwipe(currentSwipe);
                if (swipeDirection == SwipeDirection.None)
                {
                    if (OnTapScreen != null)
                    {
                        OnTapScreen(touch.position);
                    }
                    HandleTap();
                }
            }
        }
    }

    /// <summary>
    /// Every tap fires OnSingleTap. A tap inside the window after the previous one fires
    /// OnDoubleTap unless that previous tap already completed a double. With a 0.3 window, taps at
    /// 0.0, 0.2, 0.35 and 0.45 give doubles at 0.2 and 0.45 but not at 0.35.
    /// </summary>
    void HandleTap()
    {
        if (OnSingleTap != null) OnSingleTap();

        if (Time.realtimeSinceStartup < lastTapTime + swipeInfo.doubleTapDuration)
        {
            if (!wasDoubleTapped)
            {
                if (OnDoubleTap != null) OnDoubleTap();
                wasDoubleTapped = true;
            }
            else
            {
                wasDoubleTapped = false;
            }
        }
        else
        {
            wasDoubleTapped = false;
            // Raised on the tap itself when it arrives after the window since the previous tap has
            // passed.
            if (OnDelayedSingleTap != null) OnDelayedSingleTap();
        }
        // Updated on every tap, so each window is measured from the latest tap.
        lastTapTime = Time.realtimeSinceStartup;
    }

    SwipeDirection AnalyzeSwipe(Swipe swipe)
    {
        // Validate minimum distance
        float dpi = Screen.dpi;
        if (dpi <= 1)
        {
            // Most Windows laptops and desktops claim to have less than 1 dpi
            // and we don't do swipes there anyway.
            dpi = 96;
        }

        if (Vector2.Distance(swipe.start, swipe.end) / dpi < swipeInfo.minDistance)
        {
            return SwipeDirection.None;
        }

        // Screen coordinates grow upward, so a positive y in the delta means upward.
        Vector3 delta = swipe.end - swipe.start;

        SwipeDirection direction = SwipeDirection.None;
        // Starts at 0, so only directions with a positive dot product can win; with equal scores
        // the one checked first is kept, since each check needs a strictly larger value.
        float withWeight = 0;

        // Settings from 0 to 100 become factors from 1 to 2: with horizontal 50 (factor 1.5) and
        // up 0, a delta of (30, 25) scores Up 25 and Right 45, so Right wins.
        float upwardWeight = 1.0f + swipeUpwardsWeight * 0.01f;
        float downwardWeight = 1.0f + swipeDownwardsWeight * 0.01f;
        float horizontalWeight = 1.0f + swipeHorizontalWeight * 0.01f;
        float weightValue;

        // Upwards?
        weightValue = Vector3.Dot(delta, Vector3.up * upwardWeight);
        if (weightValue > withWeight)
        {
            withWeight = weightValue;
            direction = SwipeDirection.Up;
        }

        // Downwards?
        weightValue = Vector3.Dot(delta, Vector3.down * downwardWeight);

        if (weightValue > withWeight)
        {
            withWeight = weightValue;
            direction = SwipeDirection.Down;
        }

        // Left?
        weightValue = Vector3.Dot(delta, Vector3.left * horizontalWeight);
        if (weightValue > withWeight)
        {
            withWeight = weightValue;
            direction = SwipeDirection.Left;
        }

        // Right?
        weightValue = Vector3.Dot(delta, Vector3.right * horizontalWeight);
        if (weightValue > withWeight)
        {
            withWeight = weightValue;
            direction = SwipeDirection.Right;
        }

        return direction;
    }

    public event Action<SwipeDirection> OnSwipe;
    public event Action OnSingleTap;
    public event Action OnDelayedSingleTap; // Event is raised when we get past double tap timeout
    public event Action OnDoubleTap;
    public event Action<Vector3> OnTapScreen;// event raised if user taps the screen (used to skip stuff)
}

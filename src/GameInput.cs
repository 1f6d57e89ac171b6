/*
 * Turns keyboard and controller axes, buttons and touch gestures into one set of bit-flag virtual
 * buttons that other code queries by edge. Update rebuilds the held-button flags each frame from
 * the configured axes. Swipe and tap events from TouchInput set flags in a separate swipe state,
 * which LateUpdate clears. IsButtonDown reports a button only on the frame its flag turns on, in
 * either state. Nothing is recorded while EnableInput is false.
 */
using System;
using UnityEngine;

public class GameInput : MonoBehaviour
{
    [Serializable]
    public class InputConfig
    {
        /// <summary>
        /// Each config maps one axis or button name, or one gesture, to the virtual button or
        /// buttons in input.
        /// </summary>
        public VirtualButton input;
        public AxisInput axisInput;
        public string axisName;
        public SwipeInput swipeInput;
    }

    /// <summary>
    /// Powers of two, so several buttons can be held in one value, e.g. Left | Bomb is 17.
    /// </summary>
    [Flags] public enum VirtualButton
    {
        None        = 0,
        Left        = 1 << 0,
        Right       = 1 << 1,
        Up          = 1 << 2,
        Down        = 1 << 3,
        Bomb        = 1 << 4,
        Skill       = 1 << 5,
        SingleTap   = 1 << 6
    }

    public enum AxisInput
    {
        None,
        Negative,
        Positive,
        Button,
    }

    public enum SwipeInput
    {
        None,
        SwipeUp,
        SwipeDown,
        SwipeLeft,
        SwipeRight,
        SingleTap,
        DoubleTap,
    }

    public InputConfig[] inputConfigs;

    [SerializeField]
    private bool enableInput = false;
    public bool EnableInput
    {
        get { return enableInput; }
        set { enableInput = value; }
    }

    public TouchInput touchInput;
    /// <summary>
    /// Current and last frame's flags; comparing the two pairs gives press edges.
    /// </summary>
    VirtualButton currentButtonState;
    VirtualButton lastButtonState;
    VirtualButton currentSwipeState;
    VirtualButton lastSwipeState;
    private static GameInput instance;

    /// <summary>
    /// Finds the object on first use and caches it; OnDisable clears the cache, so the next call
    /// searches again.
    /// </summary>
    public static GameInput Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(GameInput)) as GameInput;
                if (!instance)
                    Debug.Log("Can not find GameInput instance");
            }
            return instance;
        }
    }

    void OnDisable()
    {
        instance = null;
    }

    public bool enableDebug;

    void Awake()
    {
        instance = this;

        touchInput.OnSwipe += HandleSwipe;
        touchInput.OnDoubleTap += HandleDoubleTap;
        touchInput.OnSingleTap += HandleSingleTap;
    }

    void OnDestroy()
    {
        touchInput.OnSwipe -= HandleSwipe;
        touchInput.OnDoubleTap -= HandleDoubleTap;
        touchInput.OnSingleTap -= HandleSingleTap;
    }

    void Update()
    {
        // The previous frame's flags are saved before the current ones are cleared and rebuilt, so
        // buttons released this frame simply stay unset.
        lastButtonState = currentButtonState;
        currentButtonState = VirtualButton.None;

        foreach (var config in inputConfigs)
        {
            if (config.axisInput == AxisInput.Negative ||
                config.axisInput == AxisInput.Positive)
            {
                // Only the sign of the raw axis counts: a Negative config fires for any value
                // below 0 and a Positive one for any value above 0.
                var axisInput = Input.GetAxisRaw(config.axisName);
                if ((config.axisInput == AxisInput.Negative && axisInput < 0) ||
                    (config.axisInput == AxisInput.Positive && axisInput > 0))
                {
                    SetButton(config.input, true, ref currentButtonState);
                }
            }
            if (config.axisInput == AxisInput.Button && Input.GetButton(config.axisName))
            {
                SetButton(config.input, true, ref currentButtonState);
            }
        }
    }

    /// <summary>
    /// Swipe flags are set from touch events during the frame and cleared here after every Update,
    /// so a gesture counts as a fresh press only until the end of the frame it happened in.
    /// </summary>
    void LateUpdate()
    {
        lastSwipeState = currentSwipeState;
        currentSwipeState = VirtualButton.None;
    }

    /// <summary>
    /// Sets or clears the given bits in the passed state, e.g. clearing Up from Left | Up leaves
    /// Left; while input is disabled the state is left unchanged.
    /// </summary>
    void SetButton(VirtualButton button, bool pressed, ref VirtualButton state)
    {
        if (!enableInput) return;
        if (pressed)
        {
            state |= button;
        }
        else
        {
            state &= ~button;
        }
    }

    /// <summary>
    /// True only when none of the given bits were set last frame and at least one is set now, in
    /// either the held or the swipe state; holding Left gives true on the first frame and false
    /// after that.
    /// </summary>
    public bool IsButtonDown(VirtualButton button)
    {
        if (!enableInput) return false;
        return ((lastButtonState & button) == 0 && (currentButtonState & button) != 0) ||
               ((lastSwipeState & button) == 0 && (currentSwipeState & button) != 0);
    }

    void HandleSwipe(TouchInput.SwipeDirection direction)
    {
        var swipeInput = ConvertToSwipeInput(direction);

        foreach (var config in inputConfigs)
        {
            // A config with no gesture never matches, so swipes that convert to None press
            // nothing.
            if (config.swipeInput != SwipeInput.None && config.swipeInput == swipeInput)
            {
                SetButton(config.input, true, ref currentSwipeState);
            }
        }
    }

    void HandleSingleTap()
    {
        foreach (var config in inputConfigs)
        {
            if (config.swipeInput == SwipeInput.SingleTap)
            {
                SetButton(config.input, true, ref currentSwipeState);
            }
        }
    }

    void HandleDoubleTap()
    {
        foreach (var config in inputConfigs)
        {
            if (config.swipeInput == SwipeInput.DoubleTap)
            {
                SetButton(config.input, true, ref currentSwipeState);
            }
        }
    }

    /// <summary>
    /// Maps each touch direction to the matching gesture value; any direction not listed is logged
    /// and becomes None.
    /// </summary>
    SwipeInput ConvertToSwipeInput(TouchInput.SwipeDirection direction)
    {
        var swipeInput = SwipeInput.None;
        switch (direction)
        {
            case TouchInput.SwipeDirection.Up:
                swipeInput = SwipeInput.SwipeUp;
                break;
            case TouchInput.SwipeDirection.Down:
                swipeInput = SwipeInput.SwipeDown;
                break;
            case TouchInput.SwipeDirection.Left:
                swipeInput = SwipeInput.SwipeLeft;
                break;
            case TouchInput.SwipeDirection.Right:
                swipeInput = SwipeInput.SwipeRight;
                break;
            case TouchInput.SwipeDirection.None:
                swipeInput = SwipeInput.None;
                break;
            default:
                Debug.LogError("Unhandled swipe direction " + direction);
                break;
        }
        return swipeInput;
    }
}

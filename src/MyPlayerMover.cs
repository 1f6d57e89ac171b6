/*
 * Drives the player's speed and writes it to provider.PlayerTweener.timeScale, so speed sets the
 * tween's playback rate. Touch events arrive through UpdateUpdateOperationState; Began and Ended
 * record the current speed and restart the timer. In Run mode, FixedUpdate eases from that
 * recorded speed toward baseMaxSpeed along pushInfo's curve while a touch is held, or toward zero
 * along stopInfo's curve otherwise. In Goal mode, a long enough horizontal drag hands control to a
 * parking tween.
 */
using DG.Tweening;
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MyPlayerMover : MonoBehaviour
{
    MyPlayerProvider provider;

    [Range(1, 100)]
    int baseMaxSpeed = 1;
    public int averageMaxSpeed;
    [SerializeField]
    float parkingSliderDis;

    float currentSpeed;
    bool isMaxSpeed;
    TouchInfo currentTouchInfo = TouchInfo.None;
    public float CurrentSpeed
    {
        get { return this.currentSpeed; }
    }

    public float CurrentSpeedRate
    {
        // With baseMaxSpeed at 1, the rate is just currentSpeed clamped to the range 0 to 1.
        get { return Mathf.Clamp01(currentSpeed / baseMaxSpeed); }
    }

    /// <summary>
    /// The flag works with hysteresis: it turns on above 0.9 and turns off only below 0.8. A rate
    /// of 0.85 keeps whichever state it already had, so the flag does not flicker near top speed.
    /// </summary>
    void UpdateIsMaxSpeed()
    {
        if (provider.MyMode == MyPlayerProvider.Mode.Run)
        {
            float rate = CurrentSpeedRate;
            if (!isMaxSpeed)
            {
                if (rate > 0.9f)
                {
                    isMaxSpeed = true;
                }
            }
            else
            {
                if (rate < 0.8f)
                {
                    isMaxSpeed = false;
                }
            }
        }
    }
    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();

        provider = GetComponent<MyPlayerProvider>();
    }

    public void Prepare()
    {
        // Gravity is enabled, but the body stays kinematic, so physics does not move it yet.
        rb.useGravity = true;
        rb.isKinematic = true;
    }

    public void Init()
    {

    }

    void FixedUpdate()
    {
        if (provider.MyMode == MyPlayerProvider.Mode.Run)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed time step.
            float interval = Time.deltaTime;
            UpdateSpeed(interval);
        }
    }

    void UpdateRotate()
    {
    }
    [Serializable]
    public class MovementInfo
    {
        [SerializeField, Range(0.1f, 5)]
        public float duration;
        [SerializeField]
        public AnimationCurve animeCurve;

    }
    [SerializeField]
    MovementInfo pushInfo;
    [SerializeField]
    MovementInfo stopInfo;
    float timer;
    bool isBraking;
    float currentMaxSpeed;
    bool isJiaSu;
    void UpdateSpeed(float interval)
    {
        timer += interval;
        UpdateIsMaxSpeed();
        if (IsPushing())
        {
            // isJiaSu remembers the previous state, so the trace and the engine sounds switch only
            // when pushing starts or stops, not on every step.
            if (!isJiaSu)
            {
                provider.playerTrace.Deactivate();
                GameAudioManager.Instance.StopSingleAudio("Au_Car_02");
                GameAudioManager.Instance.PlaySingleLoopAudio("Au_Car_01", false);
            }
            isJiaSu = true;
            var duration = pushInfo.duration;
            float rate = pushInfo.animeCurve.Evaluate(Mathf.Clamp01(timer / duration));
            // The curve starts from the speed recorded at the last Began or Ended, so a new curve
            // takes over without a jump. Mathf.Lerp clamps the curve value to the range 0 to 1.
            currentSpeed = Mathf.Lerp(currentMaxSpeed, baseMaxSpeed, rate);
            provider.PlayerTweener.timeScale = currentSpeed;
            return;
        }
        else
        {
            if (isJiaSu)
            {
                provider.playerTrace.Activate();
                GameAudioManager.Instance.StopSingleLoopAudio("Au_Car_01", true);
                GameAudioManager.Instance.PlaySingleAudio("Au_Car_02", false);
            }
            isJiaSu = false;

            var duration = stopInfo.duration;
            float rate = stopInfo.animeCurve.Evaluate(Mathf.Clamp01(timer / duration));
            // For example, releasing at speed 0.6 with stopInfo's curve evaluating to 0.5 gives a
            // speed of 0.3.
            currentSpeed = Mathf.Lerp(currentMaxSpeed, 0, rate);
            provider.PlayerTweener.timeScale = currentSpeed;
            return;
        }
    }

    bool IsPushing()
    {
        return (currentTouchInfo == TouchInfo.Began ||
            currentTouchInfo == TouchInfo.Moved ||
            currentTouchInfo == TouchInfo.Stationary
            || provider.MyMode == MyPlayerProvider.Mode.Goal);

    }

    public void UpdateUpdateOperationState(TouchInfo touchInfo, Vector2 normalizedDistanceToDrag, Vector2 normalizedDistanceToPrevTapPos, float touchTime)
    {
        // Moved and Stationary only update the stored touch state. Began and Ended also capture
        // the speed and reset the timer, so the next curve starts from this moment.
        currentTouchInfo = touchInfo;
        switch (touchInfo)
        {
            case TouchInfo.Began:
                {
                    this.currentMaxSpeed = currentSpeed;
                    timer = 0;
                    isBraking = false;
                    break;
                }

            case TouchInfo.Ended:
                {
                    this.currentMaxSpeed = currentSpeed;
                    timer = 0;
                    isBraking = true;
                    break;
                }
        }

        if (provider.MyMode == MyPlayerProvider.Mode.Goal)
        {
            // The sign of the horizontal drag picks the parking side. Once OnParking moves the
            // mode away from Goal, this check stops firing.
            if (Mathf.Abs(normalizedDistanceToDrag.x) >= parkingSliderDis&&
                MainMenuViewModel.Instance.CurGameFinishState != MainMenuViewModel.GameFinishState.GameFailNoParking)
            {
                OnParking(normalizedDistanceToDrag.x > 0);
            }
        }
    }

    void OnParking(bool right)
    {
        provider.MyMode = MyPlayerProvider.Mode.Parking;
        provider.CreateParkingTweener(right);
        rb.isKinematic = true;
        provider.playerTrace.Activate();

    }

    public void OnLand()
    {
        // Clearing the touch makes IsPushing report false until the next touch event.
        currentTouchInfo = TouchInfo.None;
        rb.isKinematic = true;
    }
}

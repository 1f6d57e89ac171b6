/*
 * Plays or stops a particle effect when a bound AnimatorTrigger fires its set or reset events, and
 * can restart an animator state. Start binds sourcePath to the TriggerEvent property in the
 * nearest data context, and OnDestroy removes that binding. With a delay, the effect object starts
 * hidden and is shown on each trigger. It is hidden again after delayTime by a coroutine, or by
 * Update when isScaledTime is on.
 */
using System.Collections;
using UnityEngine;
using Gravity.DataBinding;

public class ParticlePlayBinder : MonoBehaviour {
    public string sourcePath;
    public ParticleSystem fx;
    public bool isUseDelayTime;
    public float delayTime;
    public Animator animator;
    public string stateName;

    [Tooltip("if use delay time and have scale game time need toggle on")]
    public bool isScaledTime;

    #pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    /// <summary>
    /// Moves both handlers from the old trigger to the new one, so a replaced source stops calling
    /// this component.
    /// </summary>
    public AnimatorTrigger TriggerEvent {
        set {
            if (triggerEvent != null) {
                triggerEvent.SetEvent -= SetTrigger;
                triggerEvent.ResetEvent -= ResetTrigger;
            }

            if (value != null) {
                value.SetEvent += SetTrigger;
                value.ResetEvent += ResetTrigger;
            }

            triggerEvent = value;
        }
    }
    #pragma warning restore CS0108 // Member hides inherited member; missing new keyword

    private AnimatorTrigger triggerEvent;
    private IBinding binding;
    private IDataContext dataContext;
    /// <summary>
    /// Unscaled time of the last set event, which Update compares against. For example, a set at
    /// 10.0 with delayTime 2 is hidden once unscaled time passes 12.0.
    /// </summary>
    private float lastTime;
    private Coroutine delayHide;

    private void Start() {
        binding = new Binding(sourcePath, this, nameof(TriggerEvent));
        dataContext = BindingUtility.FindDataContext (transform);

        if (dataContext == null) {
            Debug.LogError ("Failed to find DataContext");
        } else {
            dataContext.AddBinding (binding);
        }

        if(isUseDelayTime) {
            // Hidden from the start so the effect only appears once triggered.
            fx.gameObject.SetActive(false);
        }
    }

    private void Update() {
        if(!isScaledTime) return;

        if (!isUseDelayTime) return;

        if (!gameObject.activeInHierarchy) return;

        if (Time.unscaledTime - lastTime > delayTime) {
            fx.gameObject.SetActive(false);
        }
    }

    private void OnDestroy() {
        if (dataContext != null) {
            dataContext.RemoveBinding (binding);
        }
    }

    private void SetTrigger() {
        // Only set events restart the unscaled timer; a reset leaves it as it was.
        lastTime = Time.unscaledTime;
        SetTrigger (true);
    }

    private void ResetTrigger() {
        SetTrigger (false);
    }

    private void SetTrigger(bool value) {
        // Reactivated before playing, since an earlier delay may have hidden it.
        if (isUseDelayTime && !fx.gameObject.activeInHierarchy) {
            fx.gameObject.SetActive(true);
        }

        if (value) {
            ParticlePlayer.PlayFx(fx);
        } else {
            ParticlePlayer.StopFx(fx);
        }

        if (value && animator) {
            //动画状态机保证只响应一次
            animator.Play(stateName, 0, 0);
            // Evaluates the animator at once so the restarted state applies this frame.
            animator.Update(0);
        }

        // A coroutine cannot start on an inactive object, so no delayed hide is scheduled then.
        // A new trigger restarts the delay, so an earlier one cannot hide the replayed effect.
        if(isUseDelayTime && gameObject.activeInHierarchy) {
            if (delayHide != null) {
                StopCoroutine(delayHide);
            }
            delayHide = StartCoroutine(DelayExe());
        }
    }

    private IEnumerator DelayExe() {
        // WaitForSeconds counts scaled time, so slowed game time lengthens this wait.
        yield return new WaitForSeconds(delayTime);
        fx.gameObject.SetActive(false);
    }
}

/*
 * Shows a short text message in a panel that closes itself after duration seconds of real time.
 * ShowText queues the panel to open only when no close timer is running. It then updates the bound
 * text and in-game flag, fires the pop animation again, and restarts the close coroutine, so each
 * new message gets the full duration. The coroutine closes the panel and clears closeTask, and
 * that null marks the panel as closed for the next call.
 */
using System.Collections;
using DG.Tweening;
using Gravity.DataBinding;
using UnityEngine;

public class ToastViewModel : BindableMonoBehaviour {
    private const string BindingName = "ToastViewModelPanel";
    
    public string Description {
        get => description;
        set => SetProperty(ref description, value);
    }

    public AnimatorTrigger GeneralPopEvent {
        get => generalPopEvent;
        set => SetProperty(ref generalPopEvent, value);
    }

    public bool InGame {
        get => inGame;
        set => SetProperty(ref inGame, value);
    }
    
    public float duration = 2f;

    private string description;

    private AnimatorTrigger generalPopEvent = new AnimatorTrigger();

    private Coroutine closeTask;
    
    private bool inGame = false;

    private static ToastViewModel instance = null;

    public static ToastViewModel Instance {
        get {
            if (!instance) {
                instance = FindObjectOfType(typeof(ToastViewModel)) as ToastViewModel;
                if (!instance) {
                    Debug.Log("Can not find ToastViewModel instance");
                }
            }

            return instance;
        }
    }

    private void Awake() {
        instance = this;
    }


    private void Start() {
        BindingManager.Instance.AddSource(this, BindingName);
    }

    

    private void OnDisable() {
        instance = null;
    }

    private void OnDestroy() {
        BindingManager.Instance.RemoveSource(this);
    }

    IEnumerator CloseToast() {
        // Realtime waiting ignores Time.timeScale, so the toast still closes while the game is
        // paused. With duration 2, a second ShowText 1.5 s after the first keeps the panel open
        // for 3.5 s in total.
        yield return new WaitForSecondsRealtime(duration);
        MessageBoxManager.Instance.ClosePending(BindingName);
        closeTask = null;
    }

    public void ShowText(string text, bool inGame = false) {
        if (null == closeTask) {
            MessageBoxManager.Instance.PendingOpen(BindingName, ScreenPanelsContainer.DummyMsgBoxArgs);
        }

        InGame = inGame;
        Description = text;
        GeneralPopEvent.ResetTrigger();
        GeneralPopEvent.SetTrigger();
        // Stopping the old timer keeps an earlier message's countdown from closing the panel under
        // the new text.
        if (null != closeTask) {
            StopCoroutine(closeTask);
        }

        closeTask = StartCoroutine(CloseToast());
    }
}

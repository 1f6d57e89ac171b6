/*
 * Registers a loading box with MessageBoxManager under its binding name. Each time the box is
 * entered, a 10 second timeout starts. If the box is still open when the timeout runs out, it
 * closes itself and raises OnAdTimeOut. Exiting the box kills the pending timeout so the event is
 * not raised.
 */
using DG.Tweening;
using UnityEngine;


using Gravity.DataBinding;
using Gravity.GameEvent;

public class LoadingViewModel : BindableMonoBehaviour
{
    private const string BindingName = "LoadingViewModelPanel";

    private static LoadingViewModel instance;
    public static LoadingViewModel Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(LoadingViewModel)) as LoadingViewModel;
                if (!instance)
                {
                    Debug.Log("Can not find LoadingViewModel instance");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        BindingManager.Instance.AddSource(this, BindingName);
        MessageBoxManager.Instance.RegisterStateEvent(BindingName, OnEnter, OnExit);
    }

    /// <summary>
    /// Holds the pending timeout between OnEnter and OnExit; it is null when none is pending.
    /// </summary>
    Tween countDown;
    private void OnExit()
    {
        if(countDown != null)
        {
            countDown.Kill();
            countDown = null;
        }
    }

    private void OnEnter()
    {
        // The returned tween is kept so OnExit can kill it before the callback runs.
        countDown = Utils.DelayCallBack(delegate
        {
            MessageBoxManager.Instance.Close(BindingName, true);
            EventManager.Instance.TriggerEvent(new OnAdTimeOut());
            
        }, 10f);
    }

    private void OnDisable()
    {
        instance = null;
    }

    private void OnDestroy()
    {
        if (MessageBoxManager.Instance != null) MessageBoxManager.Instance.UnregisterStateEvent(BindingName, OnEnter, OnExit);
        BindingManager.Instance.RemoveSource(this);
    }

}

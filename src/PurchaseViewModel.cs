/*
 * Holds the gold amount and purchase kind shown in a purchase panel and reports the player's
 * choice back to whoever opened it. A caller invokes Open with a callback, and the view binds to
 * Gold, CurPurchaseType and the two commands, which are created in Start and registered with the
 * binding manager. Either command hands the stored callback its result at most once, then asks the
 * message box manager to close the panel. A static instance is set in Awake, cleared in OnDisable,
 * and looked up in the scene when missing.
 */
using System;
using Gravity.DataBinding;
using UnityEngine;

public class PurchaseViewModel : BindableMonoBehaviour {
    private const string BindingName = "PurchaseViewModel";
    public enum PurchaseResult {
        Commit,
        Back
    }
    public enum PurchaseType {
        Model,
        Skin
    }
    
    public int Gold {
        get => gold;
        set => SetProperty(ref gold, value);
    }
    
    public PurchaseType CurPurchaseType {
        get => curPurchaseType;
        set => SetProperty(ref curPurchaseType, value);
    }

    public ICommand commitCommand {
        get;
        private set;
    }
    
    public ICommand backCommand {
        get;
        private set;
    }

    private int gold;
    private PurchaseType curPurchaseType;
    private Action<PurchaseResult> action;

    private static PurchaseViewModel instance = null;

    public static PurchaseViewModel Instance {
        get {
            // The Unity bool check treats a destroyed component as missing; if the scene search
            // also fails, only a log is written and callers receive null.
            if (!instance) {
                instance = FindObjectOfType(typeof(PurchaseViewModel)) as PurchaseViewModel;
                if (!instance) {
                    Debug.Log("Can not find PurchaseViewModel instance");
                }
            }

            return instance;
        }
    }

    private void Awake() {
        instance = this;
    }


    private void Start() {
        // The commands stay null until Start runs, so the view can only bind to them after that.
        commitCommand = new RelayCommand(commitCommandHandle);
        backCommand = new RelayCommand(backCommandHandle);
        BindingManager.Instance.AddSource(this, BindingName);
    }

    private void backCommandHandle() {
        if (null != action) {
            // Copying and clearing the callback before invoking it means a second press, or a
            // command run from inside the callback, cannot report a result twice.
            var cb = action;
            action = null;
            cb.Invoke(PurchaseResult.Back);
        }

        MessageBoxManager.Instance.ClosePending(@"PurchaseViewModelPanel");
    }

    /// <summary>
    /// The result is reported once, before the panel is asked to close.
    /// </summary>
    private void commitCommandHandle() {
        if (null != action) {
            var cb = action;
            action = null;
            cb.Invoke(PurchaseResult.Commit);
        }
        MessageBoxManager.Instance.ClosePending(@"PurchaseViewModelPanel");
    }

    

    

    private void OnDisable() {
        instance = null;
    }

    private void OnDestroy() {
        BindingManager.Instance.RemoveSource(this);
    }

    /// <summary>
    /// The callback is kept until the player first commits or goes back. A second Open before then
    /// replaces it, so only the latest caller gets the result.
    /// </summary>
    public void Open(PurchaseType type, int gold, Action<PurchaseResult> cb)
    {
        action = cb;
        CurPurchaseType = type;
        Gold = gold;
        MessageBoxManager.Instance.Open(@"PurchaseViewModelPanel");
    }

    
}

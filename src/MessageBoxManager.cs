using System;
using System.Collections.Generic;
using Gravity.DataBinding;
using UnityEngine;

/// <summary>
/// Opens and closes the panels registered under their names, newest on top, and calls the enter
/// and exit actions registered for them. Only the panel objects are shown and hidden; the view
/// models live on their own objects, which stay active so FindObjectOfType keeps finding them.
/// It is also the binding source of the open message box: its texts and its Yes and No commands.
/// </summary>
public class MessageBoxManager : BindableMonoBehaviour
{
    private const string BindingName = "MessageBoxManager";

    public class MessageBoxArgs
    {
        public string messageText;
        public string yesText;
        public Action<MessageBoxResult> resultCallback;
    }

    [Serializable]
    public class Panel
    {
        public string name;
        public GameObject panel;
        /// <summary>
        /// Only a forced close shuts this panel (the ad loading overlay): the back key leaves it.
        /// </summary>
        public bool ignoreExit;
    }

    private class Box
    {
        public string name;
        public MessageBoxArgs args;
    }

    public List<Panel> panels = new List<Panel>();

    /// <summary>
    /// Open boxes, bottom first; the last one is the current box.
    /// </summary>
    private List<Box> openBoxes = new List<Box>();

    /// <summary>
    /// Boxes waiting for every open box to close, in arrival order.
    /// </summary>
    private List<Box> pendingBoxes = new List<Box>();

    private Dictionary<string, Action> enterActions = new Dictionary<string, Action>();
    private Dictionary<string, Action> exitActions = new Dictionary<string, Action>();

    #region Data Binding
    public string MessageText
    {
        get { return CurrentArgs == null ? null : CurrentArgs.messageText; }
    }

    public string YesText
    {
        get { return CurrentArgs == null ? null : CurrentArgs.yesText; }
    }

    public ICommand YesCommand { get; private set; }
    public ICommand NoCommand { get; private set; }
    #endregion

    private MessageBoxArgs CurrentArgs
    {
        get { return openBoxes.Count == 0 ? null : openBoxes[openBoxes.Count - 1].args; }
    }

    private static MessageBoxManager instance;

    public static MessageBoxManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(MessageBoxManager)) as MessageBoxManager;
                if (!instance)
                {
                    Debug.Log("Can not find MessageBoxManager instance");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
        YesCommand = new RelayCommand(YesCommandHandle);
        NoCommand = new RelayCommand(NoCommandHandle);
        // Every panel starts closed.
        foreach (var panel in panels)
        {
            if (panel.panel != null)
            {
                panel.panel.SetActive(false);
            }
        }
    }

    private void Start()
    {
        BindingManager.Instance.AddSource(this, BindingName);
    }

    private void OnDisable()
    {
        instance = null;
    }

    private void OnDestroy()
    {
        BindingManager.Instance.RemoveSource(this);
    }

    public void RegisterStateEvent(string name, Action onEnter, Action onExit)
    {
        enterActions.TryGetValue(name, out var enter);
        exitActions.TryGetValue(name, out var exit);
        enterActions[name] = enter + onEnter;
        exitActions[name] = exit + onExit;
    }

    public void UnregisterStateEvent(string name, Action onEnter, Action onExit)
    {
        if (enterActions.TryGetValue(name, out var enter))
        {
            enterActions[name] = enter - onEnter;
        }
        if (exitActions.TryGetValue(name, out var exit))
        {
            exitActions[name] = exit - onExit;
        }
    }

    public void Open(string name)
    {
        Open(name, null);
    }

    /// <summary>
    /// Opens the box on top of the others. A box that is already open moves to the top with the
    /// new arguments, and its enter action does not run again.
    /// </summary>
    public void Open(string name, MessageBoxArgs args)
    {
        pendingBoxes.RemoveAll(b => b.name == name);
        var box = openBoxes.Find(b => b.name == name);
        if (box != null)
        {
            openBoxes.Remove(box);
            box.args = args;
            openBoxes.Add(box);
        }
        else
        {
            openBoxes.Add(new Box { name = name, args = args });
            SetPanelActive(name, true);
            CallAction(enterActions, name);
        }
        NotifyCurrentChanged();
    }

    /// <summary>
    /// Opens the box now when no other box is open, else once every open box has closed.
    /// </summary>
    public void PendingOpen(string name, MessageBoxArgs args)
    {
        if (openBoxes.Count == 0 || openBoxes.Exists(b => b.name == name))
        {
            Open(name, args);
            return;
        }
        pendingBoxes.RemoveAll(b => b.name == name);
        pendingBoxes.Add(new Box { name = name, args = args });
    }

    /// <summary>
    /// Closes the open box of that name; a panel marked ignoreExit closes only when forced.
    /// </summary>
    public void Close(string name, bool force)
    {
        var box = openBoxes.Find(b => b.name == name);
        if (box != null)
        {
            CloseBox(box, force);
        }
    }

    /// <summary>
    /// Closes the box, or drops it while it still waits to open.
    /// </summary>
    public void ClosePending(string name, bool force = false)
    {
        if (pendingBoxes.RemoveAll(b => b.name == name) == 0)
        {
            Close(name, force);
        }
    }

    /// <summary>
    /// Closes the box on top; the back key does this without force.
    /// </summary>
    public MessageBoxExitResult CloseCurrentMessagebox(bool force)
    {
        if (openBoxes.Count == 0)
        {
            return MessageBoxExitResult.NoMessageBox;
        }
        return CloseBox(openBoxes[openBoxes.Count - 1], force);
    }

    private MessageBoxExitResult CloseBox(Box box, bool force)
    {
        var panel = panels.Find(p => p.name == box.name);
        if (!force && panel != null && panel.ignoreExit)
        {
            return MessageBoxExitResult.IgnoreExit;
        }
        openBoxes.Remove(box);
        SetPanelActive(box.name, false);
        CallAction(exitActions, box.name);
        NotifyCurrentChanged();
        if (openBoxes.Count == 0 && pendingBoxes.Count > 0)
        {
            var next = pendingBoxes[0];
            pendingBoxes.RemoveAt(0);
            Open(next.name, next.args);
        }
        return MessageBoxExitResult.Success;
    }

    /// <summary>
    /// Yes leaves closing to the box's callback (it may open the next box in its place).
    /// </summary>
    private void YesCommandHandle()
    {
        var args = CurrentArgs;
        if (args != null && args.resultCallback != null)
        {
            args.resultCallback(MessageBoxResult.Yes);
        }
    }

    /// <summary>
    /// No closes the current box, then tells its callback.
    /// </summary>
    private void NoCommandHandle()
    {
        if (openBoxes.Count == 0)
        {
            return;
        }
        var box = openBoxes[openBoxes.Count - 1];
        CloseBox(box, true);
        if (box.args != null && box.args.resultCallback != null)
        {
            box.args.resultCallback(MessageBoxResult.No);
        }
    }

    private void SetPanelActive(string name, bool active)
    {
        var panel = panels.Find(p => p.name == name);
        if (panel != null && panel.panel != null)
        {
            panel.panel.SetActive(active);
        }
    }

    private static void CallAction(Dictionary<string, Action> actions, string name)
    {
        if (actions.TryGetValue(name, out var action) && action != null)
        {
            action();
        }
    }

    private void NotifyCurrentChanged()
    {
        NotifyPropertyChanged("MessageText");
        NotifyPropertyChanged("YesText");
    }
}

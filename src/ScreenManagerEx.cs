using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stack of screen states. Pushing a state runs its enter action, popping it runs its exit
/// action; the screen below stays as it was.
/// </summary>
public class ScreenManagerEx : MonoBehaviour
{
    private List<string> states = new List<string>();

    private Dictionary<string, Action> enterActions = new Dictionary<string, Action>();
    private Dictionary<string, Action> exitActions = new Dictionary<string, Action>();

    private static ScreenManagerEx instance;

    public static ScreenManagerEx Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(ScreenManagerEx)) as ScreenManagerEx;
                if (!instance)
                {
                    Debug.Log("Can not find ScreenManagerEx instance");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDisable()
    {
        instance = null;
    }

    public void RegisterStateEvent(string state, Action onEnter, Action onExit)
    {
        enterActions.TryGetValue(state, out var enter);
        exitActions.TryGetValue(state, out var exit);
        enterActions[state] = enter + onEnter;
        exitActions[state] = exit + onExit;
    }

    /// <summary>
    /// Pushing the state already on top does nothing.
    /// </summary>
    public void PushState(string state)
    {
        if (states.Count > 0 && states[states.Count - 1] == state)
        {
            return;
        }
        states.Add(state);
        if (enterActions.TryGetValue(state, out var enter) && enter != null)
        {
            enter();
        }
    }

    public void PopState()
    {
        if (states.Count == 0)
        {
            return;
        }
        var state = states[states.Count - 1];
        states.RemoveAt(states.Count - 1);
        if (exitActions.TryGetValue(state, out var exit) && exit != null)
        {
            exit();
        }
    }

    /// <summary>
    /// The back key: it closes the open message box first, else it goes back one screen. A box
    /// that ignores the back key swallows it.
    /// </summary>
    public void OnExecutePhysicExit()
    {
        var messageBoxManager = MessageBoxManager.Instance;
        if (messageBoxManager != null
            && messageBoxManager.CloseCurrentMessagebox(false) != MessageBoxExitResult.NoMessageBox)
        {
            return;
        }
        PopState();
    }
}

/*
 * Debug view that logs each swipe, single tap and double tap from the TouchInput on this object
 * and publishes the most recent ones as a comma-separated string. Start subscribes to the gesture
 * events and registers this object as a binding source named "TouchInputDebug", so Instructions
 * can be bound to UI. OnDestroy removes the source if the manager still exists.
 */
using System.Collections.Generic;
using Gravity.DataBinding;
using UnityEngine;

public class TouchInputDebug : BindableMonoBehaviour
{
    TouchInput touchInput;
    List<string> instructionList;
    string instructions;
    System.Text.StringBuilder sb;
    public int maxInstructionNumber = 8;

    public string Instructions
    {
        get { return instructions; }
        // Set through SetProperty of the bindable base class rather than by assigning the field
        // directly.
        set { SetProperty(ref instructions, value); }
    }

    // Use this for initialization
    void Start()
    {
        sb = new System.Text.StringBuilder();
        instructionList = new List<string>();
        touchInput = GetComponent<TouchInput>();
        touchInput.OnSwipe += touchInput_OnSwipe;
        touchInput.OnSingleTap += touchInput_OnSingleTap;
        touchInput.OnDoubleTap += touchInput_OnDoubleTap;
        BindingManager.Instance.AddSource(this, "TouchInputDebug");
    }

    void OnDestroy()
    {
        var manager = BindingManager.Instance;
        if (manager != null)
        {
            manager.RemoveSource(this);
        }
    }

    void touchInput_OnDoubleTap()
    {
        SetInstruction("DoubleTap");
    }

    void touchInput_OnSingleTap()
    {
        SetInstruction("SingleTap");
    }

    void touchInput_OnSwipe(TouchInput.SwipeDirection direction)
    {
        SetInstruction(direction.ToString());
    }

    void SetInstruction(string instruction)
    {
        // The check runs before the add and uses >, so the list settles at maxInstructionNumber +
        // 1 entries: with 8, the tenth entry drops the oldest and the count stays at 9.
        if (instructionList.Count > maxInstructionNumber)
        {
            instructionList.RemoveAt(0);
        }
        instructionList.Add(instruction);
        Debug.Log(instruction);

        // The StringBuilder is reused and cleared, then the whole list is joined again with ", "
        // in order from oldest to newest.
        sb.Length = 0;
        for (int i = 0; i < instructionList.Count; i++)
        {
            if (i > 0)
            {
                sb.Append(", ");
            }
            sb.Append(instructionList[i]);
        }
        Instructions = sb.ToString();
    }
}

/*
 * Types for condition-based tutorials and missions: a flags enum of tutorial stages, when a
 * condition applies, and a bindable mission item model.
 */
using System;
using UnityEngine;

[Flags]
public enum ConditionTutorialStage
{
    None = 0,
}

public enum ConditionType
{
    Always,
    ConditionSatisfied,
}

/// <summary>
/// Read-only progress and reward state, plus settable commands for going to a menu and claiming the
/// award.
/// </summary>
public interface IMissionItemModel
{
    string ItemDesc { get; }

    long ItemValue { get; }

    long ItemCurrentValue { get; }

    string CurrentProgressFormatDesc { get; }

    float Progress { get; }

    bool IsDone { get; }

    bool IsGetAward { get; }

    Gravity.DataBinding.ObservableList<RewardItemModel> AwardList { get; }

    string GotoMenuName { get; }

    Gravity.DataBinding.ICommand GoToTaskMenu { get; set; }

    Gravity.DataBinding.ICommand GetAwardCommand { get; set; }
}

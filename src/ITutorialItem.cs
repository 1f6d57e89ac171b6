/*
 * Tutorial item contract: its stage, step and current value, editable text and enable flags, an
 * extra condition compared by IsSameExtraCondition, and a completion callback.
 */
using UnityEngine;

public interface ITutorialItem
{
    GuideStageType Stage { get; }

    GuideStepType Step { get; }

    int CurrentValue { get; }

    bool EnableTutorial { get; set; }

    string Content { get; set; }

    int ExtraConditionValue { set; }

    bool IsSameExtraCondition(int value);

    Gravity.ShootArrow.KPICompleteFunction CompleteFunction { set; }

    bool IsConditionTutorial { get; }

    ConditionTutorialStage ConditionStage { get; }

    bool DisableView { get; }

    bool EnableHightLight { get; set; }
}

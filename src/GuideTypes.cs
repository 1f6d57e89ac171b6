/*
 * Tutorial identifiers: the guide's stages, the steps within them, and how important a step is.
 */
using UnityEngine;

public enum GuideStageType
{
    None,
    NewPlayerGetAvatar,
    Battle,
    OpenBattleGachaBox,
    StoryLevel_1,

    /// <summary>
    /// MaxCount equals 5, the number of entries before it, None included.
    /// </summary>
    MaxCount,
}

public enum GuideStepType
{
    None,
    WelcomeEnterGame,
    StudyShoote,
    FirstShoote,
    GravityShoote,
    WindShoote,
    EndStudyShoote,
    EnterBattle,
    SearchBattler,
    Battleing,
    GetBattleBachaBox,
    ExitBattle,
    ClickGachaBox,
    TimeTipGachaBox,
    FreeZeroGachaBox,
    OpenGachaBoxImmediately,
}

public enum StepImportance
{
    Normal,
    Important,
    Low,
}

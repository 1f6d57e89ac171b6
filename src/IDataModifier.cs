/*
 * Lists the game values a modifier can change, such as score, gold and time scales, spawn
 * probabilities and durations, and the contract for applying a change to the game data model.
 */
using Gravity.ExcelSerializer;
using UnityEngine;


[IgnoreEnumValidation]
public enum ModifyDataType
{
    None,
    ScoreScale,
    GoldScale,
    ExtraGameTime,
    ExtraStartPointTime,
    BeginRecycleCount,
    ProtectTileBombTimes,
    ExtraDownTimeScale,
    ExtraTileBombTime,
    BombCreatePropobility,
    AlmightyCreatePropobility,
    AccComboScore,
    AccComboCoin,
    DestroyTileScore,
    DestroyTileCoin,
    ClickTileScore,
    ReplaceCreateTime,
    ProtectionCreateCount,
    DangerScore,
    GoalZoneScoreScale,
    TimeMoneyScale,
    AbilityScale,
    GoodsPriceScale,
    SkillReplaceCreatePropobility,
    SkillProtectionCreatePropobility,
    ExplosionProtectAlways,
    AccScoreDuration,
    AccCoinDuration
}

public interface IDataModifier
{
    /// <summary>
    /// Returns nothing, so any change is made through sourceModel itself.
    /// </summary>
    void Modify(GameDataSourceModel sourceModel);
}

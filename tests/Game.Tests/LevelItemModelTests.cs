/*
 * Checks that LevelItemModel takes its unlock state from the LevelState given to SetStateMsg and
 * follows later changes to that object.
 */
using System.Collections.Generic;
using Gravity.ShootArrow;
using Xunit;

public class LevelItemModelTests
{
    [Fact]
    public void UnlockStateFollowsItsLevelState()
    {
        var model = new LevelItemModel(GameDataSet.Instance.GetLevelData(103));
        Assert.Equal(LevelUnlockState.Locked, model.ItemUnlockState);
        Assert.True(model.IsWhiteBg);

        var state = new LevelState { LevelID = 103 };
        model.SetStateMsg(state);
        var changed = new List<string>();
        model.PropertyChanged += (sender, name) => changed.Add(name);
        // Changing the held state object is enough. The model raises ItemUnlockState and then
        // LevelItemState, in that order, and Passed shows as item state 2.
        state.UnlockState = LevelUnlockState.Passed;

        Assert.Equal(LevelUnlockState.Passed, model.ItemUnlockState);
        Assert.Equal(2, model.LevelItemState);
        Assert.Equal(new[] { "ItemUnlockState", "LevelItemState" }, changed);
    }
}

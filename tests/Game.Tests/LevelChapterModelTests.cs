/*
 * Checks that LevelChapterModel takes its lock, new and star values from GameStateManager's state
 * entry for its chapter id. Chapter 101 is open even with no entry. The test adds an entry for 102
 * to the shared state table and removes it in finally, so it does not carry over into other tests.
 */
using Gravity.ShootArrow;
using Xunit;

public class LevelChapterModelTests
{
    [Fact]
    public void LockNewAndStarsComeFromTheStateAndTheFirstLevelIsAlwaysOpen()
    {
        var first = new LevelChapterModel(101);
        var second = new LevelChapterModel(102);
        Assert.True(first.IsUnlock);
        Assert.False(second.IsUnlock);
        Assert.True(second.ShowLockIcon);
        Assert.Equal(0, second.BestStarNumber);

        var states = GameStateManager.Instance.StateMsg.LevelChapterStates;
        var state = new LevelChapterState { LevelChapterID = 102, IsUnlock = true, IsNew = true, LevelChapterStarNumber = 2 };
        states[102] = state;
        try
        {
            int notices = 0;
            second.PropertyChanged += (sender, name) => notices++;
            // ModifyState picks up the new entry and raises PropertyChanged exactly once.
            second.ModifyState();
            Assert.Equal(1, notices);
            Assert.True(second.IsUnlock);
            Assert.True(second.IsNew);
            // A new chapter still shows its lock until it is seen.
            Assert.True(second.ShowLockIcon);
            Assert.Equal(2, second.BestStarNumber);
            // Clearing IsNew on the state object is enough to hide the lock icon, with no further
            // ModifyState call.
            state.IsNew = false;
            Assert.False(second.ShowLockIcon);
        }
        finally
        {
            states.Remove(102);
        }
    }
}

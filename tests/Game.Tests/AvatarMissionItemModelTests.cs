/*
 * Checks that the avatar mission item model reads its mission message live from the shared state.
 * Its progress, its clamped count text and its done and claim flags follow the message's value and
 * state, and change events fire for the progress members. The test adds mission 1 to the shared
 * mission table and removes it in finally, after which the lookup gives null.
 */
using System.Collections.Generic;
using Gravity.ShootArrow;
using Xunit;

public class AvatarMissionItemModelTests
{
    [Fact]
    public void FollowsItsMissionMessageProgressAndState()
    {
        var missions = GameStateManager.Instance.StateMsg.AvatarMissions;
        var msg = new MissionMessage { MissionID = 1 };
        missions[1] = msg;
        try
        {
            var model = GameStateManager.Instance.GetAvatarMissionItem(1);
            // An unstarted mission shows a tiny progress.
            Assert.Equal(0.0001f, model.Progress);
            Assert.Equal("0/10", model.CurrentProgressFormatDesc);
            msg.CurrentValue = 3;
            var changed = new List<string>();
            model.PropertyChanged += (sender, name) => changed.Add(name);

            Assert.Equal("Pass 10 levels", model.ItemDesc);
            Assert.Equal("3/10", model.CurrentProgressFormatDesc);
            Assert.Equal(0.3f, model.Progress, 3);
            Assert.False(model.IsDone);

            // 12 is past the target of 10, so the text clamps to 10/10. This is the only change
            // made after subscribing, so exactly one event per member is expected.
            msg.CurrentValue = 12;
            Assert.Equal("10/10", model.CurrentProgressFormatDesc);
            Assert.Equal(new[] { "Progress", "CurrentProgressFormatDesc" }, changed);

            msg.State = MissionState.Completed;
            Assert.True(model.IsDone);
            Assert.True(model.CanClaim);
            msg.State = MissionState.Claimed;
            Assert.True(model.IsDone);
            Assert.False(model.CanClaim);
            Assert.Equal("10/10", model.CurrentProgressFormatDesc);
        }
        finally
        {
            missions.Remove(1);
        }
        Assert.Null(GameStateManager.Instance.GetAvatarMissionItem(1));
    }
}

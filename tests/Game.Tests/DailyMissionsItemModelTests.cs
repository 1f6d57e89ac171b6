/*
 * Checks DailyMissionsItemModel over a MissionMessage. It covers the progress text, fraction and
 * done flag taken from the message and the shipped mission table, the reward fields, and the
 * change notice when the message's value moves. It also checks the sort order, which puts
 * claimable missions first and claimed ones last.
 */
using System.Collections.Generic;
using System.Linq;
using Gravity.ShootArrow;
using Xunit;

public class DailyMissionsItemModelTests
{
    [Fact]
    public void ShowsProgressAndRewardsAndSortsClaimableFirstAndClaimedLast()
    {
        var claimed = new MissionMessage { MissionID = 1, CurrentValue = 3, State = MissionState.Claimed };
        var running = new MissionMessage { MissionID = 1, CurrentValue = 1 };
        var claimable = new MissionMessage { MissionID = 2, CurrentValue = 5, State = MissionState.Completed };
        var models = new List<DailyMissionsItemModel>
        {
            new DailyMissionsItemModel(claimed), new DailyMissionsItemModel(running), new DailyMissionsItemModel(claimable),
        };
        var model = models[1];
        var changed = new List<string>();
        model.PropertyChanged += (sender, name) => changed.Add(name);

        // Mission 1's target is 3, so a current value of 1 reads "1/3" and gives a Progress of
        // about 0.333.
        Assert.Equal("1/3", model.CurrentProgressFormatDesc);
        Assert.Equal(1 / 3f, model.Progress, 3);
        Assert.False(model.IsDone);
        Assert.Equal(KPIType.PlayLevel, model.NestKPIConfig.Type);
        Assert.Equal("Icon_Gold", model.RewardIconName);
        Assert.Equal(50, model.RewardCount);
        Assert.Equal(new[] { 2, 20 }, models[2].AwardList.Select(reward => reward.Count));

        running.CurrentValue = 7;
        // A value past the target is shown capped, so 7 of 3 reads "3/3".
        Assert.Equal("3/3", model.CurrentProgressFormatDesc);
        Assert.Contains("Progress", changed);
        Assert.True(models[0].IsDone);
        Assert.True(models[0].IsGetAward);

        models.Sort();
        Assert.Equal(new[] { claimable, running, claimed }, models.Select(m => m.NestMissionMsg));
    }
}

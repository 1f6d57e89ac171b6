using System.Collections.Generic;
using System.Collections.Specialized;
using Gravity.ShootArrow;
using Lidgren.Network;
using Xunit;

public class StateMessageTests
{
    /// <summary>
    /// Round-trips one message through a buffer. The position check proves the reader consumed
    /// exactly what the writer wrote, so a field order mismatch fails here.
    /// </summary>
    static void Send(StateMessage from, StateMessage to)
    {
        var buffer = new NetBuffer();
        from.Serialize(buffer);
        to.Deserialize(buffer);
        Assert.Equal(buffer.LengthBytes, buffer.Position);
    }

    [Fact]
    public void DictionaryDeltasAddChangeRemoveAndKeepUnchanged()
    {
        // Values assigned through setters are flagged and go out in the first delta.
        var server = new StateMessage { UnlockedLevelChapters = 2 };
        server.LevelStates.Add(1, new LevelState { LevelID = 1, BestScore = 10 });
        server.LevelStates.Add(2, new LevelState { LevelID = 2, BestScore = 5 });
        server.DailyMissions.Add(7, new MissionMessage { MissionID = 7, CurrentValue = 1 });
        server.AdItemStates.Add("ad", new AdvertisementItemState { ItemID = "ad", ViewCount = 3 });
        // Built without its setters: no field is flagged, yet a new entry is sent whole.
        server.RankDataItems.Add(1, new RankItemData("icon", "bob", 1, 300, false));
        var client = new StateMessage();

        Send(server, client);
        Assert.Equal(2, client.UnlockedLevelChapters);
        Assert.Equal(10, client.LevelStates[1].BestScore);
        Assert.Equal(5, client.LevelStates[2].BestScore);
        Assert.Equal(1, client.DailyMissions[7].CurrentValue);
        Assert.Equal(3, client.AdItemStates["ad"].ViewCount);
        Assert.Equal("bob", client.RankDataItems[1].Name);
        Assert.Equal(300, client.RankDataItems[1].Gold);

        var levelOne = client.LevelStates[1];
        var changes = new List<NotifyCollectionChangedEventArgs>();
        client.LevelStates.CollectionChanged += (sender, e) => changes.Add(e);
        // This is a client-side change the server never flagged, so it must survive the next
        // delta.
        client.DailyMissions[7].CurrentValue = 99;

        server.LevelStates[1].BestScore = 20;
        server.LevelStates.Remove(2);
        server.LevelStates.Add(3, new LevelState { LevelID = 3, UnlockState = LevelUnlockState.Unlocked });
        Send(server, client);

        // Changed entries are patched in place rather than replaced, so references held on the
        // client stay live.
        Assert.Same(levelOne, client.LevelStates[1]);
        Assert.Equal(20, levelOne.BestScore);
        Assert.False(client.LevelStates.ContainsKey(2));
        Assert.Equal(LevelUnlockState.Unlocked, client.LevelStates[3].UnlockState);
        Assert.Equal(99, client.DailyMissions[7].CurrentValue);
        // The scalar was not set again, so it is not resent and keeps its value.
        Assert.Equal(2, client.UnlockedLevelChapters);
        // The update of entry 1 raises no collection event. The removal is applied before the
        // addition.
        Assert.Equal(new[] { NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Add },
            changes.ConvertAll(c => c.Action));
    }

    [Fact]
    public void UnchangedStateSendsOnlyEmptyMasksAndCounts()
    {
        var server = new StateMessage();
        server.GachaWeightItems.Add("r1", new GachaWeightItem { RarityID = "r1", Weight = 4 });
        // Serializing once consumes the pending changes, so the serialization below carries
        // nothing new.
        Send(server, new StateMessage());

        var buffer = new NetBuffer();
        server.Serialize(buffer);
        // scalar mask, then eleven (removed, entries) counts, plus the one entry's key and empty mask
        Assert.Equal(1 + 11 * 8 + (4 + 2) + 1, buffer.LengthBytes);
    }
}

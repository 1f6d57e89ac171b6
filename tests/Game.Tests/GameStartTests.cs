/*
 * Checks that building the GameStart scene object sets up the store and connects the network
 * controller, each exactly once. Both counters are subscribed before GameStart is built so neither
 * event is missed. NetScene.Until must return true, meaning connected reached 1.
 */
using Gravity.Platform;
using Xunit;

public class GameStartTests
{
    [Fact]
    public void TheSceneStartSetsTheStoreUpAndConnects()
    {
        using var net = new NetScene();
        var store = TestScene.Build("Store", go => go.AddComponent<ServiceProviderManager>()).GetComponent<ServiceProviderManager>();
        int ready = 0, connected = 0;
        store.StoreInitCompleted += () => ready++;
        net.Controller.Connected += () => connected++;
        TestScene.Build("Start", go => go.AddComponent<GameStart>());
        Assert.True(NetScene.Until(() => connected == 1));
        Assert.Equal(1, ready);
    }
}

using System;
using System.Linq;
using System.Threading;
using Gravity.ShootArrow;
using Xunit;

public class ServerServiceWrapperTests
{
    // Calls wait in the wrapper until its queue is taken; the queue taken holds them in call order,
    // and a call made after that waits for the next take (SessionController's next frame).
    [Fact]
    public void CallsWaitUntilTheQueueIsTakenAndGoOnInOrder()
    {
        using var net = new NetScene();
        net.Connect();
        var wrapper = (ServerServiceWrapper)ClientService.Instance.ServerService;
        wrapper.GetTutorialState();
        wrapper.Logout();
        Thread.Sleep(50);
        Assert.Empty(net.Server.Requests);
        var queue = wrapper.GetQueue();
        wrapper.GetPlayerData();
        Assert.Equal(2, queue.Count);
        while (queue.Count > 0) queue.Dequeue()();
        Assert.True(NetScene.Until(() => net.Server.Requests.Count == 3));
        Assert.Equal(new ushort[] { 1607, 56275, 41605 }, net.Server.Requests.Select(r => BitConverter.ToUInt16(r)));
    }
}

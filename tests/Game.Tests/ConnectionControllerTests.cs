/*
 * Tests ConnectionController against a local game server. It covers connecting, the connect
 * timeout, retrying a dropped connection, reconnecting on request or after an app pause, and
 * staying down without a network. NetScene builds the network object, points the port setting at
 * the server, and lets tests step frames in real time until a condition holds. Disposing it shuts
 * down the client and server and resets the engine.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Gravity.ShootArrow;
using UnityEngine;
using Xunit;
using State = ConnectionController.NetworkState;

// The network object of the scene (ConnectionController with its SessionController) and the game
// server stand-in on a free loopback port, which NetworkCore's port setting points at.
sealed class NetScene : IDisposable
{
    /// <summary>
    /// Port 0 lets the server take a free port, which is read back after Start.
    /// </summary>
    public readonly GameServer.Server Server = new GameServer.Server(0);
    public readonly ConnectionController Controller;

    public NetScene()
    {
        Engine.Reset();
        Server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", Server.Port.ToString());
        Controller = TestScene.Build("Network", go =>
        {
            go.AddComponent<SessionController>();
            go.AddComponent<ConnectionController>().connectTimeout = 0.5f;
        }).GetComponent<ConnectionController>();
    }

    // Steps 20 ms frames, letting the sockets work between them, until done (false after 3 s).
    public static bool Until(Func<bool> done)
    {
        // The deadline uses DateTime.Now rather than engine time, so a stuck condition fails after
        // real seconds however many frames have run.
        for (var end = DateTime.Now.AddSeconds(3); !done(); Thread.Sleep(5))
        {
            if (DateTime.Now > end) return false;
            Engine.Step(0.02f);
        }
        return true;
    }

    public void Connect()
    {
        Assert.True(Controller.Connect());
        Assert.True(Until(() => Controller.CurrentState == State.Connected));
    }

    public void Dispose()
    {
        NetworkCore.Instance.Client?.Shutdown("");
        Server.Stop();
        Engine.Reset();
    }
}

public class ConnectionControllerTests
{
    [Fact]
    public void ConnectRaisesConnected()
    {
        using var net = new NetScene();
        int connected = 0, timeouts = 0;
        net.Controller.Connected += () => connected++;
        net.Controller.ConnectionTimeout += () => timeouts++;
        net.Connect();
        // A further second of frames shows the pending timeout does not fire after a successful
        // connect.
        TestScene.Run(1f);
        Assert.Equal((1, 0), (connected, timeouts));
    }

    [Fact]
    public void ConnectTimesOutWhenNothingAnswers()
    {
        using var net = new NetScene();
        net.Server.Stop();
        int timeouts = 0, connected = 0;
        net.Controller.ConnectionTimeout += () => timeouts++;
        net.Controller.Connected += () => connected++;
        Assert.True(net.Controller.Connect());
        TestScene.Run(0.3f);
        // A second attempt replaces the first one's timeout.
        Assert.True(net.Controller.Connect());
        Assert.True(NetScene.Until(() => timeouts == 1));
        // 0.3 s of frames before the second attempt plus its 0.5 s timeout gives 0.8; the upper
        // bound allows a frame or two of polling.
        Assert.InRange(Time.realtimeSinceStartup, 0.8f, 0.85f);
        Assert.Equal((0, State.Disconnected), (connected, net.Controller.CurrentState));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void ADroppedConnectionIsRetriedConnectRetryTimesThenFails(bool attemptsDrop)
    {
        using var net = new NetScene();
        net.Connect();
        // Either nothing answers, or a listener takes each attempt and drops it before its timeout.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        if (attemptsDrop)
        {
            // With a 60 s timeout, the listener's drop after 100 ms is what ends each attempt.
            net.Controller.connectTimeout = 60f;
            listener.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            Task.Run(async () =>
            {
                for (; ; )
                {
                    var attempt = await listener.AcceptTcpClientAsync();
                    // Each accepted attempt is closed 100 ms later without any answer.
                    _ = Task.Delay(100).ContinueWith(_ => attempt.Close());
                }
            });
        }
        int disconnected = 0, failed = 0;
        net.Controller.Disconnected += () => disconnected++;
        net.Controller.ReconnectionFailed += () => failed++;
        var log = TestScene.Logged(() =>
        {
            net.Server.Stop();
            Assert.True(NetScene.Until(() => failed == 1));
        });
        listener.Stop();
        // Three DoReconnection lines are logged, one per retry, before ReconnectionFailed.
        Assert.Equal(3, Regex.Matches(log, "DoReconnection").Count);
        // Disconnected fires once for the lost server. When the attempts connect and then drop, it
        // fires once more for each of the three.
        Assert.Equal(attemptsDrop ? 4 : 1, disconnected);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void ReconnectAndResumeAfterPauseComeBackReconnected(bool pause)
    {
        using var net = new NetScene();
        net.Connect();
        int disconnected = 0, reconnected = 0;
        net.Controller.Disconnected += () => disconnected++;
        net.Controller.Reconnected += () => reconnected++;
        if (pause)
        {
            Application.SetPause(true);
            // Pausing disconnects at once, without stepping a frame.
            Assert.Equal((1, State.Disconnected), (disconnected, net.Controller.CurrentState));
            Application.SetPause(false);
        }
        else
            net.Controller.Reconnect();
        Assert.True(NetScene.Until(() => reconnected == 1));
        // Either way there is one disconnect and one reconnect, ending in Connected.
        Assert.Equal((1, State.Connected), (disconnected, net.Controller.CurrentState));
    }

    [Fact]
    public void WithoutNetworkItDisconnectsAndDoesNotConnect()
    {
        using var net = new NetScene();
        net.Connect();
        int disconnected = 0;
        net.Controller.Disconnected += () => disconnected++;
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.True(NetScene.Until(() => disconnected == 1));
        // Connect refuses outright while the network is unreachable, and 2 s of frames bring no
        // retry.
        Assert.False(net.Controller.Connect());
        TestScene.Run(2f);
        Assert.Equal((1, State.Disconnected), (disconnected, net.Controller.CurrentState));
        // The Lidgren client itself is disconnected too, not just the controller's state.
        Assert.Equal(Lidgren.Network.NetConnectionStatus.Disconnected, NetworkCore.Instance.Client.ConnectionStatus);
    }
}

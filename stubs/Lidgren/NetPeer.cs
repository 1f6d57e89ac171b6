// Stand-in for Lidgren.Network's peers (NetPeer, NetClient, NetServer), their configuration,
// enums and NetUtility. Transport: TCP on 127.0.0.1 with length-prefixed frames (reliable and
// ordered). Received data and status changes wait in a thread-safe queue for ReadMessage.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    public enum NetPeerStatus { NotRunning, Running }

    public enum NetConnectionStatus { InitiatedConnect, RespondedConnect, Connected, Disconnected }

    public enum NetDeliveryMethod { ReliableOrdered }

    public enum NetSendResult { Sent, FailedNotConnected }

    public class NetPeerConfiguration
    {
        public NetPeerConfiguration(string appIdentifier) { AppIdentifier = appIdentifier; }

        public string AppIdentifier { get; }
        /// <summary>The port a NetServer listens on; 0 takes a free one (see NetPeer.Port).</summary>
        public int Port { get; set; }
    }

    public static class NetUtility
    {
        public static void Sleep(int milliseconds) { Thread.Sleep(milliseconds); }
    }

    public abstract class NetPeer
    {
        readonly ConcurrentQueue<NetIncomingMessage> received = new ConcurrentQueue<NetIncomingMessage>();

        protected NetPeer(NetPeerConfiguration config) { Configuration = config; }

        public NetPeerConfiguration Configuration { get; }
        public NetPeerStatus Status { get; protected set; }
        /// <summary>The local port (for a NetServer, the one it listens on once started).</summary>
        public int Port { get; protected set; }

        public virtual void Start() { Status = NetPeerStatus.Running; }

        public virtual void Shutdown(string reason) { Status = NetPeerStatus.NotRunning; }

        public NetOutgoingMessage CreateMessage() { return new NetOutgoingMessage(); }

        /// <summary>The next data or status-change message, or null when none is waiting.</summary>
        public NetIncomingMessage ReadMessage()
        {
            return received.TryDequeue(out var msg) ? msg : null;
        }

        internal void Enqueue(NetIncomingMessage msg) { received.Enqueue(msg); }
    }

    public class NetClient : NetPeer
    {
        public NetClient(NetPeerConfiguration config) : base(config) { }

        public NetConnection ServerConnection { get; private set; }

        public NetConnectionStatus ConnectionStatus =>
            ServerConnection == null ? NetConnectionStatus.Disconnected : ServerConnection.Status;

        /// <summary>
        /// Connects in the background. A refused or failed attempt leaves the status Disconnected
        /// with no message; a server of another app identifier drops it after InitiatedConnect.
        /// </summary>
        public NetConnection Connect(string host, int port)
        {
            if (Status != NetPeerStatus.Running)
                throw new InvalidOperationException("Call Start() before Connect()");
            if (ServerConnection != null && !ServerConnection.Closed)
                throw new InvalidOperationException("Already connected");
            var conn = new NetConnection(this, new TcpClient());
            ServerConnection = conn;
            var thread = new Thread(() => conn.RunClient(host, port)) { IsBackground = true };
            thread.Start();
            return conn;
        }

        public void Disconnect(string reason)
        {
            ServerConnection?.Disconnect(reason);
        }

        public override void Shutdown(string reason)
        {
            Disconnect(reason);
            base.Shutdown(reason);
        }

        public NetSendResult SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method)
        {
            var conn = ServerConnection;
            return conn == null ? NetSendResult.FailedNotConnected : conn.Send(msg);
        }
    }

    public class NetServer : NetPeer
    {
        TcpListener listener;
        readonly List<NetConnection> connections = new List<NetConnection>();

        public NetServer(NetPeerConfiguration config) : base(config) { }

        /// <summary>The connections accepted and not yet dropped.</summary>
        public List<NetConnection> Connections
        {
            get { lock (connections) { connections.RemoveAll(c => c.Status == NetConnectionStatus.Disconnected); return new List<NetConnection>(connections); } }
        }

        /// <summary>Listens on 127.0.0.1 at Configuration.Port (0: a free port, read back from Port).</summary>
        public override void Start()
        {
            if (Status == NetPeerStatus.Running)
                return;
            listener = new TcpListener(IPAddress.Loopback, Configuration.Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            base.Start();
            var own = listener;
            new Thread(() => Accept(own)) { IsBackground = true }.Start();
        }

        void Accept(TcpListener own)
        {
            try
            {
                while (true)
                {
                    var conn = new NetConnection(this, own.AcceptTcpClient());
                    lock (connections) connections.Add(conn);
                    new Thread(conn.RunServer) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }  // the listener was stopped
        }

        public override void Shutdown(string reason)
        {
            listener?.Stop();
            listener = null;
            foreach (var conn in Connections)
                conn.Disconnect(reason);
            base.Shutdown(reason);
        }

        public NetSendResult SendMessage(NetOutgoingMessage msg, NetConnection recipient, NetDeliveryMethod method)
        {
            return recipient.Send(msg);
        }
    }
}

using System;
using Lidgren.Network;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// Owns the client's connection to the game server. The server's host and port are settings:
    /// the environment variables GAME_SERVER_HOST (default 127.0.0.1) and GAME_SERVER_PORT
    /// (default 14242), read at each Connect.
    /// </summary>
    public class NetworkCore
    {
        /// <summary>
        /// Both ends must name the same application, or the server drops the connection.
        /// </summary>
        public const string AppIdentifier = "ShootArrow";
        public const int DefaultPort = 14242;

        private NetClient client;

        /// <summary>
        /// Raised by Start once the new client runs and ClientService sends through it.
        /// </summary>
        public event Action Initialized;

        public NetClient Client
        {
            get { return client; }
        }

        public static string Host
        {
            get { return Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1"; }
        }

        public static int Port
        {
            get
            {
                int port;
                return int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port) ? port : DefaultPort;
            }
        }

        /// <summary>
        /// Makes and starts a new client, and points ClientService at it: requests are queued by a
        /// ServerServiceWrapper and sent by a ServerServiceProxy on this client.
        /// </summary>
        public void Start()
        {
            client = new NetClient(new NetPeerConfiguration(AppIdentifier));
            client.Start();
            ClientService.Instance.ServerService = new ServerServiceWrapper(new ServerServiceProxy(client));
            if (Initialized != null)
            {
                Initialized();
            }
        }

        public void Connect()
        {
            client.Connect(Host, Port);
        }

        public void Disconnect()
        {
            client.Disconnect("Disconnect");
        }

        public void Shutdown()
        {
            client.Shutdown("Shutdown");
        }

        #region INSTANCE
        public static NetworkCore Instance { get { return Nested.instance; } }
        private class Nested
        {
            internal static readonly NetworkCore instance = new NetworkCore();
            static Nested() { }
        }
        #endregion
    }
}

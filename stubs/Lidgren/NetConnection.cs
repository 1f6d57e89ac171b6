// Stand-in for Lidgren.Network's NetConnection: one TCP link between a client and a server.
// Frames are an int length (little-endian) followed by that many bytes. The first frame from
// the client is its app identifier; the server answers with an empty frame if it matches (then
// both sides are Connected), else closes. Later frames are data messages.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Lidgren.Network
{
    public class NetConnection
    {
        readonly NetPeer peer;
        readonly TcpClient tcp;
        readonly object sync = new object(), sendLock = new object();
        NetworkStream stream;
        bool closed, reported;

        internal NetConnection(NetPeer peer, TcpClient tcp)
        {
            this.peer = peer;
            this.tcp = tcp;
            Status = peer is NetServer ? NetConnectionStatus.RespondedConnect : NetConnectionStatus.Disconnected;
        }

        public NetConnectionStatus Status { get; private set; }

        internal bool Closed => closed;

        /// <summary>
        /// The reason goes only into this side's own StatusChanged message, and the other side
        /// reports "Connection closed", whereas Lidgren sends the reason to the remote peer as its
        /// disconnect message.
        /// </summary>
        public void Disconnect(string reason) { Close(reason); }

        internal void RunClient(string host, int port)
        {
            try
            {
                tcp.Connect(host, port);
                stream = tcp.GetStream();
                WriteFrame(Encoding.UTF8.GetBytes(peer.Configuration.AppIdentifier));
                SetStatus(NetConnectionStatus.InitiatedConnect);
                ReadFrame();
                SetStatus(NetConnectionStatus.Connected);
                ReadLoop();
            }
            catch (Exception) { }
            Close("Connection closed");
        }

        internal void RunServer()
        {
            try
            {
                stream = tcp.GetStream();
                if (Encoding.UTF8.GetString(ReadFrame()) == peer.Configuration.AppIdentifier)
                {
                    WriteFrame(Array.Empty<byte>());
                    SetStatus(NetConnectionStatus.Connected);
                    ReadLoop();
                }
            }
            catch (Exception) { }
            Close("Connection closed");
        }

        void ReadLoop()
        {
            while (true)
            {
                var im = new NetIncomingMessage { MessageType = NetIncomingMessageType.Data, SenderConnection = this };
                im.Write(ReadFrame());
                peer.Enqueue(im);
            }
        }

        byte[] ReadFrame()
        {
            var head = new byte[4];
            stream.ReadExactly(head);
            var body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
            stream.ReadExactly(body);
            return body;
        }

        void WriteFrame(ReadOnlySpan<byte> body)
        {
            var frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, body.Length);
            body.CopyTo(frame.AsSpan(4));
            lock (sendLock)
                stream.Write(frame);
        }

        /// <summary>
        /// A frame is written to the socket at once and Sent is returned, whereas Lidgren queues
        /// the message and can also answer Queued or Dropped.
        /// </summary>
        internal NetSendResult Send(NetOutgoingMessage msg)
        {
            if (Status != NetConnectionStatus.Connected)
                return NetSendResult.FailedNotConnected;
            try
            {
                WriteFrame(msg.Data.AsSpan(0, msg.LengthBytes));
                return NetSendResult.Sent;
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                Close("Connection lost");
                return NetSendResult.FailedNotConnected;
            }
        }

        void SetStatus(NetConnectionStatus status)
        {
            lock (sync)
            {
                if (closed)
                    throw new ObjectDisposedException("connection");
                Status = status;
                reported = true;
                Report(status, "");
            }
        }

        void Close(string reason)
        {
            lock (sync)
            {
                if (closed)
                    return;
                closed = true;
                tcp.Close();
                Status = NetConnectionStatus.Disconnected;
                if (reported)
                    Report(NetConnectionStatus.Disconnected, reason);
            }
        }

        void Report(NetConnectionStatus status, string reason)
        {
            var im = new NetIncomingMessage { MessageType = NetIncomingMessageType.StatusChanged, SenderConnection = this };
            im.Write((byte)status);
            im.Write(reason);
            peer.Enqueue(im);
        }
    }
}

// Stand-in for Lidgren.Network's NetBuffer and its two message kinds: a growing byte array
// written in order and read back in the same order from a read position. Little-endian; a bool
// is one byte; a string is its UTF-8 byte count (int) followed by the bytes (null as empty).
using System;
using System.Buffers.Binary;
using System.Text;

namespace Lidgren.Network
{
    public class NetBuffer
    {
        byte[] data = new byte[16];

        /// <summary>The bytes written; only the first LengthBytes count.</summary>
        public byte[] Data => data;
        public int LengthBytes { get; private set; }
        /// <summary>Read position in bytes.</summary>
        public int Position { get; set; }

        Span<byte> Grow(int n)
        {
            if (LengthBytes + n > data.Length)
                Array.Resize(ref data, Math.Max(data.Length * 2, LengthBytes + n));
            var span = data.AsSpan(LengthBytes, n);
            LengthBytes += n;
            return span;
        }

        ReadOnlySpan<byte> Take(int n)
        {
            if (n < 0 || Position + n > LengthBytes)
                throw new InvalidOperationException("Read past the end of the buffer");
            var span = data.AsSpan(Position, n);
            Position += n;
            return span;
        }

        public void Write(byte value) { Grow(1)[0] = value; }
        public void Write(bool value) { Grow(1)[0] = (byte)(value ? 1 : 0); }
        public void Write(ushort value) { BinaryPrimitives.WriteUInt16LittleEndian(Grow(2), value); }
        public void Write(int value) { BinaryPrimitives.WriteInt32LittleEndian(Grow(4), value); }
        public void Write(uint value) { BinaryPrimitives.WriteUInt32LittleEndian(Grow(4), value); }
        public void Write(long value) { BinaryPrimitives.WriteInt64LittleEndian(Grow(8), value); }
        public void Write(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? "");
            Write(bytes.Length);
            bytes.CopyTo(Grow(bytes.Length));
        }
        public void Write(byte[] bytes) { bytes.CopyTo(Grow(bytes.Length)); }

        public byte ReadByte() { return Take(1)[0]; }
        public bool ReadBoolean() { return Take(1)[0] != 0; }
        public ushort ReadUInt16() { return BinaryPrimitives.ReadUInt16LittleEndian(Take(2)); }
        public int ReadInt32() { return BinaryPrimitives.ReadInt32LittleEndian(Take(4)); }
        public uint ReadUInt32() { return BinaryPrimitives.ReadUInt32LittleEndian(Take(4)); }
        public long ReadInt64() { return BinaryPrimitives.ReadInt64LittleEndian(Take(8)); }
        public string ReadString() { return Encoding.UTF8.GetString(Take(ReadInt32())); }
    }

    public class NetOutgoingMessage : NetBuffer
    {
    }

    public enum NetIncomingMessageType
    {
        Data,
        /// <summary>Payload: the new NetConnectionStatus as a byte, then the reason string.</summary>
        StatusChanged,
    }

    public class NetIncomingMessage : NetBuffer
    {
        public NetIncomingMessageType MessageType { get; set; }
        public NetConnection SenderConnection { get; set; }
    }
}

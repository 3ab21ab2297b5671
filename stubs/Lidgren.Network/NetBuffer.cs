// Small working replacement for Lidgren.Network: message buffers, byte aligned, little-endian; a string is a 7-bit encoded byte count plus UTF-8.
using System;
using System.Buffers.Binary;
using System.Net;
using System.Text;

namespace Lidgren.Network
{
    public class NetBuffer
    {
        private byte[] m_data;
        private int m_length;
        private int m_position;

        internal NetBuffer()
        {
            m_data = new byte[32];
        }

        internal NetBuffer(byte[] data, int length)
        {
            m_data = data;
            m_length = length;
        }

        public byte[] Data
        {
            get { return m_data; }
        }

        public int LengthBytes
        {
            get { return m_length; }
        }

        public int PositionInBytes
        {
            get { return m_position; }
        }

        /// <summary>Read position in bits, as in Lidgren; always a whole byte here.</summary>
        public long Position
        {
            get { return m_position * 8L; }
            // A bit position that is not a multiple of 8 is rounded down to a whole byte here,
            // unlike Lidgren, which can read from any bit.
            set { m_position = (int)(value / 8); }
        }

        private Span<byte> Grow(int count)
        {
            if (m_length + count > m_data.Length)
            {
                Array.Resize(ref m_data, Math.Max(m_data.Length * 2, m_length + count));
            }
            var span = new Span<byte>(m_data, m_length, count);
            m_length += count;
            return span;
        }

        private ReadOnlySpan<byte> Take(int count)
        {
            if (count < 0 || m_position + count > m_length)
            {
                throw new InvalidOperationException("Reading past the end of the message");
            }
            var span = new ReadOnlySpan<byte>(m_data, m_position, count);
            m_position += count;
            return span;
        }

        public void Write(byte[] source)
        {
            Write(source, 0, source.Length);
        }

        public void Write(byte[] source, int offset, int count)
        {
            new ReadOnlySpan<byte>(source, offset, count).CopyTo(Grow(count));
        }

        public void Write(byte value)
        {
            Grow(1)[0] = value;
        }

        public void Write(short value)
        {
            BinaryPrimitives.WriteInt16LittleEndian(Grow(2), value);
        }

        public void Write(ushort value)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(Grow(2), value);
        }

        public void Write(int value)
        {
            BinaryPrimitives.WriteInt32LittleEndian(Grow(4), value);
        }

        public void Write(uint value)
        {
            BinaryPrimitives.WriteUInt32LittleEndian(Grow(4), value);
        }

        public void Write(long value)
        {
            BinaryPrimitives.WriteInt64LittleEndian(Grow(8), value);
        }

        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            uint count = (uint)bytes.Length;
            for (; count >= 0x80; count >>= 7)
            {
                Write((byte)(count | 0x80));
            }
            Write((byte)count);
            Write(bytes);
        }

        public byte ReadByte()
        {
            return Take(1)[0];
        }

        public byte[] ReadBytes(int count)
        {
            return Take(count).ToArray();
        }

        public short ReadInt16()
        {
            return BinaryPrimitives.ReadInt16LittleEndian(Take(2));
        }

        public ushort ReadUInt16()
        {
            return BinaryPrimitives.ReadUInt16LittleEndian(Take(2));
        }

        public int ReadInt32()
        {
            return BinaryPrimitives.ReadInt32LittleEndian(Take(4));
        }

        public uint ReadUInt32()
        {
            return BinaryPrimitives.ReadUInt32LittleEndian(Take(4));
        }

        public long ReadInt64()
        {
            return BinaryPrimitives.ReadInt64LittleEndian(Take(8));
        }

        public string ReadString()
        {
            int count = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = ReadByte();
                count |= (b & 0x7f) << shift;
                if (b < 0x80)
                {
                    break;
                }
            }
            return Encoding.UTF8.GetString(Take(count));
        }
    }

    public sealed class NetOutgoingMessage : NetBuffer
    {
        internal NetOutgoingMessage()
        {
        }
    }

    public sealed class NetIncomingMessage : NetBuffer
    {
        /// <summary>Copies what is left unread in the source, so Data starts with the payload.</summary>
        internal NetIncomingMessage(NetIncomingMessageType type, NetBuffer source)
            : base(new ReadOnlySpan<byte>(source.Data, source.PositionInBytes, source.LengthBytes - source.PositionInBytes).ToArray(),
                source.LengthBytes - source.PositionInBytes)
        {
            MessageType = type;
        }

        public NetIncomingMessageType MessageType { get; private set; }
        public NetConnection SenderConnection { get; internal set; }
        public IPEndPoint SenderEndPoint { get; internal set; }
        public NetDeliveryMethod DeliveryMethod { get; internal set; }
    }
}

/*
 * Wraps one network packet: a command number, a header and a protobuf payload object. It encodes
 * to and decodes from Lidgren messages or plain binary streams. Encoding serializes the payload
 * into a scratch stream first, so the header can carry its size, then writes header and payload.
 * Decoding reads the header, checks the size against the remaining bytes, looks up the payload
 * type registered for the command and deserializes it. Types are registered per command in a
 * static map, filled by the static constructor and by MessageAttribute. A headerless variant with
 * a 16-bit command is also provided.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using GameServer.Network.Protocol;
using ProtoBuf.Meta;
using Lidgren.Network;
using GameServer.ServerGameEngine.Network.Client.Utils;

namespace GameServer.ServerGameEngine.Network.Client
{
    public class NetMessage
    {
        private struct MessageTypeInfo
        {
            public Type MessageType;
            public TypeModel Serializer;
            public MessageTypeInfo(Type messageType, TypeModel serializer)
            {
                MessageType = messageType;
                Serializer = serializer;
            }
        }

        /// <summary>
        /// Static scratch streams shared by every instance and reused on each encode, so their
        /// contents are only valid until the next encoding call. The second holds the payload; the
        /// first holds header plus payload.
        /// </summary>
        private static MemoryStream _writeBuffer = new MemoryStream(1024 * 100);
        private static MemoryStream _writeBuffer2 = new MemoryStream(1024 * 100);

        public int Command;
        public PacketHeader Header;
        public object Message;
        public NetConnection Sender;

        public NetDeliveryMethod DeliveryMethod = NetDeliveryMethod.UnreliableSequenced;
        public int SequenceChannel;

        private static Dictionary<int, MessageTypeInfo> _messageCommandMaps = new Dictionary<int, MessageTypeInfo>();

        internal NetMessage(NetCommand cmd = default(NetCommand), NetConnection sender = null)
            : this((int)cmd, sender)
        {
        }

        public NetMessage(int cmd, NetConnection sender = null)
        {
            Command = cmd;
            Sender = sender;
        }

        /// <summary>
        /// Copies routing fields only; Message, Header and SequenceChannel start fresh.
        /// </summary>
        public NetMessage(NetMessage o)
        {
            Command = o.Command;
            Sender = o.Sender;
            DeliveryMethod = o.DeliveryMethod;
        }

        /// <summary>
        /// Command stays unset until FromMessage parses the header.
        /// </summary>
        public NetMessage(NetIncomingMessage msg)
        {
            Sender = msg.SenderConnection;
            DeliveryMethod = msg.DeliveryMethod;
        }

        /// <summary>
        /// Built-in commands map to the shared protobuf model; registering the same command again
        /// overwrites its entry.
        /// </summary>
        static NetMessage()
        {
            RegisterMessageType(NetCommand.NetCmdAddPlayerRsp, typeof(NetAddPlayerRsp));
            RegisterMessageType(NetCommand.NetCmdMoveSync, typeof(NetMoveMsg));
            RegisterMessageType(NetCommand.NetCmdObjectLeave, typeof(NetObjectLeaveMsg));
            RegisterMessageType(NetCommand.NetCmdObjectEnter, typeof(NetObjectEnterMsg));
        }

        /// <summary>
        /// Serializer for commands at or above NetCmdUserMsgStart; it must be set before such
        /// messages are encoded or decoded.
        /// </summary>
        public static TypeModel UserSerializer { get; set; }

        public void Reset(int cmd, NetConnection sender = null)
        {
            this.Command = cmd;
            this.Sender = sender;
            this.Message = null;
        }

        public void CopyReserved(NetMessage o)
        {
            Header.CopyReserved(o.Header);
        }

        /// <summary>
        /// Encodes into the shared buffer via ToBinBuff, then copies only the bytes written (up to
        /// Position, not the buffer's capacity) into the outgoing message.
        /// </summary>
        public bool ToMessage(NetOutgoingMessage msg)
        {
            _writeBuffer.SetLength(0);
            var writer = new BinaryWriter(_writeBuffer);

            ToBinBuff(writer);

            msg.Write(_writeBuffer.GetBuffer(), 0, (int)_writeBuffer.Position);
            return true;
        }

        /// <summary>
        /// The payload is serialized first because Header.Size must be written before it. A null
        /// Message gives size 0, and only the header is written.
        /// </summary>
        public bool ToBinBuff(BinaryWriter writer)
        {
            _writeBuffer2.SetLength(0);


            Header.Command = Command;
            var serializer = GetSerializerForCommand(Command);
            if (Message != null)
            {
                serializer.Serialize(_writeBuffer2, Message);
            }

            Header.Size = (int)_writeBuffer2.Position;
            Header.ToBinBuff(writer);
            if (Message != null)
            {
                writer.Write(_writeBuffer2.GetBuffer(), 0, (int)_writeBuffer2.Position);
            }
            return true;
        }

        /// <summary>
        /// Headerless format: the command truncated to 16 bits, then the payload with no length, so
        /// the reader must treat the rest of the stream as payload.
        /// </summary>
        public bool ToSimpleBinBuff(BinaryWriter writer)
        {
            _writeBuffer2.SetLength(0);

            writer.Write((UInt16)Command);
            var serializer = GetSerializerForCommand(Command);
            if (Message != null)
            {
                serializer.Serialize(_writeBuffer2, Message);
                writer.Write(_writeBuffer2.GetBuffer(), 0, (int)_writeBuffer2.Position);
            }
            return true;
        }

        /// <summary>
        /// Counterpart of ToSimpleBinBuff: everything after the 16-bit command is taken as the
        /// payload.
        /// </summary>
        public bool FromSimpleBuff(BinaryReader reader)
        {
            Command = reader.ReadUInt16();
            var length = reader.BaseStream.Length - reader.BaseStream.Position;
            return ParseMessage(Command, reader.ReadBytes((int)length));
        }

        /// <summary>
        /// Commands at or above NetCmdUserMsgStart use UserSerializer and lower ones use the shared
        /// protobuf model; the choice is made from the Command field.
        /// </summary>
        TypeModel GetSerializerForCommand(int command)
        {
            if (Command >= (int)NetCommand.NetCmdUserMsgStart)
            {
                return UserSerializer;
            }
            else
            {
                return ProtoUtils.GetProtoSerializer();
            }
        }

        public bool FromMessage(NetIncomingMessage msg)
        {
            var readBuffer = new MemoryStream(msg.Data, 0, msg.LengthBytes);
            var reader = new BinaryReader(readBuffer);

            return FromBinBuff(reader);
        }

        public bool FromBinBuff(BinaryReader reader)
        {
            if (!Header.FromBinBuff(reader))
            {
                Logger.LogError("packet header from buff failed, length too small");
                return false;
            }
            Command = Header.Command;
            return ParseMessage(Command, reader);
        }

        /// <summary>
        /// Refuses a declared payload size larger than the bytes left, so a truncated packet fails
        /// instead of being read short.
        /// </summary>
        private bool ParseMessage(int cmd, NetIncomingMessage msg)
        {
            var length = Header.Size;
            if (length > msg.LengthBytes - msg.PositionInBytes)
            {
                Logger.Log("length is not right");
                return false;
            }

            return ParseMessage(cmd, msg.ReadBytes(length));
        }

        /// <summary>
        /// Same size check against the stream's remaining length before reading exactly Header.Size
        /// bytes.
        /// </summary>
        private bool ParseMessage(int cmd, BinaryReader reader)
        {
            var length = Header.Size;
            if (length > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                Logger.Log("length is not right");
                return false;
            }

            return ParseMessage(cmd, reader.ReadBytes(length));
        }

        /// <summary>
        /// An unregistered command returns false and leaves Message unchanged. Otherwise a new
        /// instance of the registered type is deserialized from the bytes.
        /// </summary>
        private bool ParseMessage(int cmd, byte[] bytes)
        {
            var buffStream = new MemoryStream(bytes);
            MessageTypeInfo info;

            if (!_messageCommandMaps.TryGetValue(cmd, out info))
            {
                Logger.LogWarningFormat("Cmd:0x{0:X} not found", cmd);
                return false;
            }

            var serializer = GetSerializerForCommand(Command);
            Message = serializer.Deserialize(buffStream, null, info.MessageType);

            return true;
        }

        /// <summary>
        /// Returns null when no payload is set or the payload is of another type.
        /// </summary>
        public T GetMessage<T>() where T : class
        {
            return Message as T;
        }

        public T CreateMessage<T>() where T : new()
        {
            Message = new T();
            return (T)Message;
        }

        public void SetMessage(object message)
        {
            Message = message;
        }

        public void SetChannel(NetDeliveryMethod method, int sequenceChannel = 0)
        {
            this.DeliveryMethod = method;
            this.SequenceChannel = sequenceChannel;
        }

        /// <summary>
        /// Public registration path used by MessageAttribute; the serializer given is stored in the
        /// map and overwrites any earlier entry.
        /// </summary>
        public static void RegisterMessageType(int command, Type type, TypeModel serializer)
        {
            _messageCommandMaps[command] = new MessageTypeInfo(type, serializer);
        }

        static void RegisterMessageType(NetCommand command, Type type)
        {
            _messageCommandMaps[(int)command] = new MessageTypeInfo(type, ProtoUtils.GetProtoSerializer());
        }

        // 发送消息给接收者
        public static NetSendResult SendMessage(NetMessage message, NetConnection receiver)
        {
            var msg = receiver.Peer.CreateMessage();
            if (!message.ToMessage(msg))
            {
                Logger.LogWarningFormat("message to buf fail, command=0x{0:X}", message.Command);
                return NetSendResult.Dropped;
            }
            return receiver.SendMessage(msg, message.DeliveryMethod, message.SequenceChannel);
        }

        public static void SendUnconnectedMessage(NetMessage message, IPEndPoint endPoint, NetPeer peer)
        {
            var msg = peer.CreateMessage();
            if (!message.ToMessage(msg))
            {
                Logger.LogWarningFormat("message to buf fail, command=0x{0:X}", message.Command);
                return;
            }
            peer.SendUnconnectedMessage(msg, endPoint);
        }
    }
}

/*
 * Frames a message header for the wire: the public fields are copied into a protobuf
 * MessageHeader, serialized, and written as a 2-byte length followed by the protobuf bytes, either
 * into a Lidgren outgoing message or into a BinaryWriter. Reading reverses this, checking the
 * remaining length first and copying the decoded header back into the fields. The scratch streams
 * and the sequence counter are static, so every header shares them and each write reuses the same
 * buffers.
 */
using System.IO;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client.Utils;
using Lidgren.Network;
using ProtoBuf;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client {
    public struct PacketHeader {
        public int Command;
        public int Size;                
        public float CurrentTimeS;      // 当前发送的时间
        public uint NetId;              // 发送者netId (KEY)
        public string PlayerId;         // Emitter 身份ID
        public uint Seq;                // 消息流水号，客户端每次发送消息加1

        /// <summary>
        /// Byte size of the Int16 length prefix; both readers need at least this much left before
        /// reading it.
        /// </summary>
        private const int TotalSize = 2;

        /// <summary>
        /// Created lazily by ProtoHeader and replaced by each successful read; every write reuses
        /// it, so no new header object is made per send.
        /// </summary>
        private GameServer.Network.Protocol.MessageHeader _protoHeader;

        public GameServer.Network.Protocol.MessageHeader ProtoHeader {
            get {
                if (_protoHeader == null) {
                    _protoHeader = new GameServer.Network.Protocol.MessageHeader();
                }
                return _protoHeader;
            }
        }

        /// <summary>
        /// Static scratch streams shared by all headers: _writeBuffer holds the framed output of
        /// ToMessage, _writeBuffer2 holds the bare protobuf bytes inside ToBinBuff, and _readBuffer
        /// holds the bytes FromMessage deserializes.
        /// </summary>
        private static MemoryStream _writeBuffer = new MemoryStream(128);   
        private static MemoryStream _readBuffer = new MemoryStream(128);    
        private static MemoryStream _writeBuffer2 = new MemoryStream(128);

        /// <summary>
        /// Process-wide counter starting at 100; NextSeq hands out the current value and then
        /// increments, so the first header gets 100 and the next 101.
        /// </summary>
        private static uint _currentSeq = 100;

        private static uint NextSeq() {
            return _currentSeq++;
        }

        public void GenerateNewSeq() {
            Seq = NextSeq();
        }

        public bool ToMessage(NetOutgoingMessage msg) {
            // Clearing the length also resets Position to 0, so the header is framed from the
            // start of the shared buffer and only Position bytes are copied into msg.
            _writeBuffer.SetLength(0);
            BinaryWriter writer = new BinaryWriter(_writeBuffer);

            ToBinBuff(writer);
            msg.Write(_writeBuffer.GetBuffer(), 0, (int)_writeBuffer.Position);
            return true;
        }

        /// <summary>
        /// 将PacketHeader直接序列化为二进制buff格式
        /// </summary>
        public bool ToBinBuff(BinaryWriter writer) {
            var msg = ProtoHeader;
            msg.Command = Command;
            msg.Size = Size;
            msg.CurrentTimeS = CurrentTimeS;
            msg.NetId = NetId;
            msg.PlayerId = PlayerId;
            msg.Seq = Seq;

            // The protobuf bytes go to a second buffer first because their length has to be
            // written before them, and the writer may itself target _writeBuffer when called from
            // ToMessage.
            _writeBuffer2.SetLength(0);
            ProtoUtils.GetProtoSerializer().Serialize(_writeBuffer2, this._protoHeader);
            writer.Write((short) _writeBuffer2.Position);
            writer.Write(_writeBuffer2.GetBuffer(), 0, (int) _writeBuffer2.Position);
            return true;
        }

        public bool FromMessage(NetIncomingMessage msg) {
            if (TotalSize > (msg.LengthBytes - msg.PositionInBytes)) {
                return false;
            }

            // Size briefly holds the prefix length and is overwritten with the header's own Size
            // at the end; on the next false return these two bytes are already consumed.
            Size = msg.ReadInt16();

            if (Size > (msg.LengthBytes - msg.PositionInBytes)) {
                return false;
            }

            _readBuffer.Position = 0;
            _readBuffer.Write(msg.ReadBytes((int)Size), 0, Size);
            _readBuffer.Position = 0;
            // Trimming drops leftovers from an earlier, longer header: after a 40-byte header, a
            // 25-byte one written at position 0 would otherwise be followed by 15 stale bytes for
            // the deserializer.
            _readBuffer.SetLength(Size);
            _protoHeader = ProtoUtils.GetProtoSerializer().Deserialize(_readBuffer, null, typeof (MessageHeader)) as MessageHeader;

            Command = _protoHeader.Command;
            Size = _protoHeader.Size;
            CurrentTimeS = _protoHeader.CurrentTimeS;
            NetId = _protoHeader.NetId;
            PlayerId = _protoHeader.PlayerId;
            Seq = _protoHeader.Seq;

            return true;
        }

        public bool FromBinBuff(BinaryReader reader) {
            // The lengths come from BaseStream, so the reader's stream has to support Length and
            // Position.
            if (TotalSize > (reader.BaseStream.Length - reader.BaseStream.Position)) {
                return false;
            }

            short msgLen = reader.ReadInt16();

            if (msgLen > (reader.BaseStream.Length - reader.BaseStream.Position)) {
                return false;
            } 

            // A fresh stream per call, unlike the shared buffer in FromMessage.
            MemoryStream stream = new MemoryStream(reader.ReadBytes(msgLen), 0, msgLen);
            _protoHeader = ProtoUtils.GetProtoSerializer().Deserialize(stream, null, typeof (MessageHeader)) as MessageHeader;

            Command = _protoHeader.Command;
            Size = _protoHeader.Size;
            CurrentTimeS = _protoHeader.CurrentTimeS;
            NetId = _protoHeader.NetId;
            PlayerId = _protoHeader.PlayerId;
            Seq = _protoHeader.Seq;

            return true;
        }

        public void DebugTimeLog() {
            DebugTimeLog(ProtoHeader.DebugTimeList);
        }

        public static void DebugTimeLog(System.Collections.Generic.List<GameServer.Network.Protocol.DebugTime> debugTimeList) {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Prints one "key,value" line per entry with thousands grouping, e.g. 1234567 becomes
            // 1,234,567; an empty list logs nothing.
            if (debugTimeList.Count > 0) {
                foreach (GameServer.Network.Protocol.DebugTime debugTime in debugTimeList) {
                    stringBuilder.AppendFormat("{0},{1:##,###}\n", debugTime.Key, debugTime.Value);
                }
                UnityEngine.Debug.LogWarningFormat(stringBuilder.ToString());
            }        
        }

        public void CopyReserved(PacketHeader o) {
            // Only Seq is copied; all other fields of this header stay as they were.
            Seq = o.Seq;
        }

        public void AddDebugTime(string key, long timeMs) {
        }

    }
}

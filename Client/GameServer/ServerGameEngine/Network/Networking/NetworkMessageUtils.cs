/*
 * Packs a handler message into bytes as one little-endian uint, with NetId in the upper 24 bits
 * and HandlerId in the low 8, followed by Data, and unpacks the same layout.
 */
using System.IO;
using GameServer.Network.Protocol;

namespace GameServer.ServerGameEngine.Network.Networking {
    public static class NetworkMessageUtils {

        private static MemoryStream _memoryStream = new MemoryStream(10240);

        public static byte[] NetHandlerMessageToBytes(NetHandlerMessage handlerMessage) {
            _memoryStream.SetLength(0);
            var writer = new BinaryWriter(_memoryStream);
            // NetId 5 and HandlerId 3 give 0x503; NetId bits above the 24th are shifted out and
            // lost.
            uint tmp = (handlerMessage.NetId << 8) + (handlerMessage.HandlerId & 0xff);
            writer.Write(tmp);
            writer.Write(handlerMessage.Data);
            // ToArray returns a copy, so the next call can reuse the shared stream.
            return _memoryStream.ToArray();
        }

        public static NetHandlerMessage NetHandlerMessageFromBytes(byte[] buffer) {
            // Buffers too short for the packed id give null; everything after the first four bytes
            // becomes Data.
            if (buffer.Length < 4) {
                return null;
            }
            var memoryStream = new MemoryStream(buffer);
            var reader = new BinaryReader(memoryStream);
            uint tmp = reader.ReadUInt32();
            NetHandlerMessage msg = new NetHandlerMessage() {
                NetId = tmp >> 8,
                HandlerId = (tmp & 0xff),
                Data = reader.ReadBytes(buffer.Length - 4)
            };
            return msg;
        }
    }
}

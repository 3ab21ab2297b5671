/*
 * Frames protobuf messages for a binary stream as a 2-byte unsigned length followed by the encoded
 * bytes. ToBuffer encodes into one shared static MemoryStream and writes the prefix and payload;
 * FromBuffer reads the prefix, checks enough bytes remain, then decodes exactly that many. For
 * example, a 300-byte message is written as the ushort 300 then its 300 bytes.
 */
using System.IO;
using Assets.Code.Network;
using ProtoBuf;

namespace Assets.Code.Control
{
    public static class StaticBuffer
    {
        public static MemoryStream WriteBuffer = new MemoryStream(1024 * 100);
        public static T FromBuffer<T>(BinaryReader reader) where T : class
        {
            ushort length = reader.ReadUInt16();

            // Returns null instead of reading past the end when fewer bytes remain than the prefix
            // claims.
            if (reader.BaseStream.Length - reader.BaseStream.Position < length)
            {
                Logger.LogWarningFormat("length not right: {0}<{1}", reader.BaseStream.Length - reader.BaseStream.Position, length);
                return null;
            }

            var buffer = reader.ReadBytes(length);
            var stream = new MemoryStream(buffer);

            var data = ProtobufConvert.GetProtoSerializer().Deserialize(stream, null, typeof(T)) as T;
            return data;
        }

        public static void ToBuffer(BinaryWriter writer, object proto)
        {
            var stream = WriteBuffer;

            // The stream is shared by every call, so it is emptied before each write to drop bytes
            // left from the previous message.
            stream.SetLength(0);

            ProtobufConvert.GetProtoSerializer().Serialize(stream, proto);
            writer.Write((ushort)stream.Length);
            writer.Write(stream.ToArray());
        }
    }
}

/*
 * Converts Unity vectors, transforms and network objects into protocol message types, and frames
 * protobuf messages with a 16-bit length prefix for binary streams. One shared serializer handles
 * both directions, and every write reuses one static buffer.
 */
using System.IO;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using ProtoBuf.Meta;
using UnityEngine;

namespace Assets.Code.Network
{
  static class ProtobufConvert
  {
    public static ProtoVector2 Convert(Vector2 v)
    {
      return new ProtoVector2 {X = v.x, Y = v.y};
    }

    /// <summary>
    /// The z component is dropped.
    /// </summary>
    public static ProtoVector2 Convert(Vector3 v)
    {
      return new ProtoVector2 {X = v.x, Y = v.y};
    }

    /// <summary>
    /// Only the position is sent; rotation is always zero.
    /// </summary>
    public static ProtoTransform Convert(Transform o)
    {
      return new ProtoTransform
      {
        Position = Convert(o.position),
        RotationAngleRadius = 0,
      };
    }

    /// <summary>
    /// Returns a nullable so that a missing message vector maps to null instead of a zero vector.
    /// </summary>
    public static Vector2? Convert(this ProtoVector2 v)
    {
      if (v == null)
      {
        return null;
      }

      return new Vector2(v.X, v.Y);
    }

    public static ProtoGameObject Convert(LidgrenGameObject o)
    {
      return new ProtoGameObject
      {
        NetId = o.Id,
        Transform = Convert(o.transform)
      };
    }

    public static TestGame.Protocol.MyProtobufSerializer GetProtoSerializer()
    {
      return _protoBuff;
    }


    private static MemoryStream _writeBuffer = new MemoryStream(10 * 1024);
    private static TestGame.Protocol.MyProtobufSerializer _protoBuff = new TestGame.Protocol.MyProtobufSerializer();

    public static void ProtoToBinBuff<T>(BinaryWriter writer, T message)
    {
      // SetLength(0) also moves Position back to 0, so Position after serializing equals the
      // message size.
      _writeBuffer.SetLength(0);

      _protoBuff.Serialize(_writeBuffer, message);

      // Example: a 40-byte message writes the short 40 and then those 40 bytes; GetBuffer may
      // return a longer array, hence the explicit count.
      writer.Write((short) _writeBuffer.Position);
      writer.Write(_writeBuffer.GetBuffer(), 0, (int) _writeBuffer.Position);
    }

    public static T ProtoFromBinBuff<T>(BinaryReader reader)
    {
      // Mirrors the writer: reads the short length, takes that many bytes, and deserializes them
      // as T.
      var len = reader.ReadInt16();
      var stream = new MemoryStream(reader.ReadBytes(len));

      return (T)_protoBuff.Deserialize(stream, null, typeof(T));
    }
  }
}

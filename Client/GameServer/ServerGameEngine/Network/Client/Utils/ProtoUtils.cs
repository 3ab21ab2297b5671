/*
 * Holds shared protobuf helpers: the fixed-point scales for sending positions and rotations as
 * integers, conversions from Unity vectors, transforms and game objects to protocol types and
 * back, and length-prefixed serialization through one shared ServerProtobufSerializer. Writes
 * reuse a single static buffer, and the framing of a 2-byte length followed by protobuf bytes
 * matches PacketHeader.ToBinBuff.
 */
using System;
using System.IO;
using GameServer.Network.Protocol;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client.Utils {
    public static class ProtoUtils {
        /// <summary>
        /// The defaults agree, since 2 fraction digits give base 100; change them only through the
        /// properties, which keep each base equal to 10 to the power of its digits.
        /// </summary>
        private static int _fractionDigitPosition = 2;
        private static int _fractionDigitRotation = 2;

        private static int _basePosition = 100;
        private static int _baseRotation = 100;

        public static int FractionDigitPosition {
            get { return _fractionDigitPosition; }
            set { _fractionDigitPosition = value;
                // Setting 3 makes BasePosition 1000, so 1.2345 is sent as 1234.
                _basePosition = (int) Math.Pow(10, value);
            }
        }

        public static int FractionDigitRotation {
            get { return _fractionDigitRotation; }
            set { _fractionDigitRotation = value;
                _baseRotation = (int) Math.Pow(10, value);
            }
        }

        public static int BasePosition {
            get { return _basePosition; }
        }

        public static int BaseRotation {
            get { return _baseRotation; }
        }

        #region Unity

        private static MemoryStream _writeBuffer = new MemoryStream(10240);
        private static ServerProtobufSerializer _protoBuff = new ServerProtobufSerializer();


        public static int FloatApproximateTo(float value, int baseNum) {
            // The cast truncates toward zero: 1.239 with base 100 gives 123, and -1.239 gives
            // -123.
            return (int)(value * baseNum);
        }

        public static float FloatApproximateFrom(this int value, int baseNum) {
            // Inverse of FloatApproximateTo up to the dropped digits: 123 with base 100 returns
            // 1.23.
            return (float)value / baseNum;
        }

        public static ProtoVector2 Convert(UnityEngine.Vector2 v) {
            return new ProtoVector2() { X = v.x, Y = v.y };
        }

        public static ProtoVector2 Convert(UnityEngine.Vector3 v) {
            // The z component is dropped.
            return new ProtoVector2() { X = v.x, Y = v.y };
        }

        public static ProtoTransform Convert(UnityEngine.Transform o) {
            // Only position x and y are taken; rotation is always sent as 0.
            return new ProtoTransform() { Position = ProtoUtils.Convert(o.position), RotationAngleRadius = 0 };
        }

        public static ProtoGameObject Convert(LidgrenGameObject o) {
            ProtoGameObject protoGameObject = new ProtoGameObject() {
                NetId = o.Id,
                Transform = ProtoUtils.Convert(o.transform)
            };
            return protoGameObject;
        }

        public static UnityEngine.Vector2? Convert(this ProtoVector2 v) {
            // A null field gives null rather than a zero vector.
            if (v == null) {
                return null;
            }
            return new UnityEngine.Vector2(v.X, v.Y);
        }

        public static UnityEngine.Vector2? Convert(this ProtoVector2Approximation v, int baseNum) {
            if (v == null) {
                return null;
            }
            return new UnityEngine.Vector2(FloatApproximateFrom(v.X, baseNum), FloatApproximateFrom(v.Y, baseNum));
        }

        public static ServerProtobufSerializer GetProtoSerializer() {
            return _protoBuff;
        }

        public static void ProtoToBinBuff<T>(BinaryWriter writer, T message) {
            // The shared buffer starts at 10240 bytes and grows as needed; its Position after
            // serializing is the payload length written as the Int16 prefix.
            _writeBuffer.SetLength(0);
            GetProtoSerializer().Serialize(_writeBuffer, message);
            writer.Write((short)_writeBuffer.Position);
            writer.Write(_writeBuffer.GetBuffer(), 0, (int)_writeBuffer.Position);
        }

        public static T ProtoFromBinBuff<T>(BinaryReader reader) {
            // Reads the Int16 prefix, then exactly that many bytes, and deserializes them as T.
            var msgLen = reader.ReadInt16();
            MemoryStream readBuffer = new MemoryStream(reader.ReadBytes(msgLen));
            return (T)GetProtoSerializer().Deserialize(readBuffer, null, typeof(T));
        }

        #endregion
    }
}

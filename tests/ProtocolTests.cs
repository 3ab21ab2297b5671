/*
 * Checks the two protobuf type models that the client and the server use. Values must survive a
 * write and a read, and fields at their defaults must be left off the wire. Unknown fields that
 * are read in must be written back unchanged, and an enum value or a list element type that the
 * model does not know must make it throw. Bytes writes a value with one model, and RoundTrip reads
 * those bytes back with the same model, so each test pairs a message type with its own model.
 */
using System;
using System.IO;
using GameServer.Network.Protocol;
using MeltaLin.Protocol;
using ProtoBuf;
using ProtoBuf.Meta;
using TestGame.Protocol;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Each test uses Client for MeltaLin messages and Server for GameServer.Network.Protocol
        /// messages; both static fields are shared by all tests and are only read.
        /// </summary>
        static readonly TypeModel Client = new MyProtobufSerializer();
        static readonly TypeModel Server = new ServerProtobufSerializer();

        static byte[] Bytes(TypeModel model, object value)
        {
            var ms = new MemoryStream();
            model.Serialize(ms, value);
            return ms.ToArray();
        }

        static T RoundTrip<T>(TypeModel model, T value)
        {
            // Passing null as the existing instance makes the model build a new T, so the result
            // is a separate object read from the bytes.
            return (T)model.Deserialize(new MemoryStream(Bytes(model, value)), null, typeof(T));
        }

        [Fact]
        public void MeltaLinMessagesRoundTrip()
        {
            var join = RoundTrip(Client, new JoinGameReq { PlayerId = "p-1", Mode = JoinGameReq.GameMode.GuideLevel });
            Assert.Equal("p-1", join.PlayerId);
            Assert.Equal(JoinGameReq.GameMode.GuideLevel, join.Mode);

            var state = new PlayerStateSyncProto { CurrentState = 3, HeartLeftCount = 2, ComboLeftTime = 1.5f, Level = 4 };
            state.ThrowingObjectNetIdList.AddRange(new[] { 7, 9 });
            state.BuffObjectList.Add(new BuffObjectProto { Type = 5, BuffLifeTime = 2.5f });
            var back = RoundTrip(Client, state);
            Assert.Equal(new[] { 7, 9 }, back.ThrowingObjectNetIdList);
            Assert.Equal(5, back.BuffObjectList[0].Type);
            Assert.Equal(2.5f, back.BuffObjectList[0].BuffLifeTime);
            // One tuple compare checks the four scalars; 1.5f and 2.5f are exact in binary, so
            // plain float equality holds.
            Assert.Equal((3, 2, 1.5f, 4), (back.CurrentState, back.HeartLeftCount, back.ComboLeftTime, back.Level));
        }

        [Fact]
        public void NetworkMessagesRoundTrip()
        {
            var header = RoundTrip(Server, new MessageHeader { Command = 4096, Size = 12, NetId = 3, PlayerId = "p", Seq = 8 });
            // The u suffixes give the expected tuple the same element types as NetId and Seq,
            // which the generic Assert.Equal needs to compare the two tuples.
            Assert.Equal((4096, 12, 3u, "p", 8u), (header.Command, header.Size, header.NetId, header.PlayerId, header.Seq));

            var spawn = new NetSpawnMessage();
            spawn.SpawnList.Add(new NetSpawnObject { NetId = 1, PrefabId = 1, IsPlayer = true, Position = new GameServer.Network.Protocol.ProtoVector2 { X = 2, Y = -3 } });
            // The second object leaves IsPlayer and Position unset, so the list mixes a full
            // element with a sparse one.
            spawn.SpawnList.Add(new NetSpawnObject { NetId = 2, PrefabId = 2001 });
            var back = RoundTrip(Server, spawn);
            Assert.Equal(2, back.SpawnList.Count);
            Assert.True(back.SpawnList[0].IsPlayer);
            Assert.Equal(-3f, back.SpawnList[0].Position.Y);
            Assert.Equal(2001u, back.SpawnList[1].PrefabId);
        }

        [Fact]
        public void DefaultValuesAreNotWritten()
        {
            // With every field at its default, the header writes no bytes at all.
            Assert.Empty(Bytes(Server, new MessageHeader()));
            // A protobuf tag byte is the field number times 8 plus the wire type, so 0x10 is field
            // 2 as a varint, followed by its value 5; only Size is written.
            Assert.Equal(new byte[] { 0x10, 0x05 }, Bytes(Server, new MessageHeader { Size = 5, PlayerId = "" }));
            // Normal is the declared default of Mode and is skipped.
            Assert.Equal(new byte[] { 0x0A, 0x01, 0x61 }, Bytes(Client, new JoinGameReq { PlayerId = "a", Mode = JoinGameReq.GameMode.Normal }));
        }

        [Fact]
        public void UnknownFieldsAreKeptAndWrittenBack()
        {
            // Field 2 (Size = 5), then an unknown field 20 (varint 7).
            var wire = new byte[] { 0x10, 0x05, 0xA0, 0x01, 0x07 };
            // Field 20 gives the tag 20 * 8 = 160, which needs two varint bytes: 0xA0 0x01.
            var header = (MessageHeader)Server.Deserialize(new MemoryStream(wire), null, typeof(MessageHeader));
            Assert.Equal(5, header.Size);
            // Writing the header back must give the same five bytes, so the unknown field was kept
            // and placed after Size.
            Assert.Equal(wire, Bytes(Server, header));

            // JoinGameReq keeps unknown fields as well, here with no known field in the input.
            var join = (JoinGameReq)Client.Deserialize(new MemoryStream(new byte[] { 0xA0, 0x01, 0x07 }), null, typeof(JoinGameReq));
            Assert.Equal(new byte[] { 0xA0, 0x01, 0x07 }, Bytes(Client, join));
        }

        [Fact]
        public void UnnamedEnumValueThrows()
        {
            // Writing an enum value that has no declared name must throw rather than put 9 on the
            // wire.
            Assert.ThrowsAny<Exception>(() => Bytes(Client, new JoinGameReq { Mode = (JoinGameReq.GameMode)9 }));
            // Mode = 9 on the wire.
            Assert.ThrowsAny<Exception>(() => Client.Deserialize(new MemoryStream(new byte[] { 0x10, 0x09 }), null, typeof(JoinGameReq)));
        }

        /// <summary>
        /// A type derived from NetSpawnObject, of which the model has no entry.
        /// </summary>
        class SpawnObjectSubclass : NetSpawnObject { }

        [Fact]
        public void SubclassIsRejected()
        {
            var spawn = new NetSpawnMessage();
            spawn.SpawnList.Add(new SpawnObjectSubclass { NetId = 1 });
            // Writing a list that holds the derived type must throw.
            Assert.ThrowsAny<Exception>(() => Bytes(Server, spawn));
        }
    }
}

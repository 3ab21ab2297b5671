/*
 * Tests the client network layer against a loopback Lidgren NetServer that each test instance
 * starts and shuts down. They cover the byte framing, dispatch of received commands and handler
 * data to spawned objects, the disconnect prompt, and the rank request and its replies. Manager
 * builds a NetworkManager component aimed at the server's port. Connect then calls InitNetwork,
 * waits for the client's connection event and stores the server's single connection in _peer,
 * which Send writes to. So Manager must run before Connect, and Connect before Send or Probe.
 * Tests pump the engine with EngineHost.RunUntil, Frame and RunFor so the client receives and
 * dispatches between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Assets.Code.Control;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network;
using GameServer.ServerGameEngine.Network.Client;
using GameServer.ServerGameEngine.Network.Client.Utils;
using GameServer.ServerGameEngine.Network.Networking;
using Lidgren.Network;
using MeltaLin.Protocol;
using MeltaLin.Protocol.RankServer;
using ProtoBuf.Meta;
using SmartLocalization;
using TestGame.Protocol;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Vec = GameServer.Network.Protocol.ProtoVector2;

namespace Tests
{
    /// <summary>A networked component as the game's handlers are: a handler id and a [Message] method.</summary>
    public class NetProbe : LidgrenNetworkBehaviour
    {
        /// <summary>
        /// Handler data addressed to this id on a spawned probe reaches OnGameFinish; a test uses
        /// Id + 1 as a handler id the probe lacks.
        /// </summary>
        public const uint Id = (uint)HandlerId.HandlerControll;
        /// <summary>
        /// Holds each parsed reply in arrival order; tests read it only after pumping frames.
        /// </summary>
        public readonly List<GameFinishRsp> Got = new List<GameFinishRsp>();

        protected override uint MyHandlerId()
        {
            return Id;
        }

        /// <summary>
        /// Binds EGameFinishRsp with body type GameFinishRsp to this method, so GetMessage can cast
        /// the parsed body.
        /// </summary>
        [Message((int)ControllerMsg.EGameFinishRsp, typeof(GameFinishRsp))]
        private void OnGameFinish(NetMessage msg)
        {
            Got.Add(msg.GetMessage<GameFinishRsp>());
        }
    }

    /// <summary>The client's network layer against a loopback Lidgren peer of the test's own.</summary>
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// The spawn handler is registered under this prefab id, and spawn entries carry it to get
        /// probe objects.
        /// </summary>
        private const uint ProbePrefab = 900;
        private const int Unknown = 0x6F00; // no type is registered for it
        private readonly NetServer _server;
        private NetworkManager _net;
        private NetConnection _peer;

        static NetworkTests()
        {
            // As in the game: the manager's static constructor sets the body serializer and its types.
            RuntimeHelpers.RunClassConstructor(typeof(NetworkManager).TypeHandle);
        }

        public NetworkTests()
        {
            // xUnit builds a new instance per test, so every test starts from a reset world and a
            // fresh server.
            TestWorld.Reset();
            var config = new NetPeerConfiguration("game");
            // Needed by the rank test: the rank request is sent without a connection, so it
            // arrives as UnconnectedData.
            config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
            // No port is set; Manager reads the bound port from _server.Port after Start.
            _server = new NetServer(config);
            _server.Start();
        }

        public void Dispose()
        {
            // Null-conditional because the framing tests never create a manager and the rank test
            // never calls InitNetwork.
            _net?.Client?.ShutDown();
            _net?.ClientForRank.Client?.Shutdown("bye");
            _server.Shutdown("bye");
        }

        [Fact]
        public void AMessageGoesToBytesAndBackThroughTheFraming()
        {
            // Each body is checked against the serializer that writes it: MyProtobufSerializer for
            // JoinGameRsp, ProtoUtils' serializer for NetAddPlayerRsp.
            var join = RoundTrip(new NetMessage((int)Command.CmdJoinGameRsp)
            {
                Message = new JoinGameRsp { ErrorCode = 3, Info = new LevelInfo { LevelName = "Level1", GameId = 77 } }
            }, new MyProtobufSerializer()).GetMessage<JoinGameRsp>();
            Assert.Equal((3, "Level1", 77u), (join.ErrorCode, join.Info.LevelName, join.Info.GameId));
            var add = RoundTrip(new NetMessage((int)NetCommand.AddPlayerResponse)
            {
                Message = new NetAddPlayerRsp { PlayerObject = new NetSpawnObject { NetId = 9, PrefabId = 1, IsPlayer = true, Position = new Vec { X = 1.5f } } }
            }, ProtoUtils.GetProtoSerializer()).GetMessage<NetAddPlayerRsp>().PlayerObject;
            Assert.Equal((9u, 1u, true, 1.5f), (add.NetId, add.PrefabId, add.IsPlayer, add.Position.X));
        }

        [Fact]
        public void ReceivedMessagesReachTheirHandlersAndHandlerMessagesTheirBehaviour()
        {
            Manager();
            Connect();
            // The object gets LidgrenGameObject and NetProbe, so Probe(netId) can find it through
            // GetNetworkObject.
            LidgrenGameObject.RegisterSpawnHandler(ProbePrefab, (position, prefabId) =>
            {
                var go = new GameObject("Probe");
                go.AddComponent<LidgrenGameObject>();
                go.AddComponent<NetProbe>();
                return go;
            });
            var spawn = new NetSpawnMessage();
            spawn.SpawnList.Add(new NetSpawnObject { NetId = 11, PrefabId = ProbePrefab, Position = new Vec() });
            spawn.SpawnList.Add(new NetSpawnObject { NetId = 12, PrefabId = ProbePrefab, Position = new Vec() });
            // Spawn goes first on the same ReliableOrdered connection, so objects 11 and 12 exist
            // before the handler data arrives.
            Send((int)NetCommand.Spawn, spawn);
            var update = new NetCommandMessage { Command = NetCommand.UDPUpdate };
            // The only valid entry: object 12, the probe's handler id, score 12. The next two must
            // be skipped without blocking it.
            update.HandlerData.Add(HandlerData(12, NetProbe.Id, 12));
            update.HandlerData.Add(HandlerData(11, NetProbe.Id + 1, 99)); // object 11 has no such handler
            update.HandlerData.Add(HandlerData(13, NetProbe.Id, 99)); // no object 13
            Send((int)NetCommand.UDPUpdate, update);
            Assert.True(EngineHost.RunUntil(() => Probe(12)?.Got.Count > 0, 5));
            // One extra frame, so a second delivery would show up before Single checks there was
            // exactly one.
            EngineHost.Frame();
            Assert.Equal(12, Probe(12).Got.Single().InfoList.Single().Score);
            // Probe 11 exists but got nothing, because its entry named handler Id + 1.
            Assert.Empty(Probe(11).Got);
        }

        [Fact]
        public void InitNetworkConnectsToThePeerAndMessagesGoBothWays()
        {
            Manager();
            var statuses = new List<NetConnectionStatus>();
            int pinged = -1;
            _net.OnPingEvent += t => pinged = t;
            _net.InitNetwork();
            // Subscribed after InitNetwork; the status change is dispatched during the frames
            // RunUntil pumps, as Connect also relies on.
            _net.Client.OnNetworkConnectionEvent += c => statuses.Add(c.Status);
            Assert.True(EngineHost.RunUntil(() => statuses.Contains(NetConnectionStatus.Connected), 10));
            _peer = _server.Connections.Single();
            _net.SendPing();
            NetIncomingMessage im = null;
            // Received drops status messages, so the first Data message read is the client's ping.
            Assert.True(EngineHost.RunUntil(() => (im = Received(NetIncomingMessageType.Data)) != null, 5));
            var ping = new NetMessage(im);
            // FromMessage parses header and body from the incoming message and returns true on
            // success.
            Assert.True(ping.FromMessage(im));
            Assert.Equal((int)Command.CmdPingMessage, ping.Command);
            Assert.IsType<PingMessage>(ping.Message);
            // The peer's echo reaches the manager's ping handler.
            Send(ping.Command, new PingMessage { ClientTimeMs = 4321 });
            Assert.True(EngineHost.RunUntil(() => pinged == 4321, 5));
        }

        [Fact]
        public void AnUnregisteredCommandFailsToParseAndIsDispatchedWithoutAMessage()
        {
            var parsed = new NetMessage(0);
            // Parsing fails for a command with no registered type, but the command is still set
            // and Message stays null.
            Assert.False(parsed.FromBinBuff(Reader(Bytes(new NetMessage(Unknown) { Message = new PingMessage { ClientTimeMs = 1 } }))));
            Assert.Equal(Unknown, parsed.Command);
            Assert.Null(parsed.Message);
            // A body shorter than its header says is refused too.
            var ping = Bytes(new NetMessage((int)Command.CmdPingMessage) { Message = new PingMessage { ClientTimeMs = 1 } });
            Assert.False(new NetMessage(0).FromBinBuff(Reader(ping.Take(ping.Length - 1).ToArray())));
            // Received: a handler registered for it gets no message, one without a handler is
            // skipped, and what follows is still dispatched.
            Manager();
            Connect();
            var got = new List<NetMessage>();
            int pinged = -1;
            // This handler receives the Unknown message with a null Message.
            _net.Client.RegisterMessage(Unknown, got.Add);
            _net.OnPingEvent += t => pinged = t;
            Send(Unknown, new PingMessage { ClientTimeMs = 1 });
            // No handler and no body; the ping that follows shows dispatch carries on past it.
            Send(Unknown + 1, null);
            Send((int)Command.CmdPingMessage, new PingMessage { ClientTimeMs = 7 });
            // Messages are ReliableOrdered, so once ping 7 is handled the two before it have been
            // processed.
            Assert.True(EngineHost.RunUntil(() => pinged == 7, 5));
            Assert.Null(got.Single().Message);
        }

        [Fact]
        public void LosingTheConnectionPromptsOnlyWhenABattleStarted()
        {
            // Registers both components with the scene so FindObjectOfType and
            // BattleStatsManager.Instance resolve after the load.
            SceneManager.RegisterScene("NetworkTests", typeof(ModalPanel), typeof(BattleStatsManager));
            SceneManager.LoadScene("NetworkTests");
            EngineHost.Frame();
            Manager();
            var modal = Object.FindObjectOfType<ModalPanel>();
            // The localized title the prompt shows; the check compares it with the modal's
            // question text.
            var lost = LanguageManager.Instance.GetTextValue("ModelChoiceTitle5");
            int drops = 0;
            void OnDrop(NetConnection c)
            {
                // Counts only Disconnected events, so the connect event of each pass is ignored.
                drops += c.Status == NetConnectionStatus.Disconnected ? 1 : 0;
            }
            // Pass false then true, reconnecting on the same manager each time.
            foreach (bool started in new[] { false, true })
            {
                BattleStatsManager.Instance.BattleStarted = started;
                Connect();
                // Remove before add leaves at most one subscription across both passes, so each
                // drop counts once.
                _net.Client.OnNetworkConnectionEvent -= OnDrop;
                _net.Client.OnNetworkConnectionEvent += OnDrop;
                // Taken before the disconnect: the previous total plus this pass's one drop.
                int expected = drops + 1;
                _peer.Disconnect("gone");
                Assert.True(EngineHost.RunUntil(() => drops == expected, 5));
                Assert.Equal(started, modal.question.text == lost);
            }
        }

        [Fact]
        public void TheRankReplyReachesTheCallbackOnlyWithTheRequestSeq()
        {
            Manager();
            var counts = new List<int>();
            _net.OnGlobalRankListUpdate += r => counts.Add(r.PlayerCount);
            // No Connect here; the request goes unconnected, so it is read as UnconnectedData.
            _net.SendGetPlayerRank(3, 10);
            NetIncomingMessage im = null;
            Assert.True(EngineHost.RunUntil(() => (im = Received(NetIncomingMessageType.UnconnectedData)) != null, 5));
            var header = new PacketHeader();
            Assert.True(header.FromMessage(im));
            // header.Size gives the body length to read after the header.
            var req = (GetRankListReq)new MyProtobufSerializer().Deserialize(new MemoryStream(im.ReadBytes(header.Size)), null, typeof(GetRankListReq));
            // The request's header carries the reply command, which the replies below reuse.
            Assert.Equal(((int)Command.CmdGetRankListRsp, 3, 10), (header.Command, req.StartIndex, req.Num));
            // A repeated reply to the same request is not delivered again.
            foreach (var (seq, count) in new[] { (header.Seq + 1, 1), (header.Seq, 2), (header.Seq, 3) })
            {
                var reply = new NetMessage(header.Command) { Message = new RankListRsp { PlayerCount = count } };
                reply.Header.Seq = seq;
                NetMessage.SendUnconnectedMessage(reply, im.SenderEndPoint, _server);
            }
            Assert.True(EngineHost.RunUntil(() => counts.Count > 0, 5));
            // Extra time, so a late duplicate would arrive before the final assert.
            EngineHost.RunFor(0.1f);
            Assert.Equal(new[] { 2 }, counts);
        }

        /// <summary>A network manager pointed at the test's peer, started (its rank client) by a frame.</summary>
        private void Manager()
        {
            _net = new GameObject("NetworkManager").AddComponent<NetworkManager>();
            // Aimed at the loopback server before the frame that starts the component.
            _net.Host = IPAddress.Loopback.ToString();
            _net.Port = _server.Port;
            EngineHost.Frame();
        }

        /// <summary>Connects the manager's client; returns once the client has handled the connect.</summary>
        private void Connect()
        {
            bool connected = false;
            _net.InitNetwork();
            // Any connection event counts, the first one included.
            _net.Client.OnNetworkConnectionEvent += c => connected = true;
            Assert.True(EngineHost.RunUntil(() => connected, 10));
            // Single requires the server to hold exactly one connection, which Send then targets.
            _peer = _server.Connections.Single();
        }

        private NetProbe Probe(uint netId)
        {
            var obj = _net.Client.GetNetworkObject(netId);
            // Null while no object has that net id, which lets RunUntil poll before the spawn is
            // handled.
            return obj == null ? null : obj.GetComponent<NetProbe>();
        }

        /// <summary>The next message of that type the peer received (others are dropped).</summary>
        private NetIncomingMessage Received(NetIncomingMessageType type)
        {
            NetIncomingMessage im;
            // Reads until a message of that type or an empty queue; others are discarded, and null
            // lets RunUntil try again.
            while ((im = _server.ReadMessage()) != null && im.MessageType != type)
            {
            }
            return im;
        }

        private void Send(int command, object body)
        {
            var om = _server.CreateMessage();
            // ToMessage writes the framed command and body; the body is null in one test.
            new NetMessage(command) { Message = body }.ToMessage(om);
            // ReliableOrdered keeps each test's sends in their call order.
            _server.SendMessage(om, _peer, NetDeliveryMethod.ReliableOrdered);
        }

        private static byte[] HandlerData(uint netId, uint handlerId, int score)
        {
            var finish = new GameFinishRsp();
            finish.InfoList.Add(new PlayerFinishInfo { Score = score });
            var ms = new MemoryStream();
            // The probe's payload is written with ToSimpleBinBuff, then wrapped with the target
            // net id and handler id.
            new NetMessage((int)ControllerMsg.EGameFinishRsp) { Message = finish }.ToSimpleBinBuff(new BinaryWriter(ms));
            return NetworkMessageUtils.NetHandlerMessageToBytes(new NetHandlerMessage { NetId = netId, HandlerId = handlerId, Data = ms.ToArray() });
        }

        /// <summary>To bytes and back; the bytes are an int16 header length, the header, and the body as bodySerializer writes it.</summary>
        private static NetMessage RoundTrip(NetMessage msg, TypeModel bodySerializer)
        {
            msg.Header.NetId = 5;
            msg.Header.PlayerId = "player";
            // NetId, PlayerId and a fresh Seq are set so the round trip can check each survives.
            msg.Header.GenerateNewSeq();
            var bytes = Bytes(msg);
            var body = new MemoryStream();
            bodySerializer.Serialize(body, msg.Message);
            // Example: if the leading int16 is 20, the body starts at byte 22, and the rest must
            // equal the serializer's output.
            Assert.Equal(body.ToArray(), bytes.Skip(2 + BitConverter.ToInt16(bytes, 0)).ToArray());
            var back = new NetMessage(0);
            Assert.True(back.FromBinBuff(Reader(bytes)));
            // Header.Size must equal the body's byte length.
            Assert.Equal((msg.Command, (int)body.Length, 5u, "player", msg.Header.Seq),
                (back.Command, back.Header.Size, back.Header.NetId, back.Header.PlayerId, back.Header.Seq));
            return back;
        }

        private static byte[] Bytes(NetMessage msg)
        {
            var ms = new MemoryStream();
            msg.ToBinBuff(new BinaryWriter(ms));
            return ms.ToArray();
        }

        private static BinaryReader Reader(byte[] bytes)
        {
            return new BinaryReader(new MemoryStream(bytes));
        }
    }
}

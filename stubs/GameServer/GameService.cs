// Stand-in for the game server: a Lidgren peer (app id "game") that answers what the client waits
// for. It is not the game: one hero per connection (spawned on the other connections too) moves
// along the last joystick direction, skills are always ready, and the battle ends when its time
// is up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer.Network.Protocol;
using Lidgren.Network;
using Logos.Utility;
using MeltaLin.Protocol;
using MeltaLin.Protocol.RankServer;
using ProtoBuf.Meta;
using TestGame.Protocol;

namespace GameServerStandIn
{
    public class GameService : IDisposable
    {
        // The client's network-layer commands (GameServer.Network.Protocol.NetCommand) and the
        // ids its handlers and prefabs are registered under.
        private const int SnapshotCommand = 5;
        public const uint HeroPrefabId = 1;
        public const uint ControllerPrefabId = 2;
        public const uint HeroHandlerId = 65;
        public const uint TransformHandlerId = 1;
        public const uint ControllerHandlerId = 2;
        public const uint ItemPhysicHandlerId = 3;

        private static readonly TypeModel NetSerializer = new ServerProtobufSerializer();
        private static readonly TypeModel GameSerializer = new MyProtobufSerializer();

        private class Player
        {
            public NetConnection Connection;
            public string PlayerId = "";
            public uint HeroNetId;
            public uint ControllerNetId;
            public byte[] CreateInfo;
            public string Name = "";
            public float X, Y, DirX, DirY;
            public uint Frame;
            public int Score;
            public DateTime FinishAt;
            public bool Finished;
        }

        private readonly ServerSettings _settings;
        private readonly Dictionary<NetConnection, Player> _players = new Dictionary<NetConnection, Player>();
        // Each player's best score, under the name it played that score with.
        private readonly Dictionary<string, PlayerScoreInfo> _bestScores = new Dictionary<string, PlayerScoreInfo>();
        private NetServer _server;
        private Thread _thread;
        private volatile bool _running;
        private uint _nextNetId = 1;
        private uint _gameId;
        private DateTime _nextRankUpdate;

        public GameService(ServerSettings settings)
        {
            _settings = settings;
        }

        public void Start()
        {
            var config = new NetPeerConfiguration("game") { Port = _settings.GamePort };
            config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
            _server = new NetServer(config);
            _server.Start();
            _running = true;
            _thread = new Thread(Run) { IsBackground = true, Name = "game" };
            _thread.Start();
        }

        private void Run()
        {
            var interval = TimeSpan.FromMilliseconds(_settings.SnapshotIntervalMs);
            var nextTick = DateTime.UtcNow;
            while (_running)
            {
                NetIncomingMessage im;
                while ((im = _server.ReadMessage()) != null)
                {
                    try
                    {
                        Receive(im);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("server stand-in: bad message: " + e.Message);
                    }
                }
                if (DateTime.UtcNow >= nextTick)
                {
                    Tick((float)interval.TotalSeconds);
                    nextTick = DateTime.UtcNow + interval;
                }
                _server.MessageReceivedEvent.WaitOne(5);
            }
        }

        private void Receive(NetIncomingMessage im)
        {
            switch (im.MessageType)
            {
                case NetIncomingMessageType.StatusChanged:
                    var status = (NetConnectionStatus)im.ReadByte();
                    if (status == NetConnectionStatus.Connected)
                    {
                        _players[im.SenderConnection] = new Player { Connection = im.SenderConnection };
                    }
                    else if (status == NetConnectionStatus.Disconnected)
                    {
                        _players.Remove(im.SenderConnection);
                    }
                    break;
                case NetIncomingMessageType.Data:
                    Player player;
                    if (_players.TryGetValue(im.SenderConnection, out player))
                    {
                        OnData(player, im);
                    }
                    break;
                case NetIncomingMessageType.UnconnectedData:
                    OnUnconnected(im);
                    break;
            }
        }

        private void OnData(Player player, NetIncomingMessage im)
        {
            MessageHeader header;
            var body = ReadPacket(im, out header);
            switch (header.Command)
            {
                case (int)Command.JoinGame:
                    var join = Read<JoinGameReq>(header.Command, body);
                    player.PlayerId = join.PlayerId;
                    // A request without a player id cannot join.
                    var rsp = new JoinGameRsp { ErrorCode = string.IsNullOrEmpty(join.PlayerId) ? 1 : 0 };
                    if (rsp.ErrorCode == 0)
                    {
                        rsp.Info = new LevelInfo { LevelName = _settings.LevelName, GameId = ++_gameId, InvulnerableTime = 3, InvulnerableTimeAfterRespawn = 3 };
                    }
                    Send(player, header.Command, rsp);
                    break;
                case (int)NetCommand.AddPlayer:
                    AddPlayer(player, Read<NetAddPlayerReq>(header.Command, body));
                    break;
                case (int)NetCommand.Update:
                    foreach (var data in Read<NetCommandMessage>(header.Command, body).HandlerData)
                    {
                        OnHandlerMessage(player, data);
                    }
                    break;
                case (int)Command.Ping:
                    Send(player, header.Command, Read<PingMessage>(header.Command, body));
                    break;
            }
        }

        private void AddPlayer(Player player, NetAddPlayerReq req)
        {
            if (!string.IsNullOrEmpty(req.PlayerId))
            {
                player.PlayerId = req.PlayerId;
            }
            player.HeroNetId = _nextNetId++;
            player.ControllerNetId = _nextNetId++;
            player.FinishAt = DateTime.UtcNow.AddSeconds(_settings.BattleSeconds);
            player.CreateInfo = req.ExtraData ?? new byte[0];
            // The create info is a uint16 length, then the protobuf PlayerCreateInfo.
            if (player.CreateInfo.Length > 2)
            {
                var info = new MemoryStream(player.CreateInfo, 2, BitConverter.ToUInt16(player.CreateInfo, 0));
                player.Name = ((PlayerCreateInfo)GameSerializer.Deserialize(info, null, typeof(PlayerCreateInfo))).Name;
            }
            Send(player, (int)NetCommand.AddPlayer, new NetAddPlayerRsp { PlayerObject = HeroSpawn(player, true) });

            // Each player sees the other players' heroes.
            foreach (var other in _players.Values.Where(p => p.HeroNetId != 0 && p != player))
            {
                var theirs = new NetSpawnMessage();
                theirs.SpawnList.Add(HeroSpawn(player, false));
                Send(other, (int)NetCommand.Spawn, theirs);
                var mine = new NetSpawnMessage();
                mine.SpawnList.Add(HeroSpawn(other, false));
                Send(player, (int)NetCommand.Spawn, mine);
            }

            // The battle controller: its data is the seconds left.
            var controller = new BinaryWriter(new MemoryStream());
            controller.Write(_settings.BattleSeconds);
            var spawn = new NetSpawnMessage();
            spawn.SpawnList.Add(SpawnObject(player.ControllerNetId, ControllerPrefabId, false,
                new NetHandlerMessage { NetId = player.ControllerNetId, HandlerId = ControllerHandlerId, Data = Bytes(controller) }));
            Send(player, (int)NetCommand.Spawn, spawn);
        }

        /// <summary>A hero's spawn: the player id, the create info its client sent, the state, the position.</summary>
        private NetSpawnObject HeroSpawn(Player player, bool isPlayer)
        {
            var hero = new BinaryWriter(new MemoryStream());
            hero.Write(player.PlayerId);
            hero.Write(player.CreateInfo);
            WriteLengthPrefixed(hero, Serialize(GameSerializer, new PlayerStateSyncProto { HeartLeftCount = 3, HeartMaxCount = 3, Level = 1 }));
            var transform = new BinaryWriter(new MemoryStream());
            transform.Write(player.X);
            transform.Write(player.Y);
            transform.Write(0f);
            return SpawnObject(player.HeroNetId, HeroPrefabId, isPlayer,
                new NetHandlerMessage { NetId = player.HeroNetId, HandlerId = HeroHandlerId, Data = Bytes(hero) },
                new NetHandlerMessage { NetId = player.HeroNetId, HandlerId = TransformHandlerId, Data = Bytes(transform) });
        }

        private static NetSpawnObject SpawnObject(uint netId, uint prefabId, bool isPlayer, params NetHandlerMessage[] handlers)
        {
            var spawn = new NetSpawnObject
            {
                NetId = netId,
                PrefabId = prefabId,
                IsPlayer = isPlayer,
                Position = new GameServer.Network.Protocol.ProtoVector2(),
                SerializedHandlerInfo = new NetSerializedHandlerInfo()
            };
            spawn.SerializedHandlerInfo.Messages.AddRange(handlers);
            return spawn;
        }

        private void OnHandlerMessage(Player player, byte[] entry)
        {
            var reader = new BinaryReader(new MemoryStream(entry));
            var key = reader.ReadUInt32();
            if ((key & 0xff) != HeroHandlerId)
            {
                return;
            }
            int command = reader.ReadUInt16();
            var body = reader.ReadBytes(entry.Length - 6);
            switch (command)
            {
                case (int)Command.DirJoystickChange:
                    var dir = Read<DirJoystickChangeReq>(command, body).Direction;
                    player.DirX = dir == null ? 0 : dir.X;
                    player.DirY = dir == null ? 0 : dir.Y;
                    break;
                case (int)Command.SkillInfo:
                    var info = Read<SkillInfoMsg>(command, body);
                    SendToHandler(player, player.HeroNetId, HeroHandlerId, command,
                        new SkillInfoMsg { SkillId = info.SkillId, SkillStatus = SkillInfoMsg.Status.Ready, MaxValue = 1000 });
                    break;
                case (int)Command.PlayerSkillUse:
                    var use = Read<SkillUseReqRsp>(command, body);
                    use.SpellSucceedResult = true;
                    player.Score++;
                    SendToHandler(player, player.HeroNetId, HeroHandlerId, command, use);
                    break;
                case (int)Command.PlayerChat:
                    var chat = Read<PlayerChatMessage>(command, body);
                    foreach (var other in _players.Values.Where(p => p.HeroNetId != 0))
                    {
                        SendToHandler(other, player.HeroNetId, HeroHandlerId, command, chat);
                    }
                    break;
            }
        }

        private void Tick(float dt)
        {
            var now = DateTime.UtcNow;
            var rankUpdate = now >= _nextRankUpdate;
            if (rankUpdate)
            {
                _nextRankUpdate = now.AddSeconds(1);
            }
            foreach (var player in _players.Values.Where(p => p.HeroNetId != 0 && !p.Finished))
            {
                player.X += player.DirX * _settings.HeroSpeed * dt;
                player.Y += player.DirY * _settings.HeroSpeed * dt;
                var state = new NetRigidBodyStateApproximation
                {
                    FrameSequence = ++player.Frame,
                    Position = new ProtoVector2Approximation { X = (int)(player.X * 100), Y = (int)(player.Y * 100) },
                    Velocity = new ProtoVector2Approximation { X = (int)(player.DirX * _settings.HeroSpeed * 100), Y = (int)(player.DirY * _settings.HeroSpeed * 100) }
                };
                SendToHandler(player, player.HeroNetId, TransformHandlerId, SnapshotCommand, state, NetDeliveryMethod.UnreliableSequenced);
                if (rankUpdate)
                {
                    SendToHandler(player, player.ControllerNetId, ItemPhysicHandlerId, (int)Command.RankListUpdate, RankList());
                }
                if (now >= player.FinishAt)
                {
                    Finish(player);
                }
            }
        }

        private RankListUpdateRsp RankList()
        {
            var list = new MeltaLin.Protocol.RankList { Type = MeltaLin.Protocol.RankList.RankType.ScoreList };
            foreach (var p in _players.Values.Where(p => p.HeroNetId != 0).OrderByDescending(p => p.Score))
            {
                list.RankItems.Add(new RankInfo { PlayerId = p.PlayerId, Score = p.Score, PlayerIdHash = HashCodeUtility.GetPersistentHashCode(p.PlayerId) });
            }
            return new RankListUpdateRsp { RankList = list };
        }

        private void Finish(Player player)
        {
            player.Finished = true;
            RecordBestScore(player);
            var rank = 1 + _players.Values.Count(p => p.HeroNetId != 0 && p.Score > player.Score);
            var rsp = new GameFinishRsp();
            rsp.InfoList.Add(new PlayerFinishInfo
            {
                PlayerId = player.PlayerId,
                Score = player.Score,
                Rank = rank,
                ScoreGold = player.Score * 10,
                RankGold = 100 / rank,
                GoldCoin = player.Score * 10
            });
            SendToHandler(player, player.ControllerNetId, ControllerHandlerId, (int)Command.GameFinish, rsp);
        }

        private void RecordBestScore(Player player)
        {
            PlayerScoreInfo best;
            if (!_bestScores.TryGetValue(player.PlayerId, out best) || best.Score <= player.Score)
            {
                _bestScores[player.PlayerId] = new PlayerScoreInfo { PlayerId = player.PlayerId, PlayerName = player.Name, Score = player.Score };
            }
        }

        private void OnUnconnected(NetIncomingMessage im)
        {
            MessageHeader header;
            var body = ReadPacket(im, out header);
            if (header.Command != (int)Command.GetRankList)
            {
                return;
            }
            var req = Read<GetRankListReq>(header.Command, body);
            foreach (var p in _players.Values.Where(p => p.PlayerId != ""))
            {
                RecordBestScore(p);
            }
            var ranked = _bestScores.Values.OrderByDescending(s => s.Score).Select((s, i) =>
                new PlayerScoreInfo { PlayerId = s.PlayerId, PlayerName = s.PlayerName, Score = s.Score, Rank = i + 1 }).ToList();
            var rsp = new RankListRsp { PlayerCount = ranked.Count, MyScoreInfo = ranked.FirstOrDefault(s => s.PlayerId == req.PlayerId) };
            rsp.ScoreInfoList.AddRange(ranked.Skip(req.StartIndex).Take(req.Num));
            var msg = _server.CreateMessage();
            msg.Write(Packet(header.Command, rsp, header.Seq));
            _server.SendUnconnectedMessage(msg, im.SenderEndPoint);
        }

        private void SendToHandler(Player player, uint netId, uint handlerId, int command, object message,
            NetDeliveryMethod method = NetDeliveryMethod.ReliableOrdered)
        {
            var entry = new BinaryWriter(new MemoryStream());
            entry.Write((netId << 8) + (handlerId & 0xff));
            entry.Write((ushort)command);
            entry.Write(Serialize(SerializerFor(command), message));
            var update = new NetCommandMessage();
            update.HandlerData.Add(Bytes(entry));
            Send(player, (int)NetCommand.Update, update, method);
        }

        private void Send(Player player, int command, object message, NetDeliveryMethod method = NetDeliveryMethod.ReliableOrdered)
        {
            var msg = _server.CreateMessage();
            msg.Write(Packet(command, message, 0));
            _server.SendMessage(msg, player.Connection, method, 0);
        }

        /// <summary>One packet: int16 header length, the MessageHeader, then Size bytes of body.</summary>
        private static byte[] Packet(int command, object message, uint seq)
        {
            var body = Serialize(SerializerFor(command), message);
            var header = Serialize(NetSerializer, new MessageHeader { Command = command, Size = body.Length, Seq = seq });
            var writer = new BinaryWriter(new MemoryStream());
            writer.Write((short)header.Length);
            writer.Write(header);
            writer.Write(body);
            return Bytes(writer);
        }

        private static byte[] ReadPacket(NetIncomingMessage im, out MessageHeader header)
        {
            var reader = new BinaryReader(new MemoryStream(im.Data, 0, im.LengthBytes));
            var length = reader.ReadInt16();
            header = (MessageHeader)NetSerializer.Deserialize(new MemoryStream(reader.ReadBytes(length)), null, typeof(MessageHeader));
            return reader.ReadBytes(header.Size);
        }

        private static T Read<T>(int command, byte[] body)
        {
            return (T)SerializerFor(command).Deserialize(new MemoryStream(body), null, typeof(T));
        }

        // Commands from UserCommandStart on carry game messages; those below, network-layer ones.
        private static TypeModel SerializerFor(int command)
        {
            return command >= (int)NetCommand.UserCommandStart ? GameSerializer : NetSerializer;
        }

        private static byte[] Serialize(TypeModel model, object message)
        {
            var stream = new MemoryStream();
            model.Serialize(stream, message);
            return stream.ToArray();
        }

        private static void WriteLengthPrefixed(BinaryWriter writer, byte[] bytes)
        {
            writer.Write((ushort)bytes.Length);
            writer.Write(bytes);
        }

        private static byte[] Bytes(BinaryWriter writer)
        {
            return ((MemoryStream)writer.BaseStream).ToArray();
        }

        public void Dispose()
        {
            _running = false;
            if (_thread != null)
            {
                _thread.Join(1000);
            }
            if (_server != null)
            {
                _server.Shutdown("server stand-in stopped");
            }
        }
    }
}

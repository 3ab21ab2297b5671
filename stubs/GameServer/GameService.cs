// Stand-in for the game server: a Lidgren peer (app id "game") that answers what the client waits
// for. It is not the game: one hero per connection (spawned on the other connections too) moves
// along the last joystick direction, skills are always ready, and the battle ends when its time
// is up. A player who joins in guide mode plays alone and gets what the rookie guide asks for.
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
        public const uint ThrowingObjectPrefabId = 2001;
        public const uint RunePrefabId = 3001;
        public const uint ThrowingObjectHandlerId = 67;
        public const uint RuneHandlerId = 68;
        private const int ThrowSkillId = 3;
        // The guide's things: where they appear beside the hero, how near the hero catches a box,
        // and a throw's length and time.
        private const float GuideSpawnOffset = 3f;
        private const float CatchDistance = 1f;
        private const float ThrowDistance = 4f;
        private const float ThrowSeconds = 0.5f;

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
            public float LastDirX = 1, LastDirY;
            /// <summary>Joined in guide mode: a game of its own, whose clock runs from the guide's StartGame.</summary>
            public bool Guide;
            public bool Paused;
            public readonly List<StarBox> Boxes = new List<StarBox>();
        }

        /// <summary>A guide's star box: caught when its hero reaches it, thrown once, a star where it lands.</summary>
        private class StarBox
        {
            public uint NetId;
            public float X, Y, VelocityX, VelocityY, FlightLeft;
            public bool Carried, Thrown;
            public uint Frame;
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
                    player.Guide = join.Mode == JoinGameReq.GameMode.Guide;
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
            player.FinishAt = player.Guide ? DateTime.MaxValue : DateTime.UtcNow.AddSeconds(_settings.BattleSeconds);
            player.CreateInfo = req.ExtraData ?? new byte[0];
            // The create info is a uint16 length, then the protobuf PlayerCreateInfo.
            if (player.CreateInfo.Length > 2)
            {
                var info = new MemoryStream(player.CreateInfo, 2, BitConverter.ToUInt16(player.CreateInfo, 0));
                player.Name = ((PlayerCreateInfo)GameSerializer.Deserialize(info, null, typeof(PlayerCreateInfo))).Name;
            }
            Send(player, (int)NetCommand.AddPlayer, new NetAddPlayerRsp { PlayerObject = HeroSpawn(player, true) });

            // Each player sees the other players' heroes in its game.
            foreach (var other in _players.Values.Where(p => p.HeroNetId != 0 && p != player && SameGame(p, player)))
            {
                Spawn(other, HeroSpawn(player, false));
                Spawn(player, HeroSpawn(other, false));
            }

            // The battle controller: its data is the seconds left.
            var controller = new BinaryWriter(new MemoryStream());
            controller.Write(_settings.BattleSeconds);
            Spawn(player, SpawnObject(player.ControllerNetId, ControllerPrefabId, false,
                new NetHandlerMessage { NetId = player.ControllerNetId, HandlerId = ControllerHandlerId, Data = Bytes(controller) }));
        }

        private static bool SameGame(Player a, Player b)
        {
            return a == b || (!a.Guide && !b.Guide);
        }

        /// <summary>A hero's spawn: the player id, the create info its client sent, the state, the position.</summary>
        private NetSpawnObject HeroSpawn(Player player, bool isPlayer)
        {
            var hero = new BinaryWriter(new MemoryStream());
            hero.Write(player.PlayerId);
            hero.Write(player.CreateInfo);
            WriteLengthPrefixed(hero, Serialize(GameSerializer, new PlayerStateSyncProto { HeartLeftCount = 3, HeartMaxCount = 3, Level = 1 }));
            return SpawnObject(player.HeroNetId, HeroPrefabId, isPlayer,
                new NetHandlerMessage { NetId = player.HeroNetId, HandlerId = HeroHandlerId, Data = Bytes(hero) },
                TransformData(player.HeroNetId, player.X, player.Y));
        }

        /// <summary>The transform handler's spawn data: x, y, rotation.</summary>
        private static NetHandlerMessage TransformData(uint netId, float x, float y)
        {
            var transform = new BinaryWriter(new MemoryStream());
            transform.Write(x);
            transform.Write(y);
            transform.Write(0f);
            return new NetHandlerMessage { NetId = netId, HandlerId = TransformHandlerId, Data = Bytes(transform) };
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
                    if (player.DirX != 0 || player.DirY != 0)
                    {
                        player.LastDirX = player.DirX;
                        player.LastDirY = player.DirY;
                    }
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
                    if (use.SkillId == ThrowSkillId)
                    {
                        Throw(player, use.Direction);
                    }
                    break;
                case (int)Command.GuideLevelEvent:
                    if (player.Guide)
                    {
                        OnGuideEvent(player, Read<GuideLevelEventReq>(command, body));
                    }
                    break;
                case (int)Command.PlayerChat:
                    var chat = Read<PlayerChatMessage>(command, body);
                    foreach (var other in _players.Values.Where(p => p.HeroNetId != 0 && SameGame(p, player)))
                    {
                        SendToHandler(other, player.HeroNetId, HeroHandlerId, command, chat);
                    }
                    break;
            }
        }

        /// <summary>What the rookie guide asks of its own game.</summary>
        private void OnGuideEvent(Player player, GuideLevelEventReq req)
        {
            switch (req.Event)
            {
                case GuideLevelEventReq.EventType.GenerateStarBox:
                    var box = new StarBox { NetId = _nextNetId++, X = player.X + GuideSpawnOffset, Y = player.Y };
                    player.Boxes.Add(box);
                    var info = new BinaryWriter(new MemoryStream());
                    WriteLengthPrefixed(info, Serialize(GameSerializer, new ThrowingObjectCreateInfoProto { SkinName = "gift", ObjectScale = 1, LeftCount = 1 }));
                    // The sync info: no status yet, no holder.
                    info.Write(0);
                    info.Write(0);
                    Spawn(player, SpawnObject(box.NetId, ThrowingObjectPrefabId, false,
                        new NetHandlerMessage { NetId = box.NetId, HandlerId = ThrowingObjectHandlerId, Data = Bytes(info) },
                        TransformData(box.NetId, box.X, box.Y)));
                    break;
                case GuideLevelEventReq.EventType.GenerateRandomBox:
                    SpawnRune(player, "skillbox", player.X + GuideSpawnOffset, player.Y);
                    break;
                case GuideLevelEventReq.EventType.GenerateAi:
                    var enemy = new Player
                    {
                        PlayerId = "guide-enemy-" + player.PlayerId,
                        HeroNetId = _nextNetId++,
                        CreateInfo = player.CreateInfo,
                        X = req.Position == null ? 0 : req.Position.X,
                        Y = req.Position == null ? 0 : req.Position.Y
                    };
                    Spawn(player, HeroSpawn(enemy, false));
                    break;
                case GuideLevelEventReq.EventType.Pause:
                    player.Paused = true;
                    break;
                case GuideLevelEventReq.EventType.Resume:
                    player.Paused = false;
                    break;
                case GuideLevelEventReq.EventType.StartGame:
                    player.FinishAt = DateTime.UtcNow.AddSeconds(_settings.BattleSeconds);
                    break;
            }
        }

        private void SpawnRune(Player player, string skinName, float x, float y)
        {
            var netId = _nextNetId++;
            var info = new BinaryWriter(new MemoryStream());
            info.Write(x);
            info.Write(y);
            info.Write(skinName);
            Spawn(player, SpawnObject(netId, RunePrefabId, false,
                new NetHandlerMessage { NetId = netId, HandlerId = RuneHandlerId, Data = Bytes(info) }, TransformData(netId, x, y)));
        }

        private void Spawn(Player player, NetSpawnObject spawnObject)
        {
            var spawn = new NetSpawnMessage();
            spawn.SpawnList.Add(spawnObject);
            Send(player, (int)NetCommand.Spawn, spawn);
        }

        /// <summary>The throw skill throws the box its hero holds, along the skill's direction or the last move.</summary>
        private void Throw(Player player, MeltaLin.Protocol.ProtoVector2 direction)
        {
            var box = player.Boxes.FirstOrDefault(b => b.Carried);
            if (box == null)
            {
                return;
            }
            float dx = player.LastDirX, dy = player.LastDirY;
            if (direction != null && (direction.X != 0 || direction.Y != 0))
            {
                dx = direction.X;
                dy = direction.Y;
            }
            var length = (float)Math.Sqrt(dx * dx + dy * dy);
            box.Carried = false;
            box.Thrown = true;
            box.VelocityX = dx / length * ThrowDistance / ThrowSeconds;
            box.VelocityY = dy / length * ThrowDistance / ThrowSeconds;
            box.FlightLeft = ThrowSeconds;
            SendBoxStatus(player, box, ThrowingObjectChangeRsp.Status.OnAir);
        }

        /// <summary>A box follows its holder, flies and lands; an untouched one is caught when its hero reaches it.</summary>
        private void TickBoxes(Player player, float dt)
        {
            foreach (var box in player.Boxes)
            {
                if (box.Carried)
                {
                    box.X = player.X;
                    box.Y = player.Y;
                }
                else if (box.FlightLeft > 0)
                {
                    var step = Math.Min(dt, box.FlightLeft);
                    box.X += box.VelocityX * step;
                    box.Y += box.VelocityY * step;
                    box.FlightLeft -= step;
                    SendSnapshot(player, box.NetId, ++box.Frame, box.X, box.Y, 0, 0);
                    if (box.FlightLeft <= 0)
                    {
                        SendBoxStatus(player, box, ThrowingObjectChangeRsp.Status.OnLand);
                        SpawnRune(player, "star", box.X, box.Y);
                    }
                }
                else if (!box.Thrown && Math.Sqrt((box.X - player.X) * (box.X - player.X) + (box.Y - player.Y) * (box.Y - player.Y)) < CatchDistance)
                {
                    box.Carried = true;
                    SendBoxStatus(player, box, ThrowingObjectChangeRsp.Status.OnHand);
                }
            }
        }

        private void SendBoxStatus(Player player, StarBox box, ThrowingObjectChangeRsp.Status status)
        {
            SendToHandler(player, box.NetId, ThrowingObjectHandlerId, (int)Command.ThrowingObjectChange, new ThrowingObjectChangeRsp
            {
                ObjectStatus = status,
                ObjectInfo = new ThrowingObjectInfo { PlayerNetId = player.HeroNetId, SkinName = "gift", LeftUsedCount = box.Thrown ? 0 : 1 }
            });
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
                // A paused game stands still, and its clock stops with it.
                float speed = player.Paused ? 0 : _settings.HeroSpeed;
                if (player.Paused && player.FinishAt != DateTime.MaxValue)
                {
                    player.FinishAt = player.FinishAt.AddSeconds(dt);
                }
                player.X += player.DirX * speed * dt;
                player.Y += player.DirY * speed * dt;
                if (!player.Paused)
                {
                    TickBoxes(player, dt);
                }
                SendSnapshot(player, player.HeroNetId, ++player.Frame, player.X, player.Y, player.DirX * speed, player.DirY * speed);
                if (rankUpdate)
                {
                    SendToHandler(player, player.ControllerNetId, ItemPhysicHandlerId, (int)Command.RankListUpdate, RankList(player));
                }
                if (now >= player.FinishAt)
                {
                    Finish(player);
                }
            }
        }

        /// <summary>An object's transform snapshot: position and velocity in hundredths.</summary>
        private void SendSnapshot(Player player, uint netId, uint frame, float x, float y, float velocityX, float velocityY)
        {
            var state = new NetRigidBodyStateApproximation
            {
                FrameSequence = frame,
                Position = new ProtoVector2Approximation { X = (int)(x * 100), Y = (int)(y * 100) },
                Velocity = new ProtoVector2Approximation { X = (int)(velocityX * 100), Y = (int)(velocityY * 100) }
            };
            SendToHandler(player, netId, TransformHandlerId, SnapshotCommand, state, NetDeliveryMethod.UnreliableSequenced);
        }

        private RankListUpdateRsp RankList(Player player)
        {
            var list = new MeltaLin.Protocol.RankList { Type = MeltaLin.Protocol.RankList.RankType.ScoreList };
            foreach (var p in _players.Values.Where(p => p.HeroNetId != 0 && SameGame(p, player)).OrderByDescending(p => p.Score))
            {
                list.RankItems.Add(new RankInfo { PlayerId = p.PlayerId, Score = p.Score, PlayerIdHash = HashCodeUtility.GetPersistentHashCode(p.PlayerId) });
            }
            return new RankListUpdateRsp { RankList = list };
        }

        private void Finish(Player player)
        {
            player.Finished = true;
            RecordBestScore(player);
            var rank = 1 + _players.Values.Count(p => p.HeroNetId != 0 && SameGame(p, player) && p.Score > player.Score);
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

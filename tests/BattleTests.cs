/*
 * Runs battle scenarios end to end under xUnit. Most tests build a Battle, which boots the host,
 * connects a Lidgren client to a loopback NetServer owned by the test, and loads the battle level.
 * The test then plays the server: it spawns networked objects and queues handler messages on them,
 * and reads the client's outgoing messages back from the server socket through Sent.
 * EngineHost.Frame, RunFor and RunUntil advance the game between steps, and RunUntil waits, up to
 * a limit, for delayed effects such as state changes, buff expiry and pooling. One test drives a
 * bare HeroStateMachine with no Battle at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Assets.Code.Control;
using Assets.Code.Core;
using Assets.Code.Models.Skills;
using Assets.Code.Settings;
using Com.LuisPedroFonseca.ProCamera2D;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client;
using GameServer.ServerGameEngine.Network.Networking;
using Lidgren.Network;
using MeltaLin.Protocol;
using MeltaLinServer.GameLogic.Settings;
using UnityEngine;
using Xunit;
using Cmd = Assets.Code.Control.CS_SERVCIE_HERO_CMD;
using Object = UnityEngine.Object;
using PlayerCreateInfo = Assets.Code.Control.PlayerCreateInfo;
using Status = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status;

namespace Tests
{
    public class BattleTests
    {
        [Fact]
        public void TheHerosTriggersMoveItThroughItsStates()
        {
            // The using block disposes the Battle, shutting down the client and the server socket
            // even when an assertion fails.
            using (var battle = new Battle())
            {
                // Spawning with isPlayer true makes this the local hero, and as the first hero its
                // message handler becomes battle.Hero.
                var machine = battle.SpawnHero(1, "me", true).MyStateMachine;
                Assert.Equal(HeroState.BornState, machine.CurrentState);
                // RunUntil's result is asserted, so the test fails if the hero is still not moving
                // when the limit runs out.
                Assert.True(EngineHost.RunUntil(() => machine.CurrentState == HeroState.MoveState, 2));
                // The server confirms the faster skill: a rush, and moving again 0.3 s later.
                battle.Send(battle.Hero, Cmd.CS_SERVCIE_HERO_CMD_SKILL_USE_REQ, new SkillUseReqRsp { SkillId = (int)SkillId.SkillFaster, SpellSucceedResult = true });
                Assert.Equal(HeroState.RushState, machine.CurrentState);
                // The confirmed SkillFaster use is expected to count once in the battle
                // statistics.
                Assert.Equal(1, BattleStatsManager.Instance.Skill1Count);
                Assert.True(EngineHost.RunUntil(() => machine.CurrentState == HeroState.MoveState, 2));
                // A trigger the state does not permit is refused and changes nothing.
                Assert.False(machine.ChangeStateOn(HeroEventTrigger.DieEnd));
                Assert.Equal(HeroState.MoveState, machine.CurrentState);
            }
        }

        [Fact]
        public void TheHeroStateMachineKeepsToItsGuards()
        {
            var machine = new HeroStateMachine();
            // Nothing is configured before Init: every trigger is refused.
            Assert.False(machine.ChangeStateOn(HeroEventTrigger.Born));
            // Init is what configures the permitted triggers, as the refused Born above shows.
            machine.Init();
            int born = 0, carrying = 0;
            machine.OnBorn += () => born++;
            machine.OnMoveWithThing += () => carrying++;
            // After Init, Catch is accepted at once and enters MoveWithThingState, firing
            // OnMoveWithThing, so carrying is 1.
            Assert.True(machine.ChangeStateOn(HeroEventTrigger.Catch));
            Assert.Equal(HeroState.MoveWithThingState, machine.CurrentState);
            // Dropping one of several things re-enters the state; with one left, Drop is refused.
            machine.HandleCarryCountChanged(2);
            Assert.True(machine.ChangeStateOn(HeroEventTrigger.Drop));
            // The carry count of 2 lets Drop re-enter MoveWithThingState, firing OnMoveWithThing a
            // second time: 1 from the catch plus 1 from the re-entry gives 2.
            Assert.Equal(2, carrying);
            machine.HandleCarryCountChanged(1);
            Assert.False(machine.ChangeStateOn(HeroEventTrigger.Drop));
            // The last one gone drops by itself.
            machine.HandleCarryCountChanged(0);
            Assert.Equal(HeroState.MoveState, machine.CurrentState);
            // Born out of a fall goes straight back to moving, without the born state.
            Assert.True(machine.ChangeStateOn(HeroEventTrigger.Fall));
            Assert.True(machine.ChangeStateOn(HeroEventTrigger.Born));
            Assert.Equal(HeroState.MoveState, machine.CurrentState);
            Assert.Equal(0, born);
            // While dying, Move is refused; only DieEnd leads on, and it leaves the machine dead.
            Assert.True(machine.ChangeStateOn(HeroEventTrigger.Die));
            Assert.False(machine.ChangeStateOn(HeroEventTrigger.Move));
            Assert.True(machine.ChangeStateOn(HeroEventTrigger.DieEnd));
            Assert.True(machine.IsDead);
            // Born from the dead state does pass through BornState, unlike Born from a fall, so
            // OnBorn fires for the first time.
            Assert.True(machine.ChangeStateOn(HeroEventTrigger.Born));
            Assert.Equal(HeroState.BornState, machine.CurrentState);
            Assert.Equal(1, born);
            // Without a born listener nothing would end the born animation: it ends at once.
            var bare = new HeroStateMachine();
            bare.Init();
            bare.ChangeStateOn(HeroEventTrigger.Born);
            Assert.Equal(HeroState.MoveState, bare.CurrentState);
        }

        [Fact]
        public void AThrowingObjectGoesFromTheHandThroughTheAirToTheLand()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                // Status 0 is expected to spawn the object in OnBornState, as the assertion below
                // checks.
                var thing = battle.SpawnThrowingObject(7, 0);
                // The hero must have left its born state before it can catch anything.
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.MoveState, 2));
                Assert.Equal(ThrowingObjectState.OnBornState, thing.CurrentState);

                // Holder 1 is the net id of the hero spawned above.
                battle.Change(thing, Status.HAND, 1);
                Assert.Equal(ThrowingObjectState.OnHandState, thing.CurrentState);
                Assert.Equal(HeroState.CatchState, hero.MyStateMachine.CurrentState);
                // The shadow is hidden, scaled to zero, while the object is held.
                Assert.Equal(Vector3.zero, thing.ShadowTransform.localScale);
                // Moving the object under the hero's hold point takes frames, so the test waits
                // for it instead of asserting at once.
                Assert.True(EngineHost.RunUntil(() => thing.transform.parent == hero.ThrowingObjectPosition, 2));

                battle.Change(thing, Status.AIR, 1);
                Assert.Equal(ThrowingObjectState.OnAirState, thing.CurrentState);
                Assert.Equal(HeroState.ThrowState, hero.MyStateMachine.CurrentState);
                // In the air the object is detached from the hero, and its shadow shows at half
                // size until it lands, when it is full size.
                Assert.Null(thing.transform.parent);
                Assert.Equal(0.5f, thing.ShadowTransform.localScale.x);

                // Holder 0 names no hero, so the landing belongs to nobody.
                battle.Change(thing, Status.LAND, 0);
                Assert.Equal(ThrowingObjectState.OnLandState, thing.CurrentState);
                Assert.Equal(1f, thing.ShadowTransform.localScale.x);
            }
        }

        [Fact]
        public void AThrowingObjectStartsInItsSyncedStateAndIgnoresWhatItCannotDo()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                // The object arrives already landed, so it must take its state from the spawn data
                // rather than from a born state.
                var thing = battle.SpawnThrowingObject(7, Status.LAND);
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.MoveState, 2));
                Assert.Equal(ThrowingObjectState.OnLandState, thing.CurrentState);
                // No hero with that net id: nothing changes.
                battle.Change(thing, Status.HAND, 99);
                Assert.Equal(ThrowingObjectState.OnLandState, thing.CurrentState);
                battle.Change(thing, Status.HAND, 1);
                // Here holder 1 exists, so the catch goes through and the hero ends up carrying.
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.MoveWithThingState, 2));
                // A held object cannot land; dropped, it is back in the air and the hero moves on.
                battle.Change(thing, Status.LAND, 0);
                Assert.Equal(ThrowingObjectState.OnHandState, thing.CurrentState);
                battle.Change(thing, Status.DROPPING, 0);
                // DROPPING puts the object back in the air, detached, and the hero, no longer
                // carrying, moves on.
                Assert.Equal(ThrowingObjectState.OnAirState, thing.CurrentState);
                Assert.Equal(HeroState.MoveState, hero.MyStateMachine.CurrentState);
                Assert.Null(thing.transform.parent);
            }
        }

        [Fact]
        public void APickupRemovedWithoutAnOwnerIsPooledAndComesBackUnderItsId()
        {
            using (var battle = new Battle())
            {
                // The spawned rune registers itself in RuneController.RuneList under its net id,
                // 40.
                var rune = battle.SpawnRune(40);
                Assert.Same(rune, RuneController.RuneList[40]);
                // Destroy removes the network object and runs one frame, which is enough to take
                // the id out of the list.
                battle.Destroy(40);
                Assert.False(RuneController.RuneList.ContainsKey(40));
                // Back in the pool after its 1 s delay, the object is reused for the same id.
                EngineHost.RunFor(1.2f);
                // The same instance comes back, proving it was pooled rather than destroyed.
                Assert.Same(rune, battle.SpawnRune(40));
                Assert.Same(rune, RuneController.RuneList[40]);
                battle.Destroy(40);
            }
        }

        [Fact]
        public void AServerBuffIsAddedToTheHeroAndRemovedWhenItEnds()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                // The camera size is recorded before any buff, to check at the end that both zooms
                // were undone.
                var view = ProCamera2D.Instance.GameCamera.orthographicSize;
                // Arguments: type, lifetime, value, id. This weight buff lasts 0.5 and scales the
                // hero to its value, 1.5.
                battle.Buff(BuffType.WeightBuff, 0.5f, 1.5f, 9);
                EngineHost.Frame();
                Assert.NotNull(hero.BuffManager.GetBuff(9));
                Assert.Equal(1.5f, hero.transform.localScale.x);
                Assert.True(hero.HasState(PlayerState.PlayerBigger));
                // A second weight buff, id 8 and lifetime 0.2, overlaps the first, so the camera
                // check below covers two at once.
                battle.Buff(BuffType.WeightBuff, 0.2f, 1.5f, 8);

                Assert.True(EngineHost.RunUntil(() => hero.BuffManager.GetBuff(9) == null, 2));
                // With buff 9 gone the scale is back to 1 and the bigger state is cleared.
                Assert.Equal(1f, hero.transform.localScale.x);
                Assert.False(hero.HasState(PlayerState.PlayerBigger));
                // Two weight buffs at once zoom the camera out once and back in once.
                Assert.Equal(view, ProCamera2D.Instance.GameCamera.orthographicSize);
            }
        }

        [Fact]
        public void BuffsAreRefreshedNotStackedRemovedByTheServerAndClearedOnDeath()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                battle.Buff(BuffType.Shield, 5, 1, 1);
                battle.Buff(BuffType.WeightBuff, 0.3f, 1.5f, 2);
                // Id 2 is sent again with lifetime 5 in place of 0.3. Since it is still present
                // after 0.5, the buff was refreshed to the longer life; since the scale is 1.5 and
                // not 2.25, it was not stacked.
                battle.Buff(BuffType.WeightBuff, 5, 1.5f, 2);
                EngineHost.RunFor(0.5f);
                // A type the hero has no buff for is not added; the repeated one lasts, once.
                Assert.Null(hero.BuffManager.GetBuff(1));
                Assert.NotNull(hero.BuffManager.GetBuff(2));
                Assert.Equal(1.5f, hero.transform.localScale.x);
                // A lifetime of zero is the server removing it.
                battle.Buff(BuffType.WeightBuff, 0, 0, 2);
                EngineHost.Frame();
                Assert.Null(hero.BuffManager.GetBuff(2));
                Assert.Equal(1f, hero.transform.localScale.x);

                // A speed buff lasting 5 is still running when the hero dies, so only the death
                // can clear it.
                battle.Buff(BuffType.SelfSpeedUpBuff, 5, 2, 3);
                EngineHost.Frame();
                Assert.NotNull(hero.BuffManager.GetBuff(3));
                // The death carries a respawn time of 3; the wait below expects the buff cleared
                // and the hero settled in DeadState.
                battle.Die(hero, 0, 0, 3);
                Assert.True(EngineHost.RunUntil(() => hero.BuffManager.GetBuff(3) == null, 3));
                Assert.Equal(HeroState.DeadState, hero.MyStateMachine.CurrentState);
            }
        }

        [Fact]
        public void TheDeathMessageKillsTheHeroAndTheRespawnMessageBringsItBack()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                // The death is sent only after the battle has started, and then it counts in
                // DeadCount.
                Assert.True(EngineHost.RunUntil(() => BattleStatsManager.Instance.BattleStarted, 3));
                // The hero dies with respawn point (4, 5) and a respawn time of 3.
                battle.Die(hero, 4, 5, 3);
                Assert.Equal(HeroState.DieState, hero.MyStateMachine.CurrentState);
                Assert.Equal(1, BattleStatsManager.Instance.DeadCount);
                Assert.Equal(0, hero.HeroObject.CurrentHp);
                Assert.True(DeadUIManager.Instance.gameObject.activeSelf);
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.DeadState, 3));

                battle.Send(battle.Hero, Cmd.CS_SERVICE_HERO_CMD_RESPAWN, new NullMessage());
                Assert.False(hero.MyStateMachine.IsDead);
                // The respawn puts the hero at the point given in the death message, with z 0, and
                // its health back to 3, the HeartMaxCount from SpawnHero.
                Assert.Equal(new Vector3(4, 5, 0), hero.transform.position);
                Assert.Equal(3, hero.HeroObject.CurrentHp);
                // Health above the most is kept at the most.
                battle.Send(battle.Hero, Cmd.CS_SERVCIE_HERO_CMD_UPDATE_VALUE, new GameUpdateValueMsg { KVList = { new ProtoKeyValue { Key = (int)MeltaLinServer.GameLogic.Settings.CustomKeyType.KeyHpChange, Value = 5 } } });
                Assert.Equal(3, hero.HeroObject.CurrentHp);
                // The dead window opened by the death is closed by the respawn.
                Assert.False(DeadUIManager.Instance.gameObject.activeSelf);
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.MoveState, 2));
            }
        }

        [Fact]
        public void TheDeadAskToRespawnAndRespawnOnlyWhenTheyMay()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                var other = battle.SpawnHero(2, "other", false);
                Assert.True(EngineHost.RunUntil(() => BattleStatsManager.Instance.BattleStarted, 3));
                // Another hero's death is not counted; once it is back, a repeated respawn is ignored.
                battle.Die(other, 7, 7, 3);
                Assert.True(other.MyStateMachine.IsDead);
                // Only the local hero's deaths are counted, so the other hero's death leaves
                // DeadCount at 0.
                Assert.Equal(0, BattleStatsManager.Instance.DeadCount);
                battle.Send(other.MessageHandler, Cmd.CS_SERVICE_HERO_CMD_RESPAWN, new NullMessage());
                Assert.Equal(new Vector3(7, 7, 0), other.transform.position);
                // The hero is moved off the respawn point so that a second respawn would show up
                // as a move back to (7, 7).
                other.transform.position = Vector3.zero;
                battle.Send(other.MessageHandler, Cmd.CS_SERVICE_HERO_CMD_RESPAWN, new NullMessage());
                Assert.Equal(Vector3.zero, other.transform.position);

                // Once its respawn time is over, the dead hero asks the server to respawn it.
                battle.Die(hero, 1, 2, 0);
                Assert.NotEmpty(battle.Sent(Cmd.CS_SERVCIE_HERO_CMD_RESPAWN));
                // After the server stops respawning it, a respawn message leaves it dead.
                battle.Send(battle.Hero, Cmd.CS_SERVICE_HERO_CMD_STOP_RESPAWN, new NullMessage());
                battle.Send(battle.Hero, Cmd.CS_SERVICE_HERO_CMD_RESPAWN, new NullMessage());
                Assert.True(hero.MyStateMachine.IsDead);
            }
        }

        [Fact]
        public void ChatGoesToTheServerAndAReceivedLineShowsOverTheHero()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                hero.MessageHandler.SendChat("hello");
                // Single also checks that the chat line was sent exactly once.
                var sent = battle.Sent(Cmd.CS_SERVCIE_HERO_CMD_CHAT_REQ).Single();
                Assert.Equal("hello", sent.GetMessage<PlayerChatMessage>().ChatContent);

                // A chat line from the server arrives on the local hero's handler and fills its
                // bubble.
                battle.Send(battle.Hero, Cmd.CS_SERVCIE_HERO_CMD_CHAT_REQ, new PlayerChatMessage { ChatContent = "hi all" });
                Assert.Equal("hi all", hero.ChatController.Content.text);
                Assert.True(hero.ChatController.ChatPanel.activeSelf);
            }
        }

        [Fact]
        public void TheHeroChatsOnItsOwnEventsOncePerSecondAndTheBubbleFades()
        {
            using (var battle = new Battle())
            {
                var hero = battle.SpawnHero(1, "me", true);
                // Each event gets the line the hero says when it happens.
                PlayerChatSetting.Instance.SetChatContentFrom(GlobalEventId.PlayerBecomeNo1, "first!");
                PlayerChatSetting.Instance.SetChatContentFrom(GlobalEventId.MakeDamage, "take that");
                // Only the hero's own events chat, and the same event at most once a second.
                GlobalEvent.Instance.SendEvent(GlobalEventId.MakeDamage, battle);
                GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerBecomeNo1, hero);
                // The same event again within a second is dropped, so the only chats are the first
                // PlayerBecomeNo1 and the MakeDamage after it.
                GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerBecomeNo1, hero);
                GlobalEvent.Instance.SendEvent(GlobalEventId.MakeDamage, hero);
                // This waits for both chat requests and checks them in the order they were sent.
                var sent = battle.Sent(Cmd.CS_SERVCIE_HERO_CMD_CHAT_REQ, 2);
                Assert.Equal(new[] { "first!", "take that" }, sent.Select(m => m.GetMessage<PlayerChatMessage>().ChatContent));

                battle.Send(battle.Hero, Cmd.CS_SERVCIE_HERO_CMD_CHAT_REQ, new PlayerChatMessage { ChatContent = "hi" });
                Assert.True(hero.ChatController.ChatPanel.activeSelf);
                // The bubble is expected to hide by itself within the limit of 4.
                Assert.True(EngineHost.RunUntil(() => !hero.ChatController.ChatPanel.activeSelf, 4));
            }
        }

        /// <summary>
        /// The battle window as the start holds it, its client connected to a loopback server that
        /// the test speaks for.
        /// </summary>
        private sealed class Battle : IDisposable
        {
            /// <summary>
            /// Lidgren connects only peers that share an app identifier, so this "game" must match
            /// the client's configuration below.
            /// </summary>
            private readonly NetServer _server = new NetServer(new NetPeerConfiguration("game"));
            private readonly LidgrenClient _client;
            /// <summary>
            /// Every handler message read back from the server piles up here across calls to Sent;
            /// it is never cleared.
            /// </summary>
            private readonly List<NetMessage> _sent = new List<NetMessage>();

            /// <summary>The first hero's message handler.</summary>
            public HeroMessageHandler Hero;

            public Battle()
            {
                TestWorld.Reset();
                Host.Boot();
                // One frame lets the booted objects start before the loading window is closed.
                EngineHost.Frame();
                WindowManager.Instance.CloseWindow("FirstLoadingWindow");
                // As the start button does: the prefabs, then the client; the join names the level.
                GameSettings.InitSettings();
                var network = NetworkManager.Instance;
                // The client is added to the NetworkManager's object and becomes its Client before
                // connecting.
                _client = network.Client = network.gameObject.AddComponent<LidgrenClient>();
                _client.PlayerId = "me";
                GameController.Instance.LevelName = Host.BattleLevel;
                // On a free port: other test runs may hold the stand-in's.
                _server.Start();
                // Only the address comes from the server settings; the port is the one the test
                // server was given.
                var host = IPAddress.Parse(TestWorld.ServerSettings().GameHost);
                _client.PrepareAndStart(new IPEndPoint(host, _server.Port), new NetPeerConfiguration("game"));
                // This waits until the connection exists, which must happen before any object is
                // spawned on it.
                EngineHost.RunUntil(() => _client.ServerConnection != null, 5);
                WindowManager.Instance.OpenWindow("BattleNet", null, null, null, UnityEngine.SceneManagement.LoadSceneMode.Single);
                // Opening BattleNet loads the battle level in single mode, and the wait ends once
                // that scene reports loaded.
                EngineHost.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetSceneByName(Host.BattleLevel).isLoaded, 5);
            }

            /// <summary>A hero as the server spawns it: its id, create info and state.</summary>
            public HeroNetController SpawnHero(uint netId, string playerId, bool isPlayer)
            {
                // The player id, create info and sync info are written one after another as one
                // handler payload.
                var data = Writer();
                data.Write(playerId);
                new PlayerCreateInfo { Name = playerId }.OnSerialize(data);
                // Three hearts left out of three, which the respawn test later sees as 3 HP.
                new PlayerStateSyncInfo { HeartLeftCount = 3, HeartMaxCount = 3, Level = 1 }.OnSerialize(data);
                var hero = Spawn(netId, 1, isPlayer, PlayerHandlerId.PlayerMessageHandlerId, data).GetComponent<HeroNetController>();
                Hero = Hero ?? hero.MessageHandler;
                return hero;
            }

            public ThrowingObjectController SpawnThrowingObject(uint netId, Status state)
            {
                var data = Writer();
                new ThrowingObjectCreateInfo().OnSerialize(data);
                new ThrowingObjectSyncInfo { CurrentState = (int)state }.OnSerialize(data);
                return Spawn(netId, 2001, false, MessageId.THROWING_OBJECT, data).GetComponent<ThrowingObjectController>();
            }

            public RuneController SpawnRune(uint netId)
            {
                // 68: RuneMessageHandler's handler id.
                var data = Writer();
                new RuneCreateInfo { SkinName = "star" }.OnSerialize(data);
                // The rune's handler id is given as a plain uint, 68u; Spawn converts either an
                // enum or a number with Convert.ToUInt32.
                return Spawn(netId, GameObjectType.RuneEnergyController, false, 68u, data).GetComponent<RuneController>();
            }

            public void Destroy(uint netId)
            {
                _client.DestroyNetworkObject(netId);
                // The frame lets the destruction take effect before the caller checks it.
                EngineHost.Frame();
            }

            private LidgrenGameObject Spawn(uint netId, uint prefabId, bool isPlayer, object handlerId, BinaryWriter data)
            {
                // The spawn sits at the origin and carries one handler message, addressed to the
                // object's own net id.
                var spawn = new NetSpawnObject { NetId = netId, PrefabId = prefabId, IsPlayer = isPlayer, Position = new GameServer.Network.Protocol.ProtoVector2(), SerializedHandlerInfo = new NetSerializedHandlerInfo() };
                spawn.SerializedHandlerInfo.Messages.Add(new NetHandlerMessage { NetId = netId, HandlerId = Convert.ToUInt32(handlerId), Data = Bytes(data) });
                var spawned = LidgrenGameObject.Spawn(spawn, _client.ServerConnection, _client);
                // One frame lets the new object run its start-up and apply the spawn data before
                // the caller inspects it.
                EngineHost.Frame();
                return spawned;
            }

            /// <summary>A server message to one of an object's handlers, queued on the object as the client does.</summary>
            public void Send(LidgrenNetworkBehaviour handler, Enum command, object body)
            {
                // The command enum becomes the message's int command, and its body is serialized
                // into a buffer.
                var message = new NetMessage(Convert.ToInt32(command));
                message.SetMessage(body);
                var data = Writer();
                message.ToSimpleBinBuff(data);
                var identity = handler.MyNetworkIdentity;
                // The message goes on the object's queue with the handler's id, as if it had come
                // over the network, and the frame that follows handles it.
                identity.AddHandlerMessage(new NetHandlerMessage { NetId = identity.NetId, HandlerId = handler.GetHandlerId(), Data = Bytes(data) }, message);
                EngineHost.Frame();
            }

            public void Change(ThrowingObjectController thing, Status status, uint holder)
            {
                // Holder is the net id of the hero the object goes to, or 0 for none.
                Send(thing.Handler, MessageId.THROWING_OBJECT_CHANGE_RSP, new ThrowingObjectChangeRsp { ObjectStatus = status, ObjectInfo = new ThrowingObjectInfo { PlayerNetId = holder } });
            }

            public void Buff(BuffType type, float lifeTime, float value, int id)
            {
                // Every buff goes to the first hero and is marked as having a duration.
                Send(Hero, Cmd.CS_SERVICE_HERO_CMD_BUFF_APPLY, new PlayerBuffApplyRsp
                {
                    BuffObject = new BuffObjectProto { Type = (int)type, BuffLifeTime = lifeTime, BuffValue = value, Id = id, HasDuration = true }
                });
            }

            public void Die(HeroNetController hero, float x, float y, int respawnTime)
            {
                // The kill info names the dying hero by the player id on its network identity; the
                // respawn point and time come from the arguments.
                Send(hero.MessageHandler, Cmd.CS_SERVCIE_HERO_CMD_RESPAWN_RESP, new PlayerRespawnRsp
                {
                    RespawnPosition = new MeltaLin.Protocol.ProtoVector2 { X = x, Y = y },
                    RespawnTime = respawnTime,
                    KillInfo = new PlayerKillInfo { KillerId = "someone", DeadId = hero.MessageHandler.MyNetworkIdentity.PlayerId }
                });
            }

            /// <summary>The handler messages with this command that reached the server, once there are count.</summary>
            public List<NetMessage> Sent(Enum command, int count = 1)
            {
                var wanted = Convert.ToInt32(command);
                // Each poll drains every message waiting on the server, so entries for other
                // commands are kept in _sent too.
                EngineHost.RunUntil(() =>
                {
                    NetIncomingMessage im;
                    while ((im = _server.ReadMessage()) != null)
                    {
                        var header = new PacketHeader();
                        var packet = new NetMessage(0);
                        // Only data packets whose header is a UDP update, and whose body parses,
                        // carry handler data; everything else is skipped.
                        if (im.MessageType == NetIncomingMessageType.Data && header.FromMessage(im) && header.Command == (int)NetCommand.UDPUpdate && packet.FromMessage(im))
                        {
                            foreach (var entry in packet.GetMessage<NetCommandMessage>().HandlerData)
                            {
                                var message = new NetMessage(0);
                                // Each handler entry's payload is decoded into its own NetMessage,
                                // which holds the command the client sent.
                                message.FromSimpleBuff(new BinaryReader(new MemoryStream(NetworkMessageUtils.NetHandlerMessageFromBytes(entry).Data)));
                                _sent.Add(message);
                            }
                        }
                    }
                    return _sent.Count(m => m.Command == wanted) >= count;
                }, 5);
                // RunUntil's result is ignored, so on timeout this returns fewer than count
                // messages, and it returns more when more have arrived.
                return _sent.Where(m => m.Command == wanted).ToList();
            }

            public void Dispose()
            {
                _client.ShutDown();
                _server.Shutdown("done");
            }
        }

        private static BinaryWriter Writer() { return new BinaryWriter(new MemoryStream()); }

        /// <summary>
        /// MemoryStream.ToArray copies the stream's whole contents whatever its position, so
        /// everything written so far is returned.
        /// </summary>
        private static byte[] Bytes(BinaryWriter writer) { return ((MemoryStream)writer.BaseStream).ToArray(); }
    }
}

/*
 * Unity component that connects a Lidgren NetClient to the server, keeps the client's table of
 * networked objects by net id, and exchanges messages with the server. Message-attributed handlers
 * cover incoming traffic: spawn and add-player replies create objects through
 * LidgrenGameObject.Spawn, destroy messages remove listed objects, and UDP update packets are
 * split into per-object handler messages queued on each target object. Outgoing handler messages
 * are buffered per delivery method and sequence channel, then packed into one UDPUpdate message
 * per buffer and sent in LateUpdate, or at once on request. PrepareAndStart must run before any
 * send, since CreateMessage and SendNetMessage use the NetClient it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client.Utils;
using GameServer.ServerGameEngine.Network.Networking;
using Lidgren.Network;
using UnityEngine;
using Random = System.Random;
using System.IO;
using Assets.Code.Utils;

namespace GameServer.ServerGameEngine.Network.Client
{
    /// <summary>
    /// 用于与框架服务端LidgrenGameObject对应
    /// 负责客户端与服务端的网络通信
    /// 使用lidgren-network库
    /// </summary>
    public class LidgrenClient : LidgrenPeer
    {
        private string _playerId;
        // The communication object
        private NetClient _client;
        /// <summary>
        /// Live networked objects keyed by net id. AddNetworkObject ignores a second object with
        /// the same id, and OnDisconnected empties the table.
        /// </summary>
        private Dictionary<uint, LidgrenGameObject> _nodes = new Dictionary<uint, LidgrenGameObject>();
        private List<LidgrenGameObject> _copyOfPlayers = new List<LidgrenGameObject>();
        private ServerTimeCalibration _serverTimeCalibration = new ServerTimeCalibration(0.5f);
        private List<NetHandlerMessage> _netHandlerMessageList = new List<NetHandlerMessage>();
        /// <summary>
        /// Outgoing handler messages waiting to be flushed, grouped under a key built by
        /// CacheChannelMessage from the delivery method and the sequence channel.
        /// </summary>
        private Dictionary<int, List<NetHandlerMessage>> _channelMessageDictionary = new Dictionary<int, List<NetHandlerMessage>>();
        /// <summary>
        /// Multiplier that separates the channel from the delivery method in the cache key.
        /// Decoding the key with % and / relies on every delivery method value being below it.
        /// </summary>
        private const int SequenceBase = 100;
        private System.IO.MemoryStream _memoryBuffer = new System.IO.MemoryStream(1024);

        public event Action<LidgrenGameObject> OnAddNetworkObject;

        public event Action<LidgrenGameObject> OnRemoveNetworkObject;

        public event Action<NetConnection> OnNetworkConnectionEvent;

        public LidgrenClient()
        {
            // Collects the handlers of this instance; CacheMessageHandlers later adds another
            // object's handlers to the same combined value.
            _messageHandlers = MessageHandlerHelper.CacheMessageHandlers(this);
        }

        public void CacheMessageHandlers(object handlerObject)
        {
			_messageHandlers += MessageHandlerHelper.CacheMessageHandlers(handlerObject);
        }

        private void LateUpdate()
        {
            // Flushes once per frame while the client runs, so handler messages queued during a
            // frame leave together. Before PrepareAndStart, or once the peer stops running, they
            // stay buffered.
            if (_client != null && _client.Status == NetPeerStatus.Running)
            {
                //1.if has cached netHandlerMessage, wrap as one NetMessage, and send it
                RealSendNetHandlerMessage();
            }
        }

        public NetOutgoingMessage CreateMessage()
        {
            return _client.CreateMessage();
        }
        
        public NetConnection ServerConnection
        {
            get { return _client.ServerConnection; }
        }

        public void PrepareAndStart(IPEndPoint ep, NetPeerConfiguration config)
        {
            // The NetClient and the event hooks are created only on the first call. A reconnect
            // reuses the client and does not subscribe OnConnected and OnDisconnected a second
            // time.
            if (_client == null)
            {
                _client = new NetClient(config);
                //hook up to some network events
                ConnectedHandler += OnConnected;
                DisconnectedHandler += OnDisconnected;
                gameObject.AddComponent<PhysicsFrameCount>();
            }

            NetOutgoingMessage hailMessage = _client.CreateMessage("This is the hello message");
            _client.Start(); //in actual start, socket is created
            _client.Connect(ep, hailMessage);
            RegisterAsPeer(_client);
        }

        public void ShutDown()
        {
            _client.Shutdown("bye");
            // With all subscribers dropped, connection events raised after shutdown reach no
            // listener.
            OnNetworkConnectionEvent = null;
        }

        public LidgrenGameObject GetNetworkObject(uint netId)
        {
            LidgrenGameObject lidgrenGameObject;
            _nodes.TryGetValue(netId, out lidgrenGameObject);
            return lidgrenGameObject;
        }

        public void DestroyNetworkObject(uint netId)
        {
            LidgrenGameObject lidgrenGameObject = GetNetworkObject(netId);
            if (lidgrenGameObject == null)
            {
                Logger.LogWarningFormat("net object not found, netid={0}", netId);
                return;
            }

            Logger.LogInfoFormat("destroy net object, netid={0}", netId);
            // Behaviours get their NetworkDestroy callback before the game object is unspawned or
            // destroyed.
            lidgrenGameObject.OnNetworkDestroy();
            var unspawnHandler = LidgrenGameObject.GetUnSpawnHandler(lidgrenGameObject.PrefabId);
            bool finished = false;
            if (unspawnHandler != null)
            {
                // An unspawn handler that returns true takes ownership of the game object, and the
                // default Destroy is skipped.
                finished = unspawnHandler(lidgrenGameObject.gameObject);
            }

            if (!finished)
            {
                //default operation
                UnityEngine.Object.Destroy(lidgrenGameObject.gameObject);
            }
            else
            {
                Logger.LogInfoFormat("unspawnHandler stopped destroying net object, netid={0}, prefabid={1}", netId, lidgrenGameObject.PrefabId);
            }
            // The object leaves _nodes and OnRemoveNetworkObject fires, whichever path disposed of
            // the game object.
            RemoveNetworkObject(lidgrenGameObject);
        }

        internal void AddNetworkObject(LidgrenGameObject lidgrenGameObject)
        {
            // A duplicate net id is ignored without raising OnAddNetworkObject. This lets Spawn
            // call this method for objects that are already registered.
            if (_nodes.ContainsKey(lidgrenGameObject.NetId))
            {
                return;
            }

            _nodes.Add(lidgrenGameObject.NetId, lidgrenGameObject);

            if (OnAddNetworkObject != null)
            {
                OnAddNetworkObject(lidgrenGameObject);
            }
        }

        internal void RemoveNetworkObject(LidgrenGameObject lidgrenGameObject)
        {
            _nodes.Remove(lidgrenGameObject.NetId);
            if (OnRemoveNetworkObject != null)
            {
                OnRemoveNetworkObject(lidgrenGameObject);
            }
        }

        public List<LidgrenGameObject> GetPlayers()
        {
            return _copyOfPlayers;
        }

        #region processing message

        #region construct and command

        [Message((int) NetCommand.Spawn, typeof (NetSpawnMessage))]
        private void OnSpawnMessage(NetMessage msg)
        {
            NetSpawnMessage data = msg.GetMessage<NetSpawnMessage>();
            Logger.LogFormat("get a spawn message, object num={0}", data.SpawnList.Count);
            foreach (var netSpawnObject in data.SpawnList)
            {
                // For objects that already exist, Spawn refreshes their state and returns them. A
                // repeated spawn list therefore does not duplicate objects.
                LidgrenGameObject.Spawn(netSpawnObject, msg.Sender, this);
            }
        }

        [Message((int) NetCommand.AddPlayerResponse, typeof (NetAddPlayerRsp))]
        private void OnAddPlayerMessage(NetMessage msg)
        {
            NetAddPlayerRsp req = msg.GetMessage<NetAddPlayerRsp>();
            LidgrenGameObject gameObject = LidgrenGameObject.Spawn(req.PlayerObject, msg.Sender, this);
            if (gameObject == null)
            {
                Logger.LogErrorFormat("fail to spawn player, check the spawn handler");
                return;
            }
            Logger.LogFormat("on add player message, player id={0}, net id={1}", _playerId, gameObject.NetId);
            // Tags the spawned object with the value set through the PlayerId property;
            // FindPlayerBy searches by this tag.
            gameObject.PlayerId = _playerId;
        }

        [Message((int) NetCommand.Destroy, typeof (NetDestoryMessage))]
        private void OnDestoryMessage(NetMessage msg)
        {
            Logger.Log("receive destroy msg, destroy all net objects");
            NetDestoryMessage netDestoryMessage = msg.GetMessage<NetDestoryMessage>();
            // Only the listed net ids are destroyed. DestroyNetworkObject logs and skips unknown
            // ids.
            foreach (uint netId in netDestoryMessage.NetIdList)
            {
                DestroyNetworkObject(netId);
            }
        }

        #endregion

        #region custom handler message

        [Message((int) NetCommand.UDPUpdate, typeof (NetCommandMessage))]
        private void OnUpdateMessage(NetMessage msg)
        {
            //save debug time
            DateTime now = DateTime.Now;
            // Stamps the receive time in milliseconds into the header. AddHandlerMessage copies
            // the header's debug times for each handler message.
            msg.Header.AddDebugTime("c_updateMessage", Assets.Code.Utils.Utils.CurrentTimeMs(now));
            NetCommandMessage udpMsg = msg.GetMessage<NetCommandMessage>();

            NetMessage result = new NetMessage(NetCommand.None, null);

            int composeMsgLength = 0;

            if (udpMsg.ExtraData != null)
            {
                composeMsgLength += udpMsg.ExtraData.Length;
            }

            HashSet<uint> pGameObjs = new HashSet<uint>();
            // Each entry holds one serialized NetHandlerMessage. Entries that fail to decode, or
            // that name an unknown net id, are skipped so the rest of the packet still applies.
            for (int handlerDataIdx = 0; handlerDataIdx < udpMsg.HandlerData.Count; ++handlerDataIdx)
            {
                NetHandlerMessage handlerMessage =
                    NetworkMessageUtils.NetHandlerMessageFromBytes(udpMsg.HandlerData[handlerDataIdx]);

                if (handlerMessage == null)
                {
                    Logger.LogWarningFormat("handler data is null");
                    continue;
                }

                LidgrenGameObject lidgrenGameObject = GetNetworkObject(handlerMessage.NetId);

                if (lidgrenGameObject == null)
                {
                    Logger.LogWarningFormat("network object not found, net id={0}", handlerMessage.NetId);
                    continue;
                }

                // The message is only queued here. The object dispatches it to its behaviour in
                // its next FixedUpdate, Update or LateUpdate.
                lidgrenGameObject.AddHandlerMessage(handlerMessage, msg);
            }
        }

        #endregion

        #endregion

        private void OnConnected(NetConnection conn)
        {
            Logger.Log("Connected");
            if (OnNetworkConnectionEvent != null)
            {
                OnNetworkConnectionEvent(conn);
            }
        }

        private void OnDisconnected(NetConnection conn)
        {
            Logger.Log("Disconnected");

            foreach (var netObject in _nodes.Values)
            {
                // Unity's bool conversion skips entries whose game object was already destroyed.
                if (netObject)
                {
                    // Objects are destroyed immediately, bypassing unspawn handlers and
                    // OnRemoveNetworkObject. The table is cleared after the loop because a
                    // dictionary cannot change while it is enumerated.
                    GameObject.DestroyImmediate(netObject.gameObject);
                }
            }

            _nodes.Clear();
            if (OnNetworkConnectionEvent != null)
            {
                OnNetworkConnectionEvent(conn);
            }
        }

        /// <summary>
        /// prepare add player message, and send it to server
        /// add playerid into the message, mainly use it for forward test
        /// can remove the playerId in the future.
        /// </summary>
        public void SendAddPlayer(string clientPlayerId, string playerId, byte[] extraMessage = null)
        {
            NetMessage msg = new NetMessage(NetCommand.AddPlayerRequest, _client.ServerConnection);
            //id for e2
            msg.Header.PlayerId = clientPlayerId;
            NetAddPlayerReq addPlayerReq = msg.CreateMessage<NetAddPlayerReq>();
            //id for e3
            addPlayerReq.PlayerId = playerId;
            if (extraMessage != null)
            {
                addPlayerReq.ExtraData = extraMessage;
            }

            // Reliable delivery keeps the request from being dropped. The reply comes back as
            // AddPlayerResponse, which OnAddPlayerMessage handles.
            msg.DeliveryMethod = NetDeliveryMethod.ReliableUnordered;
            SendNetMessage(msg);
            Logger.LogFormat("send add player request, playerId={0}", playerId);
        }

        public GameObject FindPlayerBy(string playerId)
        {
            GameObject player = null;
            // Linear scan that returns the first object whose PlayerId matches, or null when none
            // does.
            foreach (var obj in _nodes.Values)
            {
                if (obj.PlayerId == playerId)
                {
                    player = obj.gameObject;
                    break;
                }
            }

            return player;
        }

        public string PlayerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }

        public NetClient NetClient
        {
            get { return _client; }
        }

        public void SendNetMessage(NetMessage msg)
        {
            NetOutgoingMessage custumMessage = CreateMessage();
            // This stamp is in DateTime ticks, while the other debug stamps in this class are in
            // milliseconds.
            msg.Header.AddDebugTime("c_send", DateTime.Now.Ticks);
            // A message that fails to serialize is logged and dropped, and nothing reaches the
            // network.
            if (!msg.ToMessage(custumMessage))
            {
                Logger.LogErrorFormat("fail to send message, fails to message ");
                return;
            }

            _client.SendMessage(custumMessage, msg.DeliveryMethod);
        }

        internal static void CacheChannelMessage<T>(
            Dictionary<int, List<T>> channelMessageDictionary, T handlerMessage,
            NetDeliveryMethod method = NetDeliveryMethod.UnreliableSequenced, int sequenceChannel = 0)
        {
            // Example: a delivery method value of 2 on sequence channel 3 gives key 2 + 3*100 =
            // 302. RealSendCachedChannelMessage decodes it back as 302 % 100 = 2 and 302 / 100 =
            // 3.
            int key = ((int) method) + (sequenceChannel*SequenceBase);

            List<T> list;
            if (!channelMessageDictionary.TryGetValue(key, out list))
            {
                list = new List<T>();
                channelMessageDictionary.Add(key, list);
            }

            list.Add(handlerMessage);
        }

        public void SendHandlerMessage(NetHandlerMessage handlerMessage,
            NetDeliveryMethod method = NetDeliveryMethod.UnreliableSequenced, int sequenceChannel = 0, bool immediate = false)
        {
            CacheChannelMessage(_channelMessageDictionary, handlerMessage, method, sequenceChannel);
            // Without immediate, the message waits for the next LateUpdate flush, together with
            // every other message queued under the same key.
            if (immediate)
            {
                RealSendNetHandlerMessage();
            }
        }

        private void RealSendNetHandlerMessage()
        {
            RealSendCachedChannelMessage(_channelMessageDictionary, NetHandlerMessageComposer, this);
        }

        public static void RealSendCachedChannelMessage<T>(Dictionary<int, List<T>> channelMessageDictionary,
            Func<IList, LidgrenClient, NetMessage> messageComposer, LidgrenClient client)
        {
            // Lists are cleared but kept in the dictionary, so changing them during enumeration is
            // allowed and each key's list is reused on the next flush.
            foreach (var keyValue in channelMessageDictionary)
            {
                List<T> cachedMsgList = keyValue.Value;
                if (cachedMsgList.Count == 0)
                {
                    continue;
                }

                //1.generate the outgoining message
                NetOutgoingMessage outgoing = client.CreateMessage();

                // The composer builds a single packet from all messages cached under one key.
                NetMessage messageContainer = messageComposer(cachedMsgList, client);
                //3.send all net handler messages(some may discard)
                NetDeliveryMethod method = (NetDeliveryMethod) (byte) (keyValue.Key % SequenceBase);
                int seqChannel = keyValue.Key/SequenceBase;
                messageContainer.ToMessage(outgoing);
                NetClient netClient = client._client;
                // The method is static, yet it reads the private _client of the passed instance,
                // so that client must already be started.
                netClient.SendMessage(outgoing, netClient.ServerConnection, method, seqChannel);
                cachedMsgList.Clear();
            }
        }

        static NetMessage NetHandlerMessageComposer(IList messageList, LidgrenClient client)
        {
            // The cast needs a list of NetHandlerMessage; any other element type gives null, and
            // the loop below would then throw.
            IList<NetHandlerMessage> netHandlerMessageList = messageList as IList<NetHandlerMessage>;
            NetMessage messageContainer = new NetMessage(NetCommand.UDPUpdate, null);
            NetCommandMessage commandMessage = messageContainer.CreateMessage<NetCommandMessage>();
            DateTime now = DateTime.Now;

            messageContainer.Header.AddDebugTime("c_RealSendMessage", Assets.Code.Utils.Utils.CurrentTimeMs(now));
            foreach (NetHandlerMessage netHandlerMessage in netHandlerMessageList)
            {
                commandMessage.HandlerData.Add(NetworkMessageUtils.NetHandlerMessageToBytes(netHandlerMessage));

                //save debug time in handler message
                LidgrenGameObject gameObject = client.GetNetworkObject(netHandlerMessage.NetId);
                List<DebugTime> debugTimeList;
                // A stamp is added only when the target object already holds a debug-time list
                // under this message's hash code.
                if (gameObject != null && gameObject.NethandlerMessage2DebugTimeDic.TryGetValue(netHandlerMessage.GetHashCode(), out debugTimeList))
                {
                    DebugTime newDebugTime = new DebugTime();
                    newDebugTime.Key = "c_realSendMessage";
                    newDebugTime.Value = Assets.Code.Utils.Utils.CurrentTimeMs(now);
                    debugTimeList.Add(newDebugTime);
                }

            }
            return messageContainer;
        }

        protected override void PrintMyLog(float time)
        {
        }
    }

    /// <summary>
    /// SubNetMessage{type, content}
    /// </summary>
    public class SubNetMessage
    {
        public Type SubNetMessageType;
        public object Content;
    }
}

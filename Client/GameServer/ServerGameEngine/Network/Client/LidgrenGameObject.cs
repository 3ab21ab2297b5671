/*
 * Unity component that gives a game object its network identity and routes server data to the
 * LidgrenNetworkBehaviour components on it. Spawn creates or reuses an object for a server spawn
 * record, using registered prefabs, pooled item containers or spawn handlers. It then fills in the
 * object's ids, starts its behaviours, applies serialized state and registers the object with the
 * LidgrenClient. At runtime the client queues handler messages through AddHandlerMessage. Every
 * FixedUpdate, Update and LateUpdate drains the queue, passing each message to the behaviour
 * registered under its handler id. The prefab, spawn and unspawn registries are static and shared
 * by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client.Utils;
using GameServer.ServerGameEngine.Network.Networking;
using Lidgren.Network;
using ProtoBuf;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameServer.ServerGameEngine.Network.Client
{
    /// <summary>
    /// register it to client by "LidgrenClient.AddNetworkObject", finished automatically by Spawn function
    /// register reveive message handler by "RegisterHandler", used in handler behaviour
    /// </summary>
    public class LidgrenGameObject: MonoBehaviour
    {
        public uint Id;
        public uint PrefabId;
        public bool IsLocalPlayer;
        public string PlayerId;
        public NetConnection Connection;
        public float ServerCreateTime;
        public Action<Vector2> DoMoveHandler;
        public Action<Vector2, Vector2, NetMoveMsg> DoPositionHandler;
        public Action<Vector2> DoRotateHandler;

        public uint NetId { get { return Id; } set { Id = value; } }

        private LidgrenNetworkBehaviour[] _networkBehaviours;
        private LidgrenClient _lidgrenClient;
        private Dictionary<uint, LidgrenNetworkBehaviour> _handlerMessageHandler = new Dictionary<uint, LidgrenNetworkBehaviour>();
        private Queue<object> _subNetMessages = new Queue<object>();
        /// <summary>
        /// Per-object calibration, seeded in Start with the server creation time against the local
        /// Time.time.
        /// </summary>
        private ServerTimeCalibration _serverTimeCalibration = new ServerTimeCalibration(0.85f);
        /// <summary>
        /// Static registries keyed by prefab id and shared by every instance; a later registration
        /// for the same id replaces the earlier one.
        /// </summary>
        private static Dictionary<uint, GameObject> _prefabs = new Dictionary<uint, GameObject>();
        private static Dictionary<Type, Action<LidgrenGameObject, object>> _messageHandlers = null;
        /// <summary>
        /// Handler messages waiting for dispatch. AddHandlerMessage fills the queue and
        /// NetHandleMessage empties it.
        /// </summary>
        private Queue<NetHandlerMessage> _messageQueue = new Queue<NetHandlerMessage>(10);
        private static Dictionary<uint, Func<Vector3, uint, GameObject>> _spawnHandlers = new Dictionary<uint, Func<Vector3, uint, GameObject>>();
        private static Dictionary<uint, Func<GameObject, bool>> _unSpawnHandlers = new Dictionary<uint, Func<GameObject, bool>>();
        public LidgrenClient LidgrenClient { get { return _lidgrenClient; } }
        //save the time point of one netmessage, used for calculate time information of client-server transfer
        internal Dictionary<int, List<DebugTime>> NethandlerMessage2DebugTimeDic =
            new Dictionary<int, List<DebugTime>>();

        public LidgrenGameObject()
        {
            // The first instance constructed builds the static table, so the NetMessage entry
            // stays bound to that instance's method.
            if(_messageHandlers == null)
            {
                _messageHandlers = new Dictionary<Type, Action<LidgrenGameObject, object>>();
                _messageHandlers[typeof(NetMessage)] = NetMessageeHandler;
            }
        }

        public static void RegisterSpawnHandler(uint prefabId, Func<Vector3, uint, GameObject> handler)
        {
            _spawnHandlers[prefabId] = handler;
        }

        public static void RegisterUnSpawnHandler(uint prefabId, Func<GameObject, bool> handler)
        {
            _unSpawnHandlers[prefabId] = handler;
        }

        internal static Func<Vector3, uint, GameObject> GetSpawnHandler(uint prefabId)
        {
            Func<Vector3, uint, GameObject> handler;
            _spawnHandlers.TryGetValue(prefabId, out handler);
            return handler;
        }

        internal static Func<GameObject, bool> GetUnSpawnHandler(uint prefabId)
        {
            Func<GameObject, bool> handler;
            _unSpawnHandlers.TryGetValue(prefabId, out handler);
            return handler;
        }

        public static void RegisterPrefab(uint prefabId, GameObject prefab)
        {
            // Rejects prefabs without this component, because Spawn needs the component on the
            // created instance to register the object.
            if (prefab.GetComponent<LidgrenGameObject>() == null)
            {
                throw new MissingComponentException("game object has no LidgrenGameObject, please add one " + prefabId);
            }
            _prefabs[prefabId] = prefab;
        }

        public static void UnregisterAll()
        {
            // Clears only the prefabs; spawn and unspawn handlers stay registered.
            _prefabs.Clear();
        }
        
        public void RegisterHandler(LidgrenNetworkBehaviour handler)
        {
            // One behaviour per handler id; registering another behaviour with the same id
            // replaces the first.
            _handlerMessageHandler[handler.GetHandlerId()] = handler;
        }

        public void AddHandlerMessage(NetHandlerMessage msg, NetMessage messagePacket)
        {
            _messageQueue.Enqueue(msg);
            List<DebugTime> debugTimeList =
                new List<DebugTime>(messagePacket.Header.ProtoHeader.DebugTimeList);
            // The list is keyed by the message's hash code, so NetHandlerMessageComposer and
            // OnHandlerMessage can find it. Building a new list means stamps added later do not
            // change the packet header's list.
            NethandlerMessage2DebugTimeDic[msg.GetHashCode()] = debugTimeList;
        }

        private void CacheBehaviours()
        {
            if (_networkBehaviours == null)
            {
                // GetComponents runs only once, so behaviours added to the object later are not
                // included.
                _networkBehaviours = GetComponents<LidgrenNetworkBehaviour>();
            }
        }

        private int OnHandlerMessage(NetHandlerMessage msg)
        {
            LidgrenNetworkBehaviour handler;
            if (!_handlerMessageHandler.TryGetValue(msg.HandlerId, out handler))
            {
                Logger.LogWarningFormat("handler not found, hander id={0}, game prefab={1}", msg.HandlerId, PrefabId);
                return -1;
            }
            
            handler.HandleMessage(msg);
            // The debug list is dropped only after a successful dispatch. A message with no
            // handler leaves its entry in place.
            NethandlerMessage2DebugTimeDic.Remove(msg.GetHashCode());
            return 0;
        }

        internal void OnNetworkStart()
        {
            Logger.LogFormat("start network on object, netid={0}, prefabid={1}", this.NetId, this.PrefabId);
            CacheBehaviours();
            for (int i = 0; i < _networkBehaviours.Length; i++)
            {
                var behaviour = _networkBehaviours[i];
                // Each behaviour runs in its own try block, so one that throws does not stop the
                // rest from starting.
                try
                {
                    behaviour.NetworStart();
                } catch(Exception e)
                {
                    Logger.LogError("Exception in OnNetworkStart:" + e.Message + " " + e.StackTrace);
                }
                
            }
        }

        internal void OnNetworkDestroy()
        {
            // Only OnNetworkStart fills _networkBehaviours, so this must run after it.
            for (int i = 0; i < _networkBehaviours.Length; i++)
            {
                var behaviour = _networkBehaviours[i];
                try
                {
                    behaviour.NetworkDestroy();
                }
                catch (Exception e)
                {
                    Logger.LogError("Exception in OnNetworkStart:" + e.Message + " " + e.StackTrace);
                }
            }
        }

        private void NetHandleMessage()
        {
            // Draining from all three update callbacks means a queued message is handled at the
            // earliest of the next FixedUpdate, Update or LateUpdate.
            while (_messageQueue.Count > 0)
            {
                NetHandlerMessage msg = _messageQueue.Dequeue();
                OnHandlerMessage(msg);
            }
        }

        public ServerTimeCalibration TimeCalibration { get { return _serverTimeCalibration; } }

        private void Start()
        {
            // For a freshly instantiated object, Spawn sets ServerCreateTime through Deserialize
            // synchronously, before Unity calls Start.
            TimeCalibration.AddNewDiff(ServerCreateTime, Time.time, false);
        }

        private void FixedUpdate()
        {
            NetHandleMessage();
        }

        private void Update()
        {
            NetHandleMessage();
        }

        private void LateUpdate()
        {
            NetHandleMessage();
        }

        public void AddNetMessage(object message)
        {
            _subNetMessages.Enqueue(message);
        }

        public void MoveMsgHandler(LidgrenGameObject lgo, object msg)
        {
            // msg must be a NetMoveMsg. The velocity doubles as the direction, and position and
            // velocity use only X and Y.
            NetMoveMsg moveMsg = msg as NetMoveMsg;
            Vector2 position = new Vector2(moveMsg.Object.Transform.Position.X, moveMsg.Object.Transform.Position.Y);
            Vector2 velocity = new Vector2(moveMsg.Object.Transform.Velocity.X, moveMsg.Object.Transform.Velocity.Y);
            Vector2 direction = velocity;

            if (lgo.DoMoveHandler != null)
            {
                lgo.DoMoveHandler(direction);
            }

            if(lgo.DoPositionHandler != null)
            {
                lgo.DoPositionHandler(position, velocity, moveMsg);
            }
        }

        public void NetMessageeHandler(LidgrenGameObject lgo, object msg)
        {
        }

        internal void Deserialize(NetSpawnObject netSpawnObject, bool init)
        {
            NetSerializedHandlerInfo info = netSpawnObject.SerializedHandlerInfo;
            // Without serialized handler info nothing is applied, and ServerCreateTime keeps its
            // previous value.
            if (info == null)
            {
                return;
            }
            this.ServerCreateTime = netSpawnObject.CreateTime;
            foreach (var data in info.Messages)
            {
                LidgrenNetworkBehaviour handler;
                // Handlers must be registered before this runs; data for an unregistered handler
                // id is skipped with a warning.
                if (!_handlerMessageHandler.TryGetValue(data.HandlerId, out handler))
                {
                    Logger.LogWarningFormat("handler not found, hander id={0}, game prefab={1}", data.HandlerId,this.PrefabId);
                    continue;
                }
                
                MemoryStream ms = new MemoryStream(data.Data);
                var br = new BinaryReader(ms);
                // Each handler reads from a separate stream over its own data block, so one
                // handler's reads cannot shift another's position.
                handler.OnDeserialize(br, init);
            }
        }

        public static LidgrenGameObject Spawn(NetSpawnObject netSpawnObject, NetConnection conn, LidgrenClient client)
        {
            // An object the client already knows is not recreated, but its state is still
            // deserialized and passed to AddNetworkObject below.
            LidgrenGameObject obj = client.GetNetworkObject(netSpawnObject.NetId);
            if (obj == null)
            {
                GameObject go = null;

                //1.find out the prefab go
                GameObject prefab;
                // A registered prefab takes precedence. The spawn handler for the same id is
                // consulted only when no prefab is registered.
                if (_prefabs.TryGetValue(netSpawnObject.PrefabId, out prefab))
                {
                    Logger.LogFormat("Create Prefab {0}", netSpawnObject.PrefabId);

                    // Server positions are two-dimensional, so z is set to 0.
                    Vector3 position = new Vector3(netSpawnObject.Position.X, netSpawnObject.Position.Y, 0);

                    // These item prefab ids take objects from ItemObjectManager containers,
                    // marking each container used, instead of instantiating.
                    if (netSpawnObject.PrefabId == 2001) // for throwing item
                    {
                        var container = ItemObjectManager.Instance.FetchItemObject<ThrowingObjectContainer>(2001, prefab, position);
                        container.IsUsed = true;
                        go = container.GetGameObject();
                    }
                    else if(netSpawnObject.PrefabId >= 3001 && netSpawnObject.PrefabId <= 3004) // for sync item
                    {
                        var container = ItemObjectManager.Instance.FetchItemObject<SyncObjectContainer>(netSpawnObject.PrefabId, prefab, position);
                        container.IsUsed = true;
                        go = container.GetGameObject();
                    }
                    else if(netSpawnObject.PrefabId >= 1001 && netSpawnObject.PrefabId <= 1006) // for bomb item add bomb object
                    {
                        var container = ItemObjectManager.Instance.FetchItemObject<BombObjectContainer>(netSpawnObject.PrefabId, prefab, position);
                        container.IsUsed = true;
                        go = container.GetGameObject();
                    }
                    else
                    {
                        go = GameObject.Instantiate(prefab, position, Quaternion.identity);
                    }
                }
                else
                {
                    //2.get from the spawn handler
                    Func<Vector3, uint, GameObject> spawnHandler = GetSpawnHandler(netSpawnObject.PrefabId);
                    if (spawnHandler == null)
                    {
                        Logger.LogWarningFormat("no object spawn handler found, cannot initiate game object, prefab id={0}", netSpawnObject.PrefabId);
                        return null;
                    }

                    Vector3 position = new Vector3(netSpawnObject.Position.X, netSpawnObject.Position.Y, 0);
                    go = spawnHandler(position, netSpawnObject.PrefabId);
                    if (go == null)
                    {
                        Logger.LogWarningFormat("fail to object spawn game object, prefab id={0}", netSpawnObject.PrefabId);
                        return null;
                    }
                }

                //3.register the LidgrenGameObject
                obj = go.GetComponent<LidgrenGameObject>();
                // A created object that lacks the component is left in the scene unregistered, and
                // null is returned.
                if (obj == null)
                {
                    Logger.LogWarningFormat("no LidgrenGameObject found for this game object, please add one, prefab={0}", netSpawnObject.PrefabId);
                    return null;
                }
                obj.Id = netSpawnObject.NetId;
                obj.IsLocalPlayer = netSpawnObject.IsPlayer;
                obj.Connection = conn;
                obj.PrefabId = netSpawnObject.PrefabId;
                // Ids, connection and client are all set before OnNetworkStart, so behaviours can
                // read them when they start.
                obj._lidgrenClient = client;
                obj.OnNetworkStart();

            }
            else
            {
                Logger.LogFormat("object already exist, player id={0}, net id={1}", obj.PlayerId, obj.NetId);
            }

            // Runs with init true for new and existing objects alike; AddNetworkObject then
            // ignores an object already in the table.
            obj.Deserialize(netSpawnObject, true);
            client.AddNetworkObject(obj);
            return obj;
        }
    }
}

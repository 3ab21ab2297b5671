/*
 * Unity component that carries one handler's network traffic for an object whose identity is a
 * LidgrenGameObject on the same GameObject. Incoming NetHandlerMessage bytes are parsed into a
 * NetMessage, given any debug times kept for them and routed by command through a handler table
 * obtained in the constructor. Outgoing messages are written into a static MemoryStream shared by
 * every instance, copied out with ToArray, tagged with NetId and HandlerId and passed to the
 * identity's LidgrenClient. Subclasses supply MyHandlerId and may override OnHandlerMessage,
 * OnSerialize, OnDeserialize and the start and destroy hooks.
 */
using System.Collections.Generic;
using System.IO;
using GameServer.Network.Protocol;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client
{
    public class LidgrenNetworkBehaviour : MonoBehaviour, INetworkHandler
    {
        private static MemoryStream _memoryStream = new MemoryStream(1024*100);
        private LidgrenGameObject _myNetworkIdentity;
        private MessageHandlers _messageHandlers;
        /// <summary>
        /// Static, so the statistics printed by PrintLog are shared by every instance.
        /// </summary>
        private static Assets.Code.Utils.MessageStatis _messageStatis = new Assets.Code.Utils.MessageStatis();

        public LidgrenGameObject MyNetworkIdentity
        {
            get
            {
                // The lookup is cached once found; while the component is missing, each access
                // searches again, logs a warning and returns null.
                if (_myNetworkIdentity == null)
                {
                    _myNetworkIdentity = GetComponent<LidgrenGameObject>();
                    if (_myNetworkIdentity == null)
                    {
                        Logger.LogWarningFormat("no lidgrenGameObject found, please add one.");
                    }
                }
                return _myNetworkIdentity;
            }
        }

        public int HandleMessage(NetHandlerMessage msg)
        {
            // A message with no payload is ignored and still returns 0; only a parse failure
            // returns -1.
            if (msg.Data == null)
            {
                return 0;
            }

            NetMessage message = new NetMessage(NetCommand.Nop);
            MemoryStream ms = new MemoryStream(msg.Data);
            BinaryReader br = new BinaryReader((ms));



            if (message.FromSimpleBuff(br) == false)
            {
                Logger.LogErrorFormat("net message from buffer failed, object prefab={0}, handler id={1}",
                    MyNetworkIdentity.PrefabId, GetHandlerId());
                return -1;
            }

            List<DebugTime> debugTimeList;
            // Debug times the identity stored under this message's hash code are copied into the
            // parsed header before dispatch.
            if (MyNetworkIdentity.NethandlerMessage2DebugTimeDic.TryGetValue(msg.GetHashCode(), out debugTimeList))
            {
                message.Header.ProtoHeader.DebugTimeList.AddRange(debugTimeList);
            }

            OnHandlerMessage(message);
            return 0;
        }

        protected virtual void OnHandlerMessage(NetMessage msg)
        {
            MessageHandlers.MessageHandler handler = _messageHandlers.FindMessageHandler(msg.Command);
            if (handler != null)
            {
                handler(msg);
            }
            else
            {
                // The command is logged in hex, e.g. command 26 appears as 0x1A.
                Logger.LogWarningFormat("message handler not found, command=0x{0:X}", msg.Command);
            }
        }

        public uint GetHandlerId()
        {
            return MyHandlerId();
        }

        protected virtual uint MyHandlerId()
        {
            // Any subclass that reaches GetHandlerId, through Serialize or SendHandlerMessage,
            // must override this or the call throws.
            throw new System.NotImplementedException("MyHandlerId Not Specified!");
        }

        internal bool Serialize(NetHandlerMessage handlerMessage, bool init)
        {
            // SetLength(0) truncates the shared stream so ToArray holds only the bytes written here.
            _memoryStream.SetLength(0);
            BinaryWriter bw = new BinaryWriter(_memoryStream);
            // The base OnSerialize returns false, so without an override nothing is filled in and
            // handlerMessage is left unchanged.
            if (OnSerialize(bw, init) == false)
            {
                return false;
            }
            handlerMessage.NetId = MyNetworkIdentity.NetId;
            handlerMessage.HandlerId = GetHandlerId();
            handlerMessage.Data = _memoryStream.ToArray();
            return true;
        }

        internal void Deserialize(NetHandlerMessage handlerMessage, bool init)
        {
            // With no Data, OnDeserialize is not called at all.
            if (handlerMessage.Data == null)
            {
                return;
            }
            MemoryStream ms = new MemoryStream(handlerMessage.Data);
            BinaryReader br = new BinaryReader(ms);
            OnDeserialize(br, init);
        }

        internal void NetworStart()
        {
            // Registration is skipped without an identity, but OnNetworkStart still runs.
            if (MyNetworkIdentity != null)
            {
                MyNetworkIdentity.RegisterHandler(this);
            }
            
            OnNetworkStart();
        }

        public virtual void OnNetworkStart()
        {
        }

        internal void NetworkDestroy()
        {
            if (MyNetworkIdentity != null)
            {
                
            }
            // The destroy hook runs whether or not an identity is present.
            OnNetworkDestroy();
        }

        public virtual bool OnSerialize(BinaryWriter writer, bool init)
        {
            return false;
        }

        public virtual void OnDeserialize(BinaryReader reader, bool init)
        {
        }

        public virtual void OnNetworkDestroy()
        {
        }

        public void SendHandlerMessage(NetMessage message, bool immediate = false)
        {
            // Truncating the shared stream first keeps bytes from an earlier write out of this
            // message.
            _memoryStream.SetLength(0);

            NetHandlerMessage innerMsg = new NetHandlerMessage();
            BinaryWriter bw = new BinaryWriter(_memoryStream);
            if (message.ToSimpleBinBuff(bw) == true)
            {
                innerMsg.Data = _memoryStream.ToArray();
            }
            else
            {
                // After a buffering failure the message is still sent, with Data left null.
                Logger.LogErrorFormat("message failed to buff, message command={0}", message.Command);
            }
            try
            {
                innerMsg.NetId = MyNetworkIdentity.NetId;
                innerMsg.HandlerId = GetHandlerId();
                MyNetworkIdentity.LidgrenClient.SendHandlerMessage(innerMsg, message.DeliveryMethod,
                    message.SequenceChannel, immediate);
            }
            catch (System.Exception ex)
            {
                // Exceptions from the send path, such as from a missing identity, are logged as
                // warnings and not rethrown, so the caller gets no failure signal.
                Logger.LogWarning("Exception in sendhandlermessage:" + ex.Message, null);
            }
        }

        private static float _lastPrintTime = 0;

        public static void PrintLog()
        {
            // The first call only records the time; later calls report over the seconds since the
            // previous call, e.g. calls at 10 s and 15 s report over 5 s.
            if (_lastPrintTime <= 0)
            {
                _lastPrintTime = Time.time;
                return;
            }

            _messageStatis.PrintAverageLog(Time.time - _lastPrintTime, "client send");
            _lastPrintTime = Time.time;
        }

        public LidgrenNetworkBehaviour()
        {
            // The handler table is obtained for this instance at construction, before
            // OnHandlerMessage can look anything up in it.
            _messageHandlers = MessageHandlerHelper.CacheMessageHandlers(this);
        }
    }
}

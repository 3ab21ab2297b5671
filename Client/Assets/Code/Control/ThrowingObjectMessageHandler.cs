/*
 * Network behaviour that turns messages for one thrown object into C# events. It registers under
 * the THROWING_OBJECT handler id. Initial state arrives through OnDeserialize, which fills
 * ObjectInfo and SyncInfo from one stream and then raises OnDeserialized. Status-change responses
 * go to exactly one of seven status events, chosen by the reported status. Value-update messages
 * hand each key/value pair to the single OnKeyValue delegate, which the controller assigns.
 */
using System.IO;
using GameServer.ServerGameEngine.Network;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;

namespace Assets.Code.Control
{
    public class ThrowingObjectMessageHandler : LidgrenNetworkBehaviour
    {
        public event System.Action<ThrowingObjectInfo> OnAir;
        public event System.Action<ThrowingObjectInfo> OnHand;
        public event System.Action<ThrowingObjectInfo> OnLand;
        public event System.Action<ThrowingObjectInfo> OnDropping;
        public event System.Action<ThrowingObjectInfo> OnReseting;
        public event System.Action<ThrowingObjectInfo> OnReseted;
        public event System.Action<ThrowingObjectInfo> OnEaten;
        public event System.Action OnDeserialized;
        /// <summary>
        /// Created eagerly, so listeners can read default values before the first deserialization.
        /// </summary>
        public ThrowingObjectCreateInfo ObjectInfo = new ThrowingObjectCreateInfo();
        public ThrowingObjectSyncInfo SyncInfo = new ThrowingObjectSyncInfo();
        void Start()
        {
        }

        protected override uint MyHandlerId()
        {
            return (uint) MessageId.THROWING_OBJECT;
        }

        /// <summary>
        /// The read order is fixed: the create-info message comes first and the sync info's two
        /// integers follow. The data must have been written in that same order.
        /// </summary>
        public override void OnDeserialize(BinaryReader reader, bool init)
        {
            ObjectInfo.OnDeserialize(reader);
            SyncInfo.OnDeserialize(reader);
            // Raised only after both parts are read, so a subscriber such as the controller's
            // Reset sees a complete, consistent state.
            if (OnDeserialized != null)
            {
                OnDeserialized();
            }
        }

        [Message((int)MessageId.THROWING_OBJECT_CHANGE_RSP, typeof(ThrowingObjectChangeRsp))]
        void OnStatusChanged(NetMessage msg)
        {
            var rsp = msg.GetMessage<ThrowingObjectChangeRsp>();
            // Each status raises one event carrying the message's ObjectInfo. A status with no
            // subscribers, or one not listed here, is dropped without effect.
            if (rsp.ObjectStatus == ThrowingObjectChangeRsp.Status.AIR)
            {
                if (OnAir != null)
                {
                    OnAir(rsp.ObjectInfo);
                }
            }
            else if (rsp.ObjectStatus == ThrowingObjectChangeRsp.Status.HAND)
            {
                if (OnHand != null)
                {
                    OnHand(rsp.ObjectInfo);
                }
            }
            else if (rsp.ObjectStatus == ThrowingObjectChangeRsp.Status.LAND)
            {
                if (OnLand != null)
                {
                    OnLand(rsp.ObjectInfo);
                }
            }
            else if(rsp.ObjectStatus == ThrowingObjectChangeRsp.Status.EATEN)
            {
                if (OnEaten!= null)
                {
                    OnEaten(rsp.ObjectInfo);
                }
            }
            else if (rsp.ObjectStatus == ThrowingObjectChangeRsp.Status.DROPPING)
            {
                if (OnDropping != null)
                {
                    OnDropping(rsp.ObjectInfo);
                }
            }
            else if (rsp.ObjectStatus == ThrowingObjectChangeRsp.Status.RESETTING)
            {
                if (OnReseting != null)
                {
                    OnReseting(rsp.ObjectInfo);
                }

            }
            else if (rsp.ObjectStatus == ThrowingObjectChangeRsp.Status.RESETED)
            {
                if (OnReseted != null)
                {
                    OnReseted(rsp.ObjectInfo);
                }
            }
        }

        /// <summary>
        /// A plain delegate rather than an event, so assigning it replaces any earlier handler
        /// instead of adding to it.
        /// </summary>
        public System.Action<ProtoKeyValue> OnKeyValue;

        [Message((int)MessageId.GAME_UPDATE_VALUE_MSG, typeof(GameUpdateValueMsg))]
        void OnReceiveUpdateValue(NetMessage message)
        {
            // With no handler, the message is not even parsed.
            if (OnKeyValue == null)
            {
                return;
            }
            
            var value = message.GetMessage<GameUpdateValueMsg>();
            // The handler is called once per pair, in list order; an empty list calls nothing.
            foreach (var keyValue in value.KVList)
            {
                OnKeyValue(keyValue);
            }
        }
    }
}

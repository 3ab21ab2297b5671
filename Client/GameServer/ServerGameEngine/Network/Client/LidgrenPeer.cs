/*
 * Unity component that reads a Lidgren NetPeer and dispatches its messages on Unity's update
 * loops. The receive callback runs off the main thread, moves every waiting message into a queue
 * and records a "c_receive" time for it in a dictionary keyed by the message's hash code. Update,
 * FixedUpdate and LateUpdate then drain the queue: Data messages are parsed into NetMessage, given
 * those times plus a parse time in the header and routed by command, while StatusChanged messages
 * fire the connect and disconnect delegates. RegisterAsPeer has to run before anything is read.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Assets.Code.Utils;
using GameServer.Network.Protocol;
using Lidgren.Network;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client
{
    public class LidgrenPeer : MonoBehaviour
    {
        /// <summary>
        /// Set by subclasses; a null delegate means the status change is only logged.
        /// </summary>
        protected Action<NetConnection> ConnectedHandler;
        protected Action<NetConnection> DisconnectedHandler;

        /// <summary>
        /// Also the lock object shared by the callback thread and the update loops.
        /// </summary>
        private Dictionary<int, List<DebugTime>> _imHash2DebugTimeDic =
            new Dictionary<int, List<DebugTime>>();

        private NetPeer _peer;
        /// <summary>
        /// Not assigned in this class; it has to be set before RegisterMessage is called or a Data
        /// message arrives.
        /// </summary>
        protected MessageHandlers _messageHandlers;
        private readonly NetQueue<NetIncomingMessage> _receiveQueue = new NetQueue<NetIncomingMessage>(256);
        private MessageStatis _messageStatis = new MessageStatis();
        private MessageStatis _messageStatis1Min = new MessageStatis();
        public NetPeer Peer
        {
            get { return _peer ; }
        }

        public LidgrenPeer()
        {
            
        }



        public void RegisterAsPeer(NetPeer peer)
        {
            _peer = peer;
            // The plain SynchronizationContext posts the callback to a thread-pool thread, which
            // is why the timing dictionary is locked.
            peer.RegisterReceivedCallback(OnGetMessageCallBack, new SynchronizationContext());
        }

        public void RegisterMessage(int command, MessageHandlers.MessageHandler messageHandler)
        {
            _messageHandlers.SetMessageHandler(command, messageHandler);
        }

        private void OnGetMessageCallBack(object peer)
        {
            var netPeer = peer as NetPeer;

            lock (_imHash2DebugTimeDic)
            {
                NetIncomingMessage im;
                while ((im = netPeer.ReadMessage()) != null)
                {
                    _receiveQueue.Enqueue(im);
                    // Each message gets a fresh list, so its times start with the receive stamp in
                    // milliseconds.
                    List<DebugTime> debugTimeList = new List<DebugTime>();
                    _imHash2DebugTimeDic[im.GetHashCode()] = debugTimeList;
                    debugTimeList.Add(new DebugTime() {Key = "c_receive", Value = Assets.Code.Utils.Utils.CurrentTimeMs()});
                }
            }
            
        }

        protected void ReadMessage()
        {
            // Without a peer the queue is left untouched.
            if (_peer != null)
            {
                NetIncomingMessage im;
                while (_receiveQueue.TryDequeue(out im))
                {
                    switch (im.MessageType)
                    {
                        case NetIncomingMessageType.Data:
                            NetMessage message = new NetMessage(im);
                            if (message.FromMessage(im) == false)
                            {
                                Logger.LogWarningFormat("net message from buffer fail, command={0}", message.Command);
                            }

                            // Taken before the lock so that time spent waiting on the callback
                            // thread is not counted in the parse stamp.
                            long afterParseTime = Assets.Code.Utils.Utils.CurrentTimeMs();
                            lock (_imHash2DebugTimeDic)
                            {
                                {
                                    List<DebugTime> debugTimeList;
                                    if (_imHash2DebugTimeDic.TryGetValue(im.GetHashCode(), out debugTimeList))
                                    {
                                        // The receive stamp is copied ahead of the c_parsemessage
                                        // stamp added below, so the header lists them in the order
                                        // they happened.
                                        message.Header.ProtoHeader.DebugTimeList.AddRange(debugTimeList);
                                        _imHash2DebugTimeDic.Remove(im.GetHashCode());
                                    }
                                    
                                }
                            }


                            message.Header.AddDebugTime("c_parsemessage", afterParseTime);

                            MessageHandlers.MessageHandler messageHandler =
                                _messageHandlers.FindMessageHandler(message.Command);
                            if (messageHandler != null)
                            {
                                messageHandler(message);
                            }
                            else
                            {
                                Logger.LogFormat("Message {0} not found", message.Command);
                            }
                            break;
                        case NetIncomingMessageType.StatusChanged:
                            // The StatusChanged payload is the new status byte followed by the
                            // reason string.
                            NetConnectionStatus status = (NetConnectionStatus)im.ReadByte();
                            string reason = im.ReadString();
                            Logger.LogFormat(status + ": " + reason + ", " + im.SenderConnection.Status);

                            // Only Connected and Disconnected reach the delegates; other statuses
                            // are just logged.
                            switch (status)
                            {
                                case NetConnectionStatus.Connected:
                                    if (ConnectedHandler != null)
                                    {
                                        ConnectedHandler(im.SenderConnection);
                                    }
                                    break;
                                case NetConnectionStatus.Disconnected:
                                    if (DisconnectedHandler != null)
                                    {
                                        DisconnectedHandler(im.SenderConnection);
                                    }
                                    break;
                            }
                            break;
                    }
                    // Every dequeued message is recycled to the peer after handling, whatever its
                    // type.
                    _peer.Recycle(im);
                }
            }
        }

        private void Update()
        {
            // Draining in Update, FixedUpdate and LateUpdate means queued messages are handled in
            // whichever of these loops runs next.
            ReadMessage();
        }

        private void FixedUpdate()
        {
            ReadMessage();
        }

        private void LateUpdate()
        {
            ReadMessage();
        }

        private void PrintLog()
        {
            
        }

        protected virtual void PrintMyLog(float time)
        {
            
        }
    }
}

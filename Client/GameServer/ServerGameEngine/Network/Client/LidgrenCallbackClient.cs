/*
 * Sends request messages to the server and routes each reply back to the caller's callback by
 * matching the reply header's sequence number. SendAndWaitCallBack and
 * SendUnconnectedAndWaitCallBack give the message a new sequence and record a CallBackInfo under
 * it in _reserveDictionary. OnDataMessage, which also receives unconnected messages, looks the
 * sequence up, removes the entry and invokes the callback with CallBackResult.Reply. Send and
 * SendUnconnectedMessage send without recording anything, so a reply to them only logs a warning.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client
{
    public class LidgrenCallbackClient : LidgrenClientBase
    {
        /// <summary>
        /// Pending callbacks keyed by the sequence a request was sent with. The dictionary is
        /// private, and the only removal is in OnDataMessage, so a request that never gets a reply
        /// keeps its entry.
        /// </summary>
        private Dictionary<uint, CallBackInfo> _reserveDictionary = new Dictionary<uint, CallBackInfo>();

        public override void OnStatusChanged(NetIncomingMessage im, NetPeer peer, NetConnectionStatus status, string reason)
        {

        }

        public override void OnDataMessage(NetIncomingMessage im, NetPeer peer)
        {
            NetMessage nm = new NetMessage(im);
            // Parses the Lidgren payload into header and body; on failure the message is dropped
            // with a warning and no callback runs.
            if (!nm.FromMessage(im))
            {
                Logger.LogWarningFormat("netmessage from incomming message fail");
                return;
            }

            CallBackInfo cb = null;
            // Replies are matched by header sequence. The entry is removed once matched, so a repeated
            // reply with the same sequence does not fire the callback again.
            if (_reserveDictionary.TryGetValue(nm.Header.Seq, out cb))
            {
                _reserveDictionary.Remove(nm.Header.Seq);
                if (cb.CallBack != null)
                {
                    cb.CallBack(nm, CallBackResult.Reply, cb.ReservedObject);
                }
            }
            else
            {
                Logger.LogWarningFormat("seq:{0} not found", nm.Header.Seq);
            }
        }

        public override void OnDebugMessage(NetIncomingMessage im, NetPeer peer)
        {

        }

        public override void OnUnconnectedMessage(NetIncomingMessage im, NetPeer peer)
        {
            // Unconnected replies take the same path, which is how replies to
            // SendUnconnectedAndWaitCallBack reach their callbacks.
            OnDataMessage(im, peer);
        }

        public int SendAndWaitCallBack(NetMessage message, Action<NetMessage, CallBackResult, object> callback, object reserve = null)
        {
            if (!_connected || Client == null || Client.ServerConnection == null)
            {
                Logger.LogFormat("connection is not established yet");
                return -1;
            }

            // Seq here records the header sequence before GenerateNewSeq runs, not the key the
            // entry is stored under.
            CallBackInfo cb = new CallBackInfo()
            {
                CallBack = callback,
                ReservedObject = reserve,
                Seq = message.Header.Seq
            };

            // The new sequence is generated before sending so the reply can carry it back; the
            // dictionary key is read after this call.
            message.Header.GenerateNewSeq();
            NetSendResult netSendResult = NetMessage.SendMessage(message, Client.ServerConnection);
            if (netSendResult == NetSendResult.Queued || netSendResult == NetSendResult.Sent)
            {
                // The entry is stored only when Lidgren queued or sent the message, yet the method
                // returns 0 either way, so a return of 0 does not guarantee a callback.
                _reserveDictionary[message.Header.Seq] = cb;
            }

            return 0;
        }

        public int Send(NetMessage message)
        {
            if (!_connected || Client.ServerConnection == null)
            {
                Logger.LogFormat("connection is not established yet");
                return -1;
            }

            NetMessage.SendMessage(message, Client.ServerConnection);
            return 0;
        }

        public void SendUnconnectedAndWaitCallBack(NetMessage message, System.Net.IPEndPoint receiver,
                Action<NetMessage, CallBackResult, object> callback, object reserve = null)
        {
            CallBackInfo cb = new CallBackInfo()
            {
                CallBack = callback,
                ReservedObject = reserve,
                Seq = message.Header.Seq
            };

            message.Header.GenerateNewSeq();
            // Unlike the connected path, this stores the entry before sending, regardless of the
            // send outcome, and makes no connection check.
            _reserveDictionary[message.Header.Seq] = cb;
            SendUnconnectedMessage(message, receiver);
        }

        public void SendUnconnectedMessage(NetMessage message, System.Net.IPEndPoint receiver)
        {
            NetMessage.SendUnconnectedMessage(message, receiver, Client);
        }
    }

    public class CallBackInfo
    {
        public Action<NetMessage, CallBackResult, object> CallBack;
        public object ReservedObject;
        public uint Seq;
    }
}

/*
 * Wraps a Lidgren NetClient that connects to one server. Init creates the client once, registers a
 * receive callback and starts it. The callback moves waiting messages into a queue. Queued
 * messages go by type to the abstract On* methods, either inside the callback when
 * AutoPollMessageInCallbackThread is set or when the owner calls PollMessage. Init has to run
 * before Connect, PollMessage or Disconnect, since they all use the client.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Lidgren.Network;

namespace GameServer.ServerGameEngine.Network.Client
{
    public abstract class LidgrenClientBase
    {
        /// <summary>
        /// When true, each receive callback dispatches the queue itself, so handlers run on the
        /// callback thread rather than on the thread that calls PollMessage.
        /// </summary>
        public bool AutoPollMessageInCallbackThread = true;
        private NetClient _client;
        private readonly NetQueue<NetIncomingMessage> _receiveQueue = new NetQueue<NetIncomingMessage>(1024);
        private readonly List<NetIncomingMessage> _batchRecvQueue = new List<NetIncomingMessage>();
        private readonly object _callbackLock = new object();

        private NetPeerConfiguration _configuration;
        protected bool _connected;

        protected LidgrenClientBase()
        {
        }

        public NetClient Client
        {
            get { return _client; }
        }

        public void Init(NetPeerConfiguration configuration)
        {
            _configuration = configuration;
            // A later Init keeps the existing client, so a new configuration only replaces the
            // stored field.
            if (_client == null)
            {
                _client = new NetClient(_configuration);
            }
            // A plain SynchronizationContext posts the callback to a thread-pool thread, so
            // OnGetMessageCallBack runs off the caller's thread.
            _client.RegisterReceivedCallback(OnGetMessageCallBack, new SynchronizationContext());
            _client.Start();
        }


        public int Connect(IPAddress address, int port)
        {
            // The flag makes repeat calls no-ops until Disconnect clears it; both paths return 0.
            if (_connected)
            {
                return 0;
            }
            _connected = true;

            _client.Connect(new IPEndPoint(address, port));
            return 0;
        }

        private void OnGetMessageCallBack(object peer)
        {
            var netPeer = peer as NetPeer;
            // The lock keeps overlapping callbacks from draining and dispatching at the same time.
            lock (_callbackLock)
            {
                NetIncomingMessage im;
                while ((im = netPeer.ReadMessage()) != null)
                {
                    _receiveQueue.Enqueue(im);
                }
                if (AutoPollMessageInCallbackThread)
                {
                    PollMessage(netPeer, 0, 0);
                }
            }
        }

        public void PollMessage(int waitMilliSec, uint maxCount = 0)
        {
            // Messages already queued are dispatched without blocking, so the wait is dropped to
            // zero.
            if (_receiveQueue.Count > 0)
            {
                waitMilliSec = 0;
            }
            // WaitOne blocks up to waitMilliSec for the received event, and the break means at
            // most one batch is read; with 50 ms and an empty queue the call waits up to 50 ms,
            // then moves every waiting message over at once.
            while (_client.MessageReceivedEvent.WaitOne(waitMilliSec))
            {
                // The reused batch list is cleared first so messages from an earlier batch are not
                // queued twice.
                _batchRecvQueue.Clear();
                _client.ReadMessages(_batchRecvQueue);
                _receiveQueue.Enqueue(_batchRecvQueue);
                break;
            }

            PollMessage(_client, waitMilliSec, maxCount);
        }

        private void PollMessage(NetPeer peer, int waitMilliSec, uint maxCount = 0)
        {
            NetIncomingMessage im;
            while (_receiveQueue.TryDequeue(out im))
            {
                switch (im.MessageType)
                {
                    case NetIncomingMessageType.StatusChanged:

                        // A StatusChanged payload starts with the status byte, followed by the
                        // reason string.
                        NetConnectionStatus status = (NetConnectionStatus) im.ReadByte();
                        string reason = im.ReadString();
                        OnStatusChanged(im, _client, status, reason);
                        break;

                    case NetIncomingMessageType.ErrorMessage:
                    case NetIncomingMessageType.WarningMessage:
                    case NetIncomingMessageType.VerboseDebugMessage:
                    case NetIncomingMessageType.DebugMessage:
                        OnDebugMessage(im, _client);
                        break;
                    case NetIncomingMessageType.Data:
                        OnDataMessage(im, _client);
                        break;
                    case NetIncomingMessageType.UnconnectedData:
                        OnUnconnectedMessage(im, _client);
                        break;

                    default:
                        break;
                }
                // Unhandled types fall through to here as well, so every dequeued message is
                // recycled after its handler returns and must not be kept by it.
                peer.Recycle(im);
            }
        }


        public abstract void OnStatusChanged(NetIncomingMessage im, NetPeer peer, NetConnectionStatus status,
            string reason);

        public abstract void OnDataMessage(NetIncomingMessage im, NetPeer peer);
        public abstract void OnDebugMessage(NetIncomingMessage im, NetPeer peer);
        public abstract void OnUnconnectedMessage(NetIncomingMessage im, NetPeer peer);

        public void Disconnect()
        {
            // Clearing the flag after disconnecting lets Connect be called again.
            _client.Disconnect("bye");
            _connected = false;
        }
    }
}

// Small working replacement for Lidgren.Network: UDP peers, one socket and one receive thread each, with connect + hail, status changes, data, unconnected data and ping/pong round trips.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    public class NetPeerConfiguration
    {
        private NetIncomingMessageType m_disabled = NetIncomingMessageType.UnconnectedData |
            NetIncomingMessageType.ConnectionApproval | NetIncomingMessageType.Receipt |
            NetIncomingMessageType.DiscoveryRequest | NetIncomingMessageType.DiscoveryResponse |
            NetIncomingMessageType.VerboseDebugMessage | NetIncomingMessageType.DebugMessage |
            NetIncomingMessageType.NatIntroductionSuccess | NetIncomingMessageType.ConnectionLatencyUpdated;

        /// <summary>Binds a dual-mode IPv6 socket (IPv4 and IPv6) where the machine has IPv6.</summary>
        public NetPeerConfiguration(string appIdentifier)
            : this(appIdentifier, Socket.OSSupportsIPv6)
        {
        }

        public NetPeerConfiguration(string appIdentifier, bool isIpv6)
        {
            AppIdentifier = appIdentifier;
            LocalAddress = isIpv6 ? IPAddress.IPv6Any : IPAddress.Any;
        }

        public string AppIdentifier { get; private set; }

        /// <summary>Address to bind; IPv6Any gives a dual-mode socket.</summary>
        public IPAddress LocalAddress { get; set; }

        /// <summary>Port to bind; 0 picks a free one.</summary>
        public int Port { get; set; }

        public int MaximumConnections { get; set; } = 32;
        public bool AcceptIncomingConnections { get; set; }

        /// <summary>Messages always go out at once; kept for the callers.</summary>
        public bool AutoFlushSendQueue { get; set; } = true;

        public void EnableMessageType(NetIncomingMessageType type)
        {
            m_disabled &= ~type;
        }

        internal bool IsEnabled(NetIncomingMessageType type)
        {
            return (m_disabled & type) == 0;
        }
    }

    internal enum PacketType : byte
    {
        Connect = 1, // app id, hail
        ConnectAck,
        Disconnect, // reason
        Data, // method, channel, int32 seq, payload
        Unconnected, // payload
        Ping, // int64 timestamp
        Pong, // the ping's timestamp
        Ack, // int64 method, channel and seq of a reliable data packet
    }

    public class NetPeer
    {
        internal readonly Dictionary<IPEndPoint, NetConnection> m_connections = new Dictionary<IPEndPoint, NetConnection>();
        private readonly NetQueue<NetIncomingMessage> m_released = new NetQueue<NetIncomingMessage>(64);
        private readonly List<KeyValuePair<SendOrPostCallback, SynchronizationContext>> m_callbacks =
            new List<KeyValuePair<SendOrPostCallback, SynchronizationContext>>();
        private volatile NetPeerStatus m_status;
        private Thread m_thread;

        public NetPeer(NetPeerConfiguration config)
        {
            Configuration = config;
            MessageReceivedEvent = new AutoResetEvent(false);
        }

        public NetPeerConfiguration Configuration { get; private set; }
        public AutoResetEvent MessageReceivedEvent { get; private set; }
        public Socket Socket { get; private set; }

        public NetPeerStatus Status
        {
            get { return m_status; }
        }

        /// <summary>The bound port once started.</summary>
        public int Port
        {
            get { return Socket == null ? 0 : ((IPEndPoint)Socket.LocalEndPoint).Port; }
        }

        /// <summary>The connected connections (a snapshot).</summary>
        public List<NetConnection> Connections
        {
            get
            {
                lock (m_connections)
                {
                    return m_connections.Values.Where(c => c.Status == NetConnectionStatus.Connected).ToList();
                }
            }
        }

        internal static long Now
        {
            get { return Stopwatch.GetTimestamp(); }
        }

        public void Start()
        {
            if (m_status != NetPeerStatus.NotRunning)
            {
                return;
            }
            m_status = NetPeerStatus.Starting;
            IPAddress address = Configuration.LocalAddress;
            var socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            if (address.Equals(IPAddress.IPv6Any))
            {
                socket.DualMode = true;
            }
            socket.ReceiveBufferSize = 1 << 20;
            socket.Bind(new IPEndPoint(address, Configuration.Port));
            Socket = socket;
            m_status = NetPeerStatus.Running;
            m_thread = new Thread(Run) { IsBackground = true, Name = "Lidgren " + Configuration.AppIdentifier };
            m_thread.Start();
        }

        /// <summary>Disconnects every connection, closes the socket and stops the receive thread.</summary>
        public void Shutdown(string bye)
        {
            if (m_status != NetPeerStatus.Running)
            {
                return;
            }
            m_status = NetPeerStatus.ShutdownRequested;
            foreach (NetConnection conn in AllConnections())
            {
                conn.Disconnect(bye);
            }
            Socket.Close();
            Socket = null;
            if (m_thread != Thread.CurrentThread)
            {
                // The call blocks until the receive thread has stopped, unlike Lidgren, whose
                // Shutdown only requests the stop and returns at once.
                m_thread.Join();
            }
            m_status = NetPeerStatus.NotRunning;
        }

        /// <summary>Calls back through the context with this peer as state for every message released, or directly when the context is null.</summary>
        public void RegisterReceivedCallback(SendOrPostCallback callback, SynchronizationContext syncContext = null)
        {
            // A null context makes the callback run directly on the receive thread here, unlike
            // Lidgren, which falls back to SynchronizationContext.Current and throws if there is
            // none.
            lock (m_callbacks)
            {
                m_callbacks.Add(new KeyValuePair<SendOrPostCallback, SynchronizationContext>(callback, syncContext));
            }
            // Messages released before the registration (a loopback connect can finish first) are signalled now.
            if (m_released.Count > 0)
            {
                (syncContext ?? new SynchronizationContext()).Post(callback, this);
            }
        }

        public NetIncomingMessage ReadMessage()
        {
            NetIncomingMessage im;
            return m_released.TryDequeue(out im) ? im : null;
        }

        public int ReadMessages(List<NetIncomingMessage> addTo)
        {
            int count = 0;
            NetIncomingMessage im;
            for (; m_released.TryDequeue(out im); count++)
            {
                addTo.Add(im);
            }
            return count;
        }

        /// <summary>
        /// This does nothing here; Lidgren returns the message to its pool for reuse, so code
        /// written for Lidgren must not touch a message after recycling it.
        /// </summary>
        public void Recycle(NetIncomingMessage im)
        {
        }

        public NetOutgoingMessage CreateMessage()
        {
            return new NetOutgoingMessage();
        }

        public NetOutgoingMessage CreateMessage(string content)
        {
            var om = new NetOutgoingMessage();
            om.Write(content);
            return om;
        }

        public NetSendResult SendMessage(NetOutgoingMessage msg, NetConnection recipient, NetDeliveryMethod method, int sequenceChannel = 0)
        {
            return recipient == null ? NetSendResult.FailedNotConnected : recipient.SendMessage(msg, method, sequenceChannel);
        }

        public void SendMessage(NetOutgoingMessage msg, IList<NetConnection> recipients, NetDeliveryMethod method, int sequenceChannel = 0)
        {
            foreach (NetConnection recipient in recipients)
            {
                recipient.SendMessage(msg, method, sequenceChannel);
            }
        }

        public void SendUnconnectedMessage(NetOutgoingMessage msg, IPEndPoint recipient)
        {
            NetBuffer packet = Packet(PacketType.Unconnected);
            packet.Write(msg.Data, 0, msg.LengthBytes);
            SendRaw(packet, recipient);
        }

        internal NetConnection[] AllConnections()
        {
            lock (m_connections)
            {
                return m_connections.Values.ToArray();
            }
        }

        internal static NetBuffer Packet(PacketType type)
        {
            var packet = new NetBuffer();
            packet.Write((byte)type);
            return packet;
        }

        internal static IPEndPoint Normalize(IPEndPoint ep)
        {
            return ep.Address.IsIPv4MappedToIPv6 ? new IPEndPoint(ep.Address.MapToIPv4(), ep.Port) : ep;
        }

        internal bool SendRaw(NetBuffer packet, IPEndPoint to)
        {
            Socket socket = Socket;
            if (socket == null)
            {
                return false;
            }
            try
            {
                socket.SendTo(packet.Data, 0, packet.LengthBytes, SocketFlags.None, to);
                return true;
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                return false;
            }
        }

        /// <summary>Queues a message for ReadMessage unless its type is disabled, then signals and calls back.</summary>
        internal void Release(NetIncomingMessage im)
        {
            if (!Configuration.IsEnabled(im.MessageType))
            {
                return;
            }
            m_released.Enqueue(im);
            MessageReceivedEvent.Set();
            KeyValuePair<SendOrPostCallback, SynchronizationContext>[] callbacks;
            lock (m_callbacks)
            {
                callbacks = m_callbacks.ToArray();
            }
            foreach (var callback in callbacks)
            {
                if (callback.Value == null)
                {
                    callback.Key(this);
                }
                else
                {
                    callback.Value.Post(callback.Key, this);
                }
            }
        }

        private void Run()
        {
            Socket socket = Socket;
            var buffer = new byte[65536];
            long lastHeartbeat = 0;
            while (m_status == NetPeerStatus.Running)
            {
                try
                {
                    if (socket.Poll(100000, SelectMode.SelectRead))
                    {
                        EndPoint from = new IPEndPoint(socket.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                        int count = socket.ReceiveFrom(buffer, ref from);
                        Receive(new NetBuffer(buffer, count), Normalize((IPEndPoint)from));
                    }
                    long now = Now;
                    if (now - lastHeartbeat >= Stopwatch.Frequency / 10)
                    {
                        lastHeartbeat = now;
                        foreach (NetConnection conn in AllConnections())
                        {
                            conn.Heartbeat(now);
                        }
                    }
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (SocketException)
                {
                    // e.g. a port-unreachable report for an earlier send
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Lidgren " + Configuration.AppIdentifier + ": " + e);
                }
            }
        }

        private void Receive(NetBuffer packet, IPEndPoint from)
        {
            var type = (PacketType)packet.ReadByte();
            NetConnection conn;
            lock (m_connections)
            {
                m_connections.TryGetValue(from, out conn);
            }
            if (conn != null)
            {
                conn.m_lastHeard = Now;
            }
            switch (type)
            {
                case PacketType.Connect:
                    if (packet.ReadString() == Configuration.AppIdentifier && Configuration.AcceptIncomingConnections)
                    {
                        Accept(conn, from, packet);
                    }
                    break;
                case PacketType.ConnectAck:
                    if (conn != null && conn.Status == NetConnectionStatus.InitiatedConnect)
                    {
                        conn.SetStatus(NetConnectionStatus.Connected, "Connected");
                    }
                    break;
                case PacketType.Disconnect:
                    if (conn != null)
                    {
                        conn.Close(packet.ReadString());
                    }
                    break;
                case PacketType.Data:
                    if (conn != null && conn.Status == NetConnectionStatus.Connected)
                    {
                        conn.ReceiveData(packet);
                    }
                    break;
                case PacketType.Unconnected:
                    Release(new NetIncomingMessage(NetIncomingMessageType.UnconnectedData, packet) { SenderEndPoint = from });
                    break;
                case PacketType.Ping:
                    if (conn != null)
                    {
                        NetBuffer pong = Packet(PacketType.Pong);
                        pong.Write(packet.ReadInt64());
                        SendRaw(pong, from);
                    }
                    break;
                case PacketType.Ack:
                    if (conn != null)
                    {
                        conn.ReceiveAck(packet);
                    }
                    break;
                case PacketType.Pong:
                    if (conn != null)
                    {
                        conn.UpdateRoundtrip(packet.ReadInt64());
                    }
                    break;
            }
        }

        /// <summary>A new connection starts Connected with the hail; a repeated connect is acknowledged again.</summary>
        private void Accept(NetConnection conn, IPEndPoint from, NetBuffer hail)
        {
            bool isNew = conn == null;
            if (isNew)
            {
                lock (m_connections)
                {
                    if (m_connections.Count >= Configuration.MaximumConnections)
                    {
                        NetBuffer full = Packet(PacketType.Disconnect);
                        full.Write("Server full");
                        SendRaw(full, from);
                        return;
                    }
                    conn = new NetConnection(this, from);
                    conn.RemoteHailMessage = new NetIncomingMessage(NetIncomingMessageType.Data, hail)
                    {
                        SenderConnection = conn,
                        SenderEndPoint = from
                    };
                    m_connections[from] = conn;
                }
            }
            SendRaw(Packet(PacketType.ConnectAck), from);
            if (isNew)
            {
                // The new connection becomes Connected even when ConnectionApproval is enabled,
                // unlike Lidgren, which then waits for Approve or Deny on the approval message.
                conn.SetStatus(NetConnectionStatus.Connected, "Connected");
            }
        }
    }

    public class NetClient : NetPeer
    {
        public NetClient(NetPeerConfiguration config)
            : base(config)
        {
        }

        /// <summary>The connection to the server once connected, else null.</summary>
        public NetConnection ServerConnection
        {
            get { return Connections.FirstOrDefault(); }
        }

        public NetConnectionStatus ConnectionStatus
        {
            get
            {
                NetConnection conn = AllConnections().FirstOrDefault();
                return conn == null ? NetConnectionStatus.Disconnected : conn.Status;
            }
        }

        public NetConnection Connect(IPEndPoint remoteEndPoint)
        {
            return Connect(remoteEndPoint, null);
        }

        /// <summary>Sends the connect (retried each second, 5 times); null if a connection already exists.</summary>
        public NetConnection Connect(IPEndPoint remoteEndPoint, NetOutgoingMessage hailMessage)
        {
            if (Status != NetPeerStatus.Running)
            {
                throw new InvalidOperationException("Must call Start() first");
            }
            var conn = new NetConnection(this, Normalize(remoteEndPoint));
            conn.m_hail = hailMessage;
            lock (m_connections)
            {
                if (m_connections.Count > 0)
                {
                    return null;
                }
                m_connections[conn.RemoteEndPoint] = conn;
                // No StatusChanged message is raised for InitiatedConnect here, unlike Lidgren,
                // which reports this status change as it reports the others.
                conn.m_status = NetConnectionStatus.InitiatedConnect;
            }
            conn.SendConnect();
            return conn;
        }

        public void Disconnect(string byeMessage)
        {
            foreach (NetConnection conn in AllConnections())
            {
                conn.Disconnect(byeMessage);
            }
        }

        public NetSendResult SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method, int sequenceChannel = 0)
        {
            return SendMessage(msg, ServerConnection, method, sequenceChannel);
        }
    }

    public class NetServer : NetPeer
    {
        public NetServer(NetPeerConfiguration config)
            : base(config)
        {
            config.AcceptIncomingConnections = true;
        }
    }
}

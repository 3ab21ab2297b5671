// Small working replacement for Lidgren.Network: a connection between two peers (sequence numbers per delivery method and channel, acks and resends for the reliable methods, round trip by ping/pong).
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;

namespace Lidgren.Network
{
    public class NetConnection
    {
        private readonly Dictionary<int, int> m_sendSeq = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_recvSeq = new Dictionary<int, int>();
        private readonly Dictionary<long, NetIncomingMessage> m_withheld = new Dictionary<long, NetIncomingMessage>();
        private readonly Dictionary<long, NetBuffer> m_unacked = new Dictionary<long, NetBuffer>();
        internal volatile NetConnectionStatus m_status;
        internal NetOutgoingMessage m_hail;
        internal long m_lastHeard;
        private long m_lastSent;
        private long m_lastPing;
        private long m_lastResend;
        private int m_attempts;
        private bool m_measured;

        internal NetConnection(NetPeer peer, IPEndPoint remoteEndPoint)
        {
            Peer = peer;
            RemoteEndPoint = remoteEndPoint;
            m_lastHeard = NetPeer.Now;
        }

        public NetPeer Peer { get; private set; }
        public IPEndPoint RemoteEndPoint { get; private set; }

        /// <summary>On the accepting side: the hail sent with the connect (empty if none).</summary>
        public NetIncomingMessage RemoteHailMessage { get; internal set; }

        /// <summary>Seconds, measured by a ping each second.</summary>
        public float AverageRoundtripTime { get; private set; }

        public NetConnectionStatus Status
        {
            get { return m_status; }
        }

        public NetSendResult SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method, int sequenceChannel)
        {
            lock (m_unacked)
            {
                if (m_status != NetConnectionStatus.Connected)
                {
                    return NetSendResult.FailedNotConnected;
                }
                int key = (int)method * 256 + sequenceChannel;
                int seq;
                m_sendSeq.TryGetValue(key, out seq);
                m_sendSeq[key] = ++seq;
                NetBuffer packet = NetPeer.Packet(PacketType.Data);
                packet.Write((byte)method);
                packet.Write((byte)sequenceChannel);
                packet.Write(seq);
                packet.Write(msg.Data, 0, msg.LengthBytes);
                if (!Peer.SendRaw(packet, RemoteEndPoint))
                {
                    return NetSendResult.Dropped;
                }
                if (method >= NetDeliveryMethod.ReliableUnordered)
                {
                    m_unacked[Id(key, seq)] = packet;
                }
                return NetSendResult.Sent;
            }
        }

        /// <summary>Tells the remote side and raises StatusChanged (Disconnected) here.</summary>
        public void Disconnect(string byeMessage)
        {
            if (m_status == NetConnectionStatus.Disconnected)
            {
                return;
            }
            NetBuffer packet = NetPeer.Packet(PacketType.Disconnect);
            packet.Write(byeMessage);
            Peer.SendRaw(packet, RemoteEndPoint);
            // The connection goes straight to Disconnected, unlike Lidgren, which first reports
            // Disconnecting and finishes the disconnect later on its network thread.
            Close(byeMessage);
        }

        internal void SendConnect()
        {
            NetBuffer packet = NetPeer.Packet(PacketType.Connect);
            packet.Write(Peer.Configuration.AppIdentifier);
            if (m_hail != null)
            {
                packet.Write(m_hail.Data, 0, m_hail.LengthBytes);
            }
            m_lastSent = NetPeer.Now;
            Peer.SendRaw(packet, RemoteEndPoint);
        }

        /// <summary>Raises StatusChanged with payload = status byte + reason string.</summary>
        internal void SetStatus(NetConnectionStatus status, string reason)
        {
            m_status = status;
            var payload = new NetBuffer();
            payload.Write((byte)status);
            payload.Write(reason);
            Peer.Release(new NetIncomingMessage(NetIncomingMessageType.StatusChanged, payload)
            {
                SenderConnection = this,
                SenderEndPoint = RemoteEndPoint
            });
        }

        internal void Close(string reason)
        {
            lock (Peer.m_connections)
            {
                if (m_status == NetConnectionStatus.Disconnected)
                {
                    return;
                }
                m_status = NetConnectionStatus.Disconnected;
                Peer.m_connections.Remove(RemoteEndPoint);
            }
            SetStatus(NetConnectionStatus.Disconnected, reason);
        }

        /// <summary>Runs on the receive thread about every 100 ms.</summary>
        internal void Heartbeat(long now)
        {
            long second = Stopwatch.Frequency;
            // The connect is resent each second for up to five attempts, and both numbers are
            // fixed here; Lidgren reads them from its configuration (ResendHandshakeInterval and
            // MaximumHandshakeAttempts).
            if (m_status == NetConnectionStatus.InitiatedConnect && now - m_lastSent >= second)
            {
                if (++m_attempts >= 5)
                {
                    Close("Failed to establish connection - no response from remote host");
                }
                else
                {
                    SendConnect();
                }
            }
            else if (m_status == NetConnectionStatus.Connected)
            {
                if (now - m_lastHeard > 25 * second)
                {
                    Close("Connection timed out");
                    return;
                }
                // The ping interval is fixed at one second here; Lidgren takes it from
                // PingInterval in its configuration.
                if (now - m_lastPing >= second)
                {
                    m_lastPing = now;
                    NetBuffer ping = NetPeer.Packet(PacketType.Ping);
                    ping.Write(now);
                    Peer.SendRaw(ping, RemoteEndPoint);
                }
                if (now - m_lastResend >= second / 5)
                {
                    // Whatever was not acknowledged since the last round goes again.
                    m_lastResend = now;
                    lock (m_unacked)
                    {
                        foreach (NetBuffer packet in m_unacked.Values)
                        {
                            Peer.SendRaw(packet, RemoteEndPoint);
                        }
                    }
                }
            }
        }

        internal void ReceiveAck(NetBuffer packet)
        {
            lock (m_unacked)
            {
                m_unacked.Remove(packet.ReadInt64());
            }
        }

        private static long Id(int key, int seq)
        {
            return ((long)key << 32) | (uint)seq;
        }

        internal void UpdateRoundtrip(long sentTimestamp)
        {
            float rtt = (float)(NetPeer.Now - sentTimestamp) / Stopwatch.Frequency;
            AverageRoundtripTime = m_measured ? AverageRoundtripTime * 0.7f + rtt * 0.3f : rtt;
            m_measured = true;
        }

        /// <summary>Reliable data is acknowledged and kept once; sequenced methods drop what is older than the last delivered; ReliableOrdered withholds until the gap is filled.</summary>
        internal void ReceiveData(NetBuffer packet)
        {
            var method = (NetDeliveryMethod)packet.ReadByte();
            int key = (int)method * 256 + packet.ReadByte();
            int seq = packet.ReadInt32();
            long id = Id(key, seq);
            if (method >= NetDeliveryMethod.ReliableUnordered)
            {
                NetBuffer ack = NetPeer.Packet(PacketType.Ack);
                ack.Write(id);
                Peer.SendRaw(ack, RemoteEndPoint);
            }
            var im = new NetIncomingMessage(NetIncomingMessageType.Data, packet)
            {
                SenderConnection = this,
                SenderEndPoint = RemoteEndPoint,
                DeliveryMethod = method
            };
            int last;
            m_recvSeq.TryGetValue(key, out last);
            switch (method)
            {
                case NetDeliveryMethod.UnreliableSequenced:
                case NetDeliveryMethod.ReliableSequenced:
                    if (seq <= last)
                    {
                        return;
                    }
                    m_recvSeq[key] = seq;
                    break;
                case NetDeliveryMethod.ReliableUnordered:
                case NetDeliveryMethod.ReliableOrdered:
                    // m_recvSeq holds the last of the unbroken run; later ones wait in m_withheld
                    // (ordered: the message, unordered: null as it is already released).
                    if (seq <= last || m_withheld.ContainsKey(id))
                    {
                        return;
                    }
                    bool ordered = method == NetDeliveryMethod.ReliableOrdered;
                    m_withheld[id] = ordered ? im : null;
                    if (!ordered)
                    {
                        Peer.Release(im);
                    }
                    while (m_withheld.Remove(Id(key, last + 1), out im))
                    {
                        last++;
                        if (im != null)
                        {
                            Peer.Release(im);
                        }
                    }
                    m_recvSeq[key] = last;
                    return;
            }
            Peer.Release(im);
        }
    }
}

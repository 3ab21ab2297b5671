// Small working replacement for Lidgren.Network: a thread-safe queue and the host name resolver.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Lidgren.Network
{
    /// <summary>
    /// Lidgren's own NetQueue also has calls such as EnqueueFirst and TryDrain; this stub keeps
    /// only plain first-in, first-out enqueue, dequeue, count and clear, each under one lock.
    /// </summary>
    public sealed class NetQueue<T>
    {
        private readonly Queue<T> m_queue;

        public NetQueue(int initialCapacity)
        {
            m_queue = new Queue<T>(initialCapacity);
        }

        public int Count
        {
            get { lock (m_queue) return m_queue.Count; }
        }

        public void Enqueue(T item)
        {
            lock (m_queue) m_queue.Enqueue(item);
        }

        public void Enqueue(IEnumerable<T> items)
        {
            lock (m_queue)
            {
                foreach (T item in items)
                {
                    m_queue.Enqueue(item);
                }
            }
        }

        public bool TryDequeue(out T item)
        {
            lock (m_queue) return m_queue.TryDequeue(out item);
        }

        public void Clear()
        {
            lock (m_queue) m_queue.Clear();
        }
    }

    public static class NetUtility
    {
        /// <summary>An address literal as is, else the host's first IPv4 address (else its first); null if unknown.</summary>
        public static IPAddress Resolve(string ipOrHost)
        {
            IPAddress address;
            if (IPAddress.TryParse(ipOrHost, out address))
            {
                return address;
            }
            try
            {
                IPAddress[] list = Dns.GetHostAddresses(ipOrHost);
                return list.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? list.FirstOrDefault();
            }
            catch (SocketException)
            {
                return null;
            }
        }
    }
}

/*
 * Holds one handler delegate per command number. A later registration replaces an earlier one with
 * a warning, and two tables can be merged with the + operator.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer.ServerGameEngine.Network.Client;
using GameServer.Network.Protocol;

namespace GameServer.ServerGameEngine.Network
{
    public class MessageHandlers
    {
        public delegate void MessageHandler(NetMessage msg);

        private Dictionary<int, MessageHandler> _messageHandler = new Dictionary<int, MessageHandler>();

        public MessageHandlers()
        {

        }

        public void SetMessageHandler(int c, MessageHandler handler)
        {
            if (_messageHandler.ContainsKey(c))
            {
                Logger.LogWarning(string.Format("message handler for command already registered, command=0x{0:X}", c));
            }

            _messageHandler[c] = handler;
        }

        public void SetMessageHandler(NetCommand c, MessageHandler handler)
        {
            SetMessageHandler((int) c, handler);
        }

        /// <summary>
        /// Returns null when nothing is registered for the command.
        /// </summary>
        public MessageHandler FindMessageHandler(int c)
        {
            MessageHandler handler;
            _messageHandler.TryGetValue(c, out handler);
            return handler;
        }

        public MessageHandler FindMessageHandler(NetCommand c)
        {
            return FindMessageHandler((int) c);
        }

        /// <summary>
        /// Builds a new table from both operands and leaves them unchanged. Entries are added with
        /// Dictionary.Add, so a command present in both throws instead of one overriding the other.
        /// </summary>
        public static MessageHandlers operator +(MessageHandlers a, MessageHandlers b)
        {
            var newHandler = new MessageHandlers();
            a._messageHandler.ToList().ForEach(x => newHandler._messageHandler.Add(x.Key, x.Value));
            b._messageHandler.ToList().ForEach(x => newHandler._messageHandler.Add(x.Key, x.Value));
            return newHandler;
        }
    }
}

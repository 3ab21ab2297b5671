/*
 * Maps command numbers to handlers. It provides a generic dictionary wrapper and a reflection
 * helper that builds a MessageHandlers table from an object's attributed methods.
 * CacheMessageHandlers scans instance methods and reads each MessageAttribute, whose construction
 * also registers the payload type with NetMessage. It then binds each method to the object as a
 * handler delegate.
 */
using System.Collections.Generic;
using GameServer.ServerGameEngine.Network.Client;
using System.Reflection;
using System.Linq;
using GameServer.Network.Protocol;
using System;

namespace GameServer.ServerGameEngine.Network
{
    public class MessageHandlerMap<T>
    {
        private Dictionary<int, T> _messageHandlerMap = new Dictionary<int, T>();

        public MessageHandlerMap()
        {

        }

        public void SetMessageHandler(int cmd, T handler)
        {
            // Dictionary.Add throws when the command is already mapped.
            _messageHandlerMap.Add(cmd, handler);
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, when no handler is mapped.
        /// </summary>
        public T FindMessageHandler(int cmd)
        {
            T handler;
            _messageHandlerMap.TryGetValue(cmd, out handler);
            return handler;
        }

    }

    public class MessageHandlerHelper
    {

        /// <summary>
        /// Returns null, not an empty table, when the object has no attributed methods. Each
        /// attributed method must match void(NetMessage), or CreateDelegate throws.
        /// </summary>
        internal static MessageHandlers CacheMessageHandlers(object o)
        {
            MethodInfo[] methods = o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            MessageHandlers handlers = null;
            foreach (MethodInfo methodInfo in methods)
            {
                MessageAttribute attribute = GetAttribute<MessageAttribute>(methodInfo);
                if (attribute != null)
                {
                    if (handlers == null)
                    {
                        handlers = new MessageHandlers();
                    }
                    Logger.LogFormat("cache a message handler, method name={0}", methodInfo.Name);

                    handlers.SetMessageHandler(attribute.Command, (MessageHandlers.MessageHandler)Delegate.CreateDelegate(typeof(MessageHandlers.MessageHandler), o, methodInfo));
                }
            }
            return handlers;
        }


        private static T GetAttribute<T>(MethodInfo methodInfo) where T : Attribute
        {
            // Inherited attributes count; when several are present, only the first is used.
            return methodInfo.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();
        }

    }
}

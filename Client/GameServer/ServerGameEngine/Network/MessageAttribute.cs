/*
 * Marks a handler method with a command number and payload type. It registers that pair with
 * NetMessage when the attribute object is constructed, which happens when reflection reads the
 * attribute.
 */
using System;
using ProtoBuf.Meta;

namespace GameServer.ServerGameEngine.Network
{
    public class MessageAttribute : Attribute
    {
        private int _command;
        private Type _messageType;

        public MessageAttribute(int command, Type messageType)
        {
            _command = command;
            _messageType = messageType;
            Client.NetMessage.RegisterMessageType(command, messageType, null);
        }

        public MessageAttribute(uint command, Type messageType) : this((int)command, messageType)
        {
        }

        public int Command
        {
            get { return _command; }
        }

        public Type MessageType
        {
            get { return _messageType; }
        }
    }
}

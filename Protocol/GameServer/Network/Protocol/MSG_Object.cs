/*
 * Defines protobuf-net wire contracts for objects moving, entering and leaving, plus the numeric
 * command codes that tag such messages. A NetObjectEnterMsg carries a list of NetMoveMsg entries,
 * each pairing a ProtoGameObject with a Direction vector, a float CurrentTimeS and a BuffSpeed
 * vector, while a NetObjectLeaveMsg carries only numeric ids. Each class implements IExtensible,
 * so fields with tags it does not declare are kept and can be written back out. Tag numbers, not
 * property names, identify data on the wire, so they must stay fixed once peers rely on them.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace GameServer.Network.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetMoveMsg")]
    public partial class NetMoveMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare; protobuf-net
        /// fills it through GetExtensionObject and writes its content back out on serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        private ProtoGameObject _Object = null;
        /// <summary>
        /// Tag 1 is optional: when Object is null nothing is written, and a reader that finds no
        /// tag 1 leaves it null. Direction (tag 2) and BuffSpeed (tag 4) behave the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Object", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(ProtoGameObject))]
        public ProtoGameObject Object
        {
            get { return _Object; }
            set { _Object = value; }
        }
        private ProtoVector2 _Direction = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Direction", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(ProtoVector2))]
        public ProtoVector2 Direction
        {
            get { return _Direction; }
            set { _Direction = value; }
        }
        private float _CurrentTimeS = default(float);
        /// <summary>
        /// FixedSize writes the float as a 4-byte fixed32 field; since the default is 0, a value of
        /// exactly 0 is skipped on write and still reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"CurrentTimeS", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float CurrentTimeS
        {
            get { return _CurrentTimeS; }
            set { _CurrentTimeS = value; }
        }
        private ProtoVector2 _BuffSpeed = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"BuffSpeed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(ProtoVector2))]
        public ProtoVector2 BuffSpeed
        {
            get { return _BuffSpeed; }
            set { _BuffSpeed = value; }
        }
        /// <summary>
        /// protobuf-net calls this to reach extension storage; with createIfMissing false it can
        /// return null when no unknown field was ever seen.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetObjectLeaveMsg")]
    public partial class NetObjectLeaveMsg : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The list is readonly and has no setter, so deserialization adds ids into this same
        /// instance and callers fill it with Add rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _NetIdList = new global::System.Collections.Generic.List<uint>();
        /// <summary>
        /// TwosComplement writes each uint as a varint, so small ids take fewer bytes; without
        /// IsPacked, each id is written as its own tag-1 field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"NetIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> NetIdList
        {
            get { return _NetIdList; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetObjectEnterMsg")]
    public partial class NetObjectEnterMsg : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Each entry is written as a nested length-delimited NetMoveMsg under tag 1; an empty list
        /// writes no bytes at all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetMoveMsg> _MoveList = new global::System.Collections.Generic.List<NetMoveMsg>();
        [global::ProtoBuf.ProtoMember(1, Name = @"MoveList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMoveMsg> MoveList
        {
            get { return _MoveList; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Only the first nine members carry ProtoEnum attributes; the later names are C# aliases
    /// reusing those numbers, so Enum.ToString on a shared value may return any one of its names.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NetCommand")]
    public enum NetCommand
    {
        [global::ProtoBuf.ProtoEnum(Name = @"Spawn", Value = 1)]
        Spawn = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"Update", Value = 2)]
        Update = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"Destroy", Value = 3)]
        Destroy = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"AddPlayer", Value = 4)]
        AddPlayer = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"ObjectState", Value = 5)]
        ObjectState = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"ObjectMove", Value = 6)]
        ObjectMove = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"ObjectLeave", Value = 7)]
        ObjectLeave = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"ObjectEnter", Value = 8)]
        ObjectEnter = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"UserCommandStart", Value = 4096)]
        UserCommandStart = 4096,
        // Other names of the same wire numbers: ServerProtobufSerializer's and the client's.
        sys_ping = Spawn, can_create_player = Update, add_player = Destroy, remove_player = AddPlayer,
        update_player = ObjectState, full_update = ObjectMove, object_message = ObjectLeave,
        object_enter_message = ObjectEnter, object_leave_message = UserCommandStart,
        /// <summary>
        /// AddPlayerRequest, AddPlayerResponse and NetCmdAddPlayerRsp all equal 4, so a switch on
        /// NetCommand cannot tell a request from a response by value, and only one case label for 4
        /// will compile.
        /// </summary>
        UDPUpdate = Update, AddPlayerRequest = AddPlayer, AddPlayerResponse = AddPlayer,
        NetCmdAddPlayerRsp = AddPlayer, NetCmdMoveSync = ObjectMove, NetCmdObjectLeave = ObjectLeave,
        NetCmdObjectEnter = ObjectEnter, NetCmdUserMsgStart = UserCommandStart,
        // A message whose command is set later (NetMessage.Reset) starts with no command.
        None = 0, Nop = None, CS_SERVICE_SELF = None,
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Carries one player's synced state as a protobuf-net message: a state code, net ids of thrown
 * objects, buff entries, heart and carry counts with their maxima, combo timing, experience,
 * level, star count, an optional rune skill block and a view size scale. Scalars are optional and
 * are omitted when equal to their zero default, so a receiver cannot tell a field sent as zero
 * from one not sent. The two lists are getter-only and filled in place. RuneSkillListInfo is the
 * only single nested message, and it stays null unless set.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace MeltaLin.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerStateSyncProto")]
    public class PlayerStateSyncProto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Keeps fields whose tags this class does not declare, so extra fields from a sender
        /// survive a read and a later write of the same instance.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        private int _CurrentState = default(int);
        /// <summary>
        /// This class does not define what each CurrentState number means; the value passes through
        /// as a raw int.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"CurrentState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CurrentState
        {
            get { return _CurrentState; }
            set { _CurrentState = value; }
        }

        /// <summary>
        /// IsPacked is not set, so each id is written with its own tag. For example, three ids cost
        /// three tag bytes plus their varints.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _ThrowingObjectNetIdList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"ThrowingObjectNetIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ThrowingObjectNetIdList
        {
            get { return _ThrowingObjectNetIdList; }
        }

        /// <summary>
        /// Each BuffObjectProto is written under tag 3 as a length-prefixed nested message, one per
        /// list element, in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BuffObjectProto> _BuffObjectList = new global::System.Collections.Generic.List<BuffObjectProto>();
        [global::ProtoBuf.ProtoMember(3, Name = @"BuffObjectList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BuffObjectProto> BuffObjectList
        {
            get { return _BuffObjectList; }
        }

        private int _HeartLeftCount = default(int);
        /// <summary>
        /// The setters accept any int, so the relation between HeartLeftCount and HeartMaxCount,
        /// and likewise between CarryCount and CarryMaxCount, depends on the code that fills the
        /// message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"HeartLeftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int HeartLeftCount
        {
            get { return _HeartLeftCount; }
            set { _HeartLeftCount = value; }
        }
        private int _HeartMaxCount = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"HeartMaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int HeartMaxCount
        {
            get { return _HeartMaxCount; }
            set { _HeartMaxCount = value; }
        }
        private int _CarryCount = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"CarryCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CarryCount
        {
            get { return _CarryCount; }
            set { _CarryCount = value; }
        }
        private int _CarryMaxCount = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"CarryMaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CarryMaxCount
        {
            get { return _CarryMaxCount; }
            set { _CarryMaxCount = value; }
        }
        private float _ComboMaxTime = default(float);
        /// <summary>
        /// FixedSize floats always take four bytes after the tag. A value of exactly 0 equals the
        /// DefaultValue and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"ComboMaxTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ComboMaxTime
        {
            get { return _ComboMaxTime; }
            set { _ComboMaxTime = value; }
        }
        private int _ComboCount = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"ComboCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ComboCount
        {
            get { return _ComboCount; }
            set { _ComboCount = value; }
        }
        private float _ComboLeftTime = default(float);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"ComboLeftTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ComboLeftTime
        {
            get { return _ComboLeftTime; }
            set { _ComboLeftTime = value; }
        }
        private int _CurExp = default(int);
        /// <summary>
        /// CurExp and MaxExp travel as separate ints. Any ratio, such as 30 of 120, is left for the
        /// receiver to compute.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"CurExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CurExp
        {
            get { return _CurExp; }
            set { _CurExp = value; }
        }
        private int _MaxExp = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"MaxExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int MaxExp
        {
            get { return _MaxExp; }
            set { _MaxExp = value; }
        }
        private int _Level = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        private int _StarNum = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"StarNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int StarNum
        {
            get { return _StarNum; }
            set { _StarNum = value; }
        }
        /// <summary>
        /// A null RuneSkillListInfo is not written. A message without tag 15 deserializes with this
        /// property null, so readers must check it before use.
        /// </summary>
        private RuneSkillListInfo _RuneSkillListInfo = null;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"RuneSkillListInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RuneSkillListInfo RuneSkillListInfo
        {
            get { return _RuneSkillListInfo; }
            set { _RuneSkillListInfo = value; }
        }
        private int _ViewSizeScale = default(int);
        /// <summary>
        /// Unlike the combo times, ViewSizeScale is an int and carries only whole numbers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"ViewSizeScale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ViewSizeScale
        {
            get { return _ViewSizeScale; }
            set { _ViewSizeScale = value; }
        }
        /// <summary>
        /// This is an explicit interface implementation, so protobuf-net reaches the extension
        /// store through IExtensible and the method is not visible on the class itself.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Describes a player for creation as a protobuf-net message: appearance ids, name, location, gold,
 * a shape level, and a repeated list of SkillItemInfo entries, each an id and level pair. Every
 * scalar field is optional with a DefaultValue equal to its field initializer. A value at that
 * default is left off the wire, and a reader that finds the field absent ends up with the same
 * default. Both classes implement IExtensible, so fields with tags they do not declare are kept
 * rather than dropped.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace MeltaLin.Protocol
{

    /// <summary>
    /// One skill entry in PlayerCreateInfo.SkillList. An entry with Id 0 and Level 0 serializes to
    /// an empty nested message, but it still counts as one list element.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SkillItemInfo")]
    public class SkillItemInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts null and is reached through GetExtensionObject, which creates the store only when
        /// createIfMissing is true. protobuf-net keeps unknown fields here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        private int _Id = default(int);
        /// <summary>
        /// TwosComplement writes the int as a plain varint: 5 takes one byte, but a negative value
        /// such as -1 always takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Level = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerCreateInfo")]
    public class PlayerCreateInfo : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private int _ShapeId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ShapeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ShapeId
        {
            get { return _ShapeId; }
            set { _ShapeId = value; }
        }
        private int _FaceId = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"FaceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FaceId
        {
            get { return _FaceId; }
            set { _FaceId = value; }
        }
        private int _HatId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"HatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int HatId
        {
            get { return _HatId; }
            set { _HatId = value; }
        }
        private int _GlassId = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"GlassId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int GlassId
        {
            get { return _GlassId; }
            set { _GlassId = value; }
        }
        private string _Name = "";
        /// <summary>
        /// An empty Name matches the DefaultValue and is not written. Any other string is sent as
        /// UTF-8 under tag 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Location = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Location", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        private int _Gold = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Gold
        {
            get { return _Gold; }
            set { _Gold = value; }
        }
        private int _ShapeLevel = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"ShapeLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ShapeLevel
        {
            get { return _ShapeLevel; }
            set { _ShapeLevel = value; }
        }
        /// <summary>
        /// The list is readonly and has only a getter, so callers change it with Add or Clear, and
        /// deserialization appends into it. Merging a message into an instance that already holds
        /// skills keeps the old entries and adds the new ones after them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SkillItemInfo> _SkillList = new global::System.Collections.Generic.List<SkillItemInfo>();
        [global::ProtoBuf.ProtoMember(9, Name = @"SkillList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SkillItemInfo> SkillList
        {
            get { return _SkillList; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

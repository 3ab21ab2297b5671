/*
 * Describes a thrown object at creation as a protobuf-net message: skin name, hand position, a
 * rune flag, scale, remaining count and item id. Each field is optional and is omitted at its
 * default.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace MeltaLin.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ThrowingObjectCreateInfoProto")]
    public class ThrowingObjectCreateInfoProto : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// An empty SkinName equals the DefaultValue and is not written.
        /// </summary>
        private string _SkinName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"SkinName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SkinName
        {
            get { return _SkinName; }
            set { _SkinName = value; }
        }
        /// <summary>
        /// OnHandPosition is a raw int whose values are not named here. Under TwosComplement any
        /// negative value costs ten bytes.
        /// </summary>
        private int _OnHandPosition = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"OnHandPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int OnHandPosition
        {
            get { return _OnHandPosition; }
            set { _OnHandPosition = value; }
        }
        /// <summary>
        /// IsContainRune is written only when true; false is omitted.
        /// </summary>
        private bool _IsContainRune = false;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"IsContainRune", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsContainRune
        {
            get { return _IsContainRune; }
            set { _IsContainRune = value; }
        }
        /// <summary>
        /// ObjectScale defaults to 0, not 1, so a sender must set it explicitly for any non-zero
        /// scale. A value of 1.0 is written as a four-byte float.
        /// </summary>
        private float _ObjectScale = default(float);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ObjectScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ObjectScale
        {
            get { return _ObjectScale; }
            set { _ObjectScale = value; }
        }
        /// <summary>
        /// LeftCount is written as a varint. A LeftCount of 0 is omitted and cannot be told apart
        /// from an unset one.
        /// </summary>
        private int _LeftCount = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"LeftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int LeftCount
        {
            get { return _LeftCount; }
            set { _LeftCount = value; }
        }
        /// <summary>
        /// ItemId follows the same rule as LeftCount: 0 is not sent, and any other value is a
        /// varint under tag 6.
        /// </summary>
        private int _ItemId = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"ItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Defines the protobuf-net contracts for the game's network messages, which are plain property
 * bags with no logic of their own. A MessageHeader carries a numeric command, sizes, a sequence
 * and timing data. The other types are bodies for spawning, destroying, adding players, handler
 * payloads and rigid-body state. Small value types (vectors, transforms) nest inside larger ones.
 * Each type keeps a lazily created extension object, so unknown fields survive a read-then-write
 * round trip. Most scalars use DefaultValue, so a value equal to its default is left off the wire
 * and read back as the field initializer.
 */
namespace GameServer.Network.Protocol {

  #region Messages

  /// <summary>
  /// Key and value pair that rides inside MessageHeader.DebugTimeList. Both fields are optional, so
  /// an entry with an empty Key and a zero Value encodes to an empty message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DebugTime")]
  public class DebugTime : global::ProtoBuf.IExtensible
  {
    public DebugTime() {}
    
    /// <summary>
    /// The initializer must stay equal to the DefaultValue attribute. protobuf-net skips writing an
    /// empty Key, and the reader then leaves the initializer in place; if the two differed, an
    /// empty Key sent by one side would arrive as the initializer value instead.
    /// </summary>
    private string _Key = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Key
    {
      get { return _Key; }
      set { _Key = value; }
    }
    
    /// <summary>
    /// Written as a plain varint. A positive value such as 1000 takes two bytes, but any negative
    /// number is sign-extended and takes ten bytes. Zero is not written at all because it matches
    /// the default.
    /// </summary>
    private long _Value = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Value
    {
      get { return _Value; }
      set { _Value = value; }
    }
    /// <summary>
    /// Holds fields whose numbers no property here declares. It is created on first request when
    /// createIfMissing is true, and protobuf-net writes its contents back out on the next
    /// serialization, so newer peers' fields are not lost when this type relays a message.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Header sent with each message; every field is optional, so an all-default header serializes to
  /// zero bytes. The code here sets no link between Command and any body type or between Size and a
  /// byte count; that mapping lives wherever these objects are filled and read.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageHeader")]
  public class MessageHeader : global::ProtoBuf.IExtensible
  {
    public MessageHeader() {}
    
    /// <summary>
    /// Plain varint int: small positive command numbers fit in one byte, while a negative one would
    /// cost ten bytes. A command of 0 is omitted and reads back as 0.
    /// </summary>
    private int _Command = (int)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Command
    {
      get { return _Command; }
      set { _Command = value; }
    }
    
    /// <summary>
    /// Same varint encoding as Command. For example, 300 takes two bytes, and 0 is omitted.
    /// </summary>
    private int _Size = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Size
    {
      get { return _Size; }
      set { _Size = value; }
    }
    
    /// <summary>
    /// FixedSize float takes four bytes plus a one-byte tag whenever it is non-zero. Exactly 0.0 is
    /// omitted, so a reader cannot tell an unset time from time zero.
    /// </summary>
    private float _CurrentTimeS = (float)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CurrentTimeS", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float CurrentTimeS
    {
      get { return _CurrentTimeS; }
      set { _CurrentTimeS = value; }
    }
    
    /// <summary>
    /// The unsigned varint costs one byte up to 127 and two up to 16383. A NetId of 0 is omitted
    /// and indistinguishable from an absent one on the receiving side.
    /// </summary>
    private uint _NetId = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"NetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint NetId
    {
      get { return _NetId; }
      set { _NetId = value; }
    }
    
    /// <summary>
    /// Written as length-prefixed UTF-8 when non-empty. A null set through the setter is treated
    /// like an absent field by protobuf-net, and a reader then gets the empty-string initializer
    /// back.
    /// </summary>
    private string _PlayerId = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    
    /// <summary>
    /// Unsigned varint; a sequence of 0 is omitted. Comparing or wrapping sequences is left to the
    /// code that sets this value.
    /// </summary>
    private uint _Seq = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Seq
    {
      get { return _Seq; }
      set { _Seq = value; }
    }
    
    /// <summary>
    /// The list is readonly and has no setter, so callers add to it in place and protobuf-net
    /// appends decoded entries to the existing instance. Deserializing into a reused header
    /// therefore accumulates entries unless the list is cleared first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DebugTime> _DebugTimeList = new global::System.Collections.Generic.List<DebugTime>();
    [global::ProtoBuf.ProtoMember(7, Name=@"DebugTimeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DebugTime> DebugTimeList
    {
      get { return _DebugTimeList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Full-precision 2D vector; each non-zero component costs a one-byte tag plus four bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtoVector2")]
  public class ProtoVector2 : global::ProtoBuf.IExtensible
  {
    public ProtoVector2() {}
    
    /// <summary>
    /// X and Y are optional, so the vector (0, 0) encodes as an empty body. A parent that holds a
    /// non-null instance still writes the field tag and a zero length, two bytes in all, which is
    /// how "present but zero" differs from null.
    /// </summary>
    private float _X = (float)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"X", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float X
    {
      get { return _X; }
      set { _X = value; }
    }
    
    private float _Y = (float)0;
    [global::System.ComponentModel.DefaultValue(default(float))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Full-precision pose and motion of an object, built from two nested vectors and two floats.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtoTransform")]
  public class ProtoTransform : global::ProtoBuf.IExtensible
  {
    public ProtoTransform() {}
    
    /// <summary>
    /// A null Position is not written, and the reader leaves it null, so consumers must check for
    /// null before reading X or Y.
    /// </summary>
    private ProtoVector2 _Position = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoVector2 Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    
    /// <summary>
    /// Float written in four fixed bytes when non-zero; the code applies no range or wrapping to
    /// the angle.
    /// </summary>
    private float _RotationAngleRadius = (float)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"RotationAngleRadius", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float RotationAngleRadius
    {
      get { return _RotationAngleRadius; }
      set { _RotationAngleRadius = value; }
    }
    
    /// <summary>
    /// Field numbers in this type run 1, 2, 4, 5 with 3 unassigned. A peer that sends a field 3 has
    /// it kept in the extension object rather than mapped to a property, and a new field must not
    /// reuse a number already sent by older peers.
    /// </summary>
    private ProtoVector2 _Velocity = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoVector2 Velocity
    {
      get { return _Velocity; }
      set { _Velocity = value; }
    }
    
    /// <summary>
    /// Same four-byte float encoding as RotationAngleRadius, omitted when exactly zero.
    /// </summary>
    private float _AngularVelocity = (float)0;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AngularVelocity", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float AngularVelocity
    {
      get { return _AngularVelocity; }
      set { _AngularVelocity = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Integer form of a 2D vector. The caller chooses how floats map to these integers; nothing here
  /// scales or rounds.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtoVector2Approximation")]
  public class ProtoVector2Approximation : global::ProtoBuf.IExtensible
  {
    public ProtoVector2Approximation() {}
    
    /// <summary>
    /// ZigZag maps signed values to unsigned before the varint: -1 becomes 1, 1 becomes 2, -64
    /// becomes 127. So any value from -64 to 63 fits in one byte, where a negative under
    /// TwosComplement would take ten.
    /// </summary>
    private int _X = (int)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"X", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int X
    {
      get { return _X; }
      set { _X = value; }
    }
    
    private int _Y = (int)0;
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Y", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Integer counterpart of ProtoTransform with the same field numbers 1, 2, 4, 5. Only the
  /// encodings differ: ZigZag ints and nested ProtoVector2Approximation instead of floats.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtoTransformApproximation")]
  public class ProtoTransformApproximation : global::ProtoBuf.IExtensible
  {
    public ProtoTransformApproximation() {}
    
    private ProtoVector2Approximation _Position = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoVector2Approximation Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    
    /// <summary>
    /// Despite the name, this is an int; any conversion to and from a real angle happens outside
    /// this type. A value of 100 encodes in two bytes (ZigZag 200), and 0 is omitted.
    /// </summary>
    private int _RotationAngleRadius = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"RotationAngleRadius", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RotationAngleRadius
    {
      get { return _RotationAngleRadius; }
      set { _RotationAngleRadius = value; }
    }
    
    /// <summary>
    /// May be null independently of Position; a null value is not written and reads back as null.
    /// </summary>
    private ProtoVector2Approximation _Velocity = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoVector2Approximation Velocity
    {
      get { return _Velocity; }
      set { _Velocity = value; }
    }
    
    private int _AngularVelocity = (int)0;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AngularVelocity", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int AngularVelocity
    {
      get { return _AngularVelocity; }
      set { _AngularVelocity = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Network view of one object: its id, prefab and up to two transform forms. Transform and
  /// TransformApproximation are separate optional fields, and nothing here requires exactly one of
  /// them to be set.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtoGameObject")]
  public class ProtoGameObject : global::ProtoBuf.IExtensible
  {
    public ProtoGameObject() {}
    
    private uint _NetId = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"NetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint NetId
    {
      get { return _NetId; }
      set { _NetId = value; }
    }
    
    /// <summary>
    /// Full-precision transform, field 2. It stays null on the receiving side unless the sender set
    /// it.
    /// </summary>
    private ProtoTransform _Transform = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Transform", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoTransform Transform
    {
      get { return _Transform; }
      set { _Transform = value; }
    }
    
    private uint _PrefabId = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"PrefabId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint PrefabId
    {
      get { return _PrefabId; }
      set { _PrefabId = value; }
    }
    
    /// <summary>
    /// Integer transform, field 4; it can be sent alongside, or instead of, Transform.
    /// </summary>
    private ProtoTransformApproximation _TransformApproximation = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"TransformApproximation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoTransformApproximation TransformApproximation
    {
      get { return _TransformApproximation; }
      set { _TransformApproximation = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Addresses an opaque payload by object NetId and HandlerId. Data is carried as raw bytes that
  /// this type never parses.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetHandlerMessage")]
  public class NetHandlerMessage : global::ProtoBuf.IExtensible
  {
    public NetHandlerMessage() {}
    
    private uint _NetId = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"NetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint NetId
    {
      get { return _NetId; }
      set { _NetId = value; }
    }
    
    private uint _HandlerId = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"HandlerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint HandlerId
    {
      get { return _HandlerId; }
      set { _HandlerId = value; }
    }
    
    /// <summary>
    /// Length-prefixed bytes when non-null; a null array is omitted and reads back as null. An
    /// empty array is handled by protobuf-net rules for an empty length-delimited field.
    /// </summary>
    private byte[] _Data = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] Data
    {
      get { return _Data; }
      set { _Data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Command envelope with an enum command, optional raw ExtraData and two repeated collections.
  /// Both lists are readonly, so encoding and decoding work on the same instances that callers
  /// fill.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetCommandMessage")]
  public class NetCommandMessage : global::ProtoBuf.IExtensible
  {
    public NetCommandMessage() {}
    
    /// <summary>
    /// The default is NetCommand.Spawn, so a Spawn command is never written. A message that omits
    /// field 1 decodes as Spawn, and the initializer and the DefaultValue attribute must stay in
    /// step for that to hold.
    /// </summary>
    private NetCommand _Command = NetCommand.Spawn;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(NetCommand.Spawn)]
    public NetCommand Command
    {
      get { return _Command; }
      set { _Command = value; }
    }
    
    private byte[] _ExtraData = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ExtraData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] ExtraData
    {
      get { return _ExtraData; }
      set { _ExtraData = value; }
    }
    
    /// <summary>
    /// Each NetHandlerMessage is written as its own length-delimited field 3. Decoding appends to
    /// the existing list in the order received.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetHandlerMessage> _Messages = new global::System.Collections.Generic.List<NetHandlerMessage>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Messages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetHandlerMessage> Messages
    {
      get { return _Messages; }
    }
  
    /// <summary>
    /// Each byte array is written as a separate field 4 entry, keeping the list order. The list
    /// does not tie its positions to entries in Messages, and nothing here pairs the two.
    /// </summary>
    private readonly global::System.Collections.Generic.List<byte[]> _HandlerData = new global::System.Collections.Generic.List<byte[]>();
    [global::ProtoBuf.ProtoMember(4, Name=@"HandlerData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<byte[]> HandlerData
    {
      get { return _HandlerData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds only a list of handler messages. Its lone field number is 3, the same number
  /// NetCommandMessage uses for Messages, so bytes of one read as the other yield the same list,
  /// with the remaining fields going to the extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetSerializedHandlerInfo")]
  public class NetSerializedHandlerInfo : global::ProtoBuf.IExtensible
  {
    public NetSerializedHandlerInfo() {}
    
    
    private readonly global::System.Collections.Generic.List<NetHandlerMessage> _Messages = new global::System.Collections.Generic.List<NetHandlerMessage>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Messages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetHandlerMessage> Messages
    {
      get { return _Messages; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One object to create on the receiver: id, prefab, start position, serialized handler state, a
  /// player flag and a creation time. Every field is optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetSpawnObject")]
  public class NetSpawnObject : global::ProtoBuf.IExtensible
  {
    public NetSpawnObject() {}
    
    private uint _NetId = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"NetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint NetId
    {
      get { return _NetId; }
      set { _NetId = value; }
    }
    
    private uint _PrefabId = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PrefabId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint PrefabId
    {
      get { return _PrefabId; }
      set { _PrefabId = value; }
    }
    
    /// <summary>
    /// Field 3; null means no position was sent, and the reader sees null rather than (0, 0).
    /// </summary>
    private ProtoVector2 _Position = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoVector2 Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    
    /// <summary>
    /// Nested handler list for the new object; when null, no handler messages arrive with the
    /// spawn.
    /// </summary>
    private NetSerializedHandlerInfo _SerializedHandlerInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"SerializedHandlerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetSerializedHandlerInfo SerializedHandlerInfo
    {
      get { return _SerializedHandlerInfo; }
      set { _SerializedHandlerInfo = value; }
    }
    
    /// <summary>
    /// Bools encode as a one-byte varint; false matches the default and is omitted, so only players
    /// add bytes here.
    /// </summary>
    private bool _IsPlayer = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"IsPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsPlayer
    {
      get { return _IsPlayer; }
      set { _IsPlayer = value; }
    }
    
    /// <summary>
    /// Four-byte float, omitted at exactly 0; the time base is whatever the sender uses.
    /// </summary>
    private float _CreateTime = (float)0;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"CreateTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float CreateTime
    {
      get { return _CreateTime; }
      set { _CreateTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Batch of spawns in one message. An empty list writes nothing, so an empty NetSpawnMessage
  /// encodes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetSpawnMessage")]
  public class NetSpawnMessage : global::ProtoBuf.IExtensible
  {
    public NetSpawnMessage() {}
    
    private readonly global::System.Collections.Generic.List<NetSpawnObject> _SpawnList = new global::System.Collections.Generic.List<NetSpawnObject>();
    [global::ProtoBuf.ProtoMember(1, Name=@"SpawnList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetSpawnObject> SpawnList
    {
      get { return _SpawnList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Batch of object ids to remove, carried as a repeated unsigned field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetDestoryMessage")]
  public class NetDestoryMessage : global::ProtoBuf.IExtensible
  {
    public NetDestoryMessage() {}
    
    /// <summary>
    /// No IsPacked flag is set, so each id is written with its own tag. Three ids of 5, 200 and
    /// 70000 take 2, 3 and 4 bytes respectively.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _NetIdList = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(1, Name=@"NetIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> NetIdList
    {
      get { return _NetIdList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request carrying a player id string and optional raw ExtraData that this type does not
  /// interpret.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetAddPlayerReq")]
  public class NetAddPlayerReq : global::ProtoBuf.IExtensible
  {
    public NetAddPlayerReq() {}
    
    private string _PlayerId = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    
    /// <summary>
    /// Null is omitted and reads back as null; the bytes are passed through unchanged.
    /// </summary>
    private byte[] _ExtraData = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ExtraData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] ExtraData
    {
      get { return _ExtraData; }
      set { _ExtraData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response wrapping one NetSpawnObject for the added player.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetAddPlayerRsp")]
  public class NetAddPlayerRsp : global::ProtoBuf.IExtensible
  {
    public NetAddPlayerRsp() {}
    
    /// <summary>
    /// Null when the sender sets no object; readers must check before using its fields.
    /// </summary>
    private NetSpawnObject _PlayerObject = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerObject", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public NetSpawnObject PlayerObject
    {
      get { return _PlayerObject; }
      set { _PlayerObject = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Full rigid-body snapshot: a frame number, a whole ProtoGameObject and a server timestamp.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetRigidBodyState")]
  public class NetRigidBodyState : global::ProtoBuf.IExtensible
  {
    public NetRigidBodyState() {}
    
    /// <summary>
    /// Unsigned varint frame counter; frame 0 is omitted and decodes as 0 all the same.
    /// </summary>
    private uint _FrameSequence = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FrameSequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint FrameSequence
    {
      get { return _FrameSequence; }
      set { _FrameSequence = value; }
    }
    
    /// <summary>
    /// Nested game object, field 2, which carries its own NetId and optional transforms; null is
    /// not written.
    /// </summary>
    private ProtoGameObject _Object = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Object", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoGameObject Object
    {
      get { return _Object; }
      set { _Object = value; }
    }
    
    /// <summary>
    /// Four-byte float time; exactly 0 is omitted.
    /// </summary>
    private float _ServerTime = (float)0;
    [global::System.ComponentModel.DefaultValue(default(float))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ServerTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float ServerTime
    {
      get { return _ServerTime; }
      set { _ServerTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Compact rigid-body state: a frame number and the ProtoTransformApproximation fields inlined as
  /// fields 2 to 5, all in integer form.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetRigidBodyStateApproximation")]
  public class NetRigidBodyStateApproximation : global::ProtoBuf.IExtensible
  {
    public NetRigidBodyStateApproximation() {}
    
    private uint _FrameSequence = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FrameSequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint FrameSequence
    {
      get { return _FrameSequence; }
      set { _FrameSequence = value; }
    }
    
    /// <summary>
    /// Integer position as field 2; null is omitted and reads back as null.
    /// </summary>
    private ProtoVector2Approximation _Position = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoVector2Approximation Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    
    /// <summary>
    /// ZigZag int, so small negative or positive values stay one or two bytes; how it maps to
    /// radians is decided by the caller.
    /// </summary>
    private int _RotationAngleRadius = (int)0;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RotationAngleRadius", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RotationAngleRadius
    {
      get { return _RotationAngleRadius; }
      set { _RotationAngleRadius = value; }
    }
    
    private ProtoVector2Approximation _Velocity = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ProtoVector2Approximation Velocity
    {
      get { return _Velocity; }
      set { _Velocity = value; }
    }
    
    /// <summary>
    /// Same ZigZag encoding as the rotation; for example -2 becomes 3 and takes one byte.
    /// </summary>
    private int _AngularVelocity = (int)0;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AngularVelocity", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int AngularVelocity
    {
      get { return _AngularVelocity; }
      set { _AngularVelocity = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Float counterpart of NetRigidBodyStateApproximation with the same field numbers. One byte
  /// stream can therefore be read with either type, but the wire types differ, so the values would
  /// not decode correctly across them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NetRigidBodyStateAccuracy")]
  public class NetRigidBodyStateAccuracy : global::ProtoBuf.IExtensible
  {
    public NetRigidBodyStateAccuracy() {}
    
    private uint _FrameSequence = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FrameSequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint FrameSequence
    {
      get { return _FrameSequence; }
      set { _FrameSequence = value; }
    }
    
    /// <summary>
    /// Full-precision position as field 2; null is omitted and reads back as null.
    /// </summary>
    private ProtoVector2 _Position = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoVector2 Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    
    private float _RotationAngleRadius = (float)0;
    [global::System.ComponentModel.DefaultValue(default(float))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RotationAngleRadius", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float RotationAngleRadius
    {
      get { return _RotationAngleRadius; }
      set { _RotationAngleRadius = value; }
    }
    
    private ProtoVector2 _Velocity = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoVector2 Velocity
    {
      get { return _Velocity; }
      set { _Velocity = value; }
    }
    
    /// <summary>
    /// Four-byte float, omitted when exactly zero; no range is applied here.
    /// </summary>
    private float _AngularVelocity = (float)0;
    [global::System.ComponentModel.DefaultValue(default(float))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AngularVelocity", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float AngularVelocity
    {
      get { return _AngularVelocity; }
      set { _AngularVelocity = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion
}

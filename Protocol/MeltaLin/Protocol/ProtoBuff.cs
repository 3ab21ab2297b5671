/*
 * Defines the protobuf-net message contracts a networked game exchanges: 2D vectors and transforms
 * for object state, join requests and replies, joystick input, kill and respawn notices, rank
 * lists, skill use, buffs, traps and remaining game time. Each class binds its properties to fixed
 * wire field numbers, so peers match fields by number, not by property name or declaration order.
 * Larger messages hold smaller ones by reference, for example ProtoGameObject holds a
 * ProtoTransform that holds ProtoVector2 values, and each nested member stays null until assigned.
 * Every class also keeps an extension slot, so fields it does not declare survive a read followed
 * by a rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MeltaLin.Protocol {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtoVector2")]
  public partial class ProtoVector2 : global::ProtoBuf.IExtensible {
    /// <summary>
    /// FixedSize floats always take four bytes plus the tag when written; a coordinate equal to 0
    /// matches the DefaultValue, so protobuf-net leaves it out, and a reader that finds it missing
    /// keeps this 0 initializer.
    /// </summary>
    private float _X = default(float);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"X", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float X {
      get { return _X; }
      set { _X = value; }
    }
    /// <summary>
    /// Same rule as X on field 2: a Y of 0 is omitted on write and read back as 0.
    /// </summary>
    private float _Y = default(float);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float Y {
      get { return _Y; }
      set { _Y = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose numbers this contract does not declare, so they are
    /// written back out on reserialization; Extensible.GetExtensionObject creates it lazily only
    /// when createIfMissing is true, so a message with no unknown fields keeps it null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so the slot is reachable only through IExtensible and stays off the
    /// public surface of the message; the same pattern repeats in every class below.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtoTransform")]
  public partial class ProtoTransform : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A null Position is skipped entirely, while a non-null ProtoVector2 whose X and Y are both 0
    /// is still written as an empty field 1, so a receiver can tell an unset position from the
    /// origin.
    /// </summary>
    private global::MeltaLin.Protocol.ProtoVector2 _Position = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Position")]
    [global::System.ComponentModel.DefaultValue((global::MeltaLin.Protocol.ProtoVector2) null)]
    public global::MeltaLin.Protocol.ProtoVector2 Position {
      get { return _Position; }
      set { _Position = value; }
    }
    /// <summary>
    /// Stored and sent exactly as given; nothing here converts units or wraps the value into a
    /// range, so 7.0 sent arrives as 7.0.
    /// </summary>
    private float _RotationAngleRadius = default(float);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"RotationAngleRadius", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float RotationAngleRadius {
      get { return _RotationAngleRadius; }
      set { _RotationAngleRadius = value; }
    }
    /// <summary>
    /// Uses field 4; number 3 is not assigned in this contract. Protobuf matches by number, so
    /// renumbering this field or giving 3 to a new member changes what peers built against these
    /// numbers decode.
    /// </summary>
    private global::MeltaLin.Protocol.ProtoVector2 _Velocity = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Velocity")]
    [global::System.ComponentModel.DefaultValue((global::MeltaLin.Protocol.ProtoVector2) null)]
    public global::MeltaLin.Protocol.ProtoVector2 Velocity {
      get { return _Velocity; }
      set { _Velocity = value; }
    }
    /// <summary>
    /// Field 5, a FixedSize float like the others; a value of 0 is omitted and reads back as 0.
    /// </summary>
    private float _AngularVelocity = default(float);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AngularVelocity", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float AngularVelocity {
      get { return _AngularVelocity; }
      set { _AngularVelocity = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"ProtoGameObject")]
  public partial class ProtoGameObject : global::ProtoBuf.IExtensible {
    /// <summary>
    /// TwosComplement on a uint writes a plain varint: an id of 5 costs one byte after the tag,
    /// values of 128 and up need two or more. An id of 0 equals the default and is not sent, so 0
    /// and absent look the same to a receiver.
    /// </summary>
    private uint _NetId = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"NetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint NetId {
      get { return _NetId; }
      set { _NetId = value; }
    }
    /// <summary>
    /// DefaultValue(null) here, as on the other message-typed members, restates the null
    /// initializer; a null Transform is skipped on write and stays null on read.
    /// </summary>
    private global::MeltaLin.Protocol.ProtoTransform _Transform = null;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Transform")]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::MeltaLin.Protocol.ProtoTransform Transform {
      get { return _Transform; }
      set { _Transform = value; }
    }
    /// <summary>
    /// Same encoding as NetId on field 3; a PrefabId of 0 is not sent and cannot be told apart from
    /// a missing one.
    /// </summary>
    private uint _PrefabId = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"PrefabId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint PrefabId {
      get { return _PrefabId; }
      set { _PrefabId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"JoinGameReq")]
  public partial class JoinGameReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Written as length-prefixed UTF-8; the empty string equals the DefaultValue, so an empty
    /// PlayerId is omitted and a reader keeps this empty initializer rather than null.
    /// </summary>
    private string _PlayerId =  @"";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"PlayerId")]
    [global::System.ComponentModel.DefaultValue(@"")]
    public string PlayerId {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    
    /// <summary>
    /// The default is Normal, value 1, not 0, so a request without field 2 reads back as Normal and
    /// writing Normal sends nothing for this field; only GuideLevel produces bytes, the varint 2.
    /// </summary>
    private global::MeltaLin.Protocol.JoinGameReq.GameMode _Mode = global::MeltaLin.Protocol.JoinGameReq.GameMode.Normal;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::MeltaLin.Protocol.JoinGameReq.GameMode.Normal)]
    public global::MeltaLin.Protocol.JoinGameReq.GameMode Mode {
      get { return _Mode; }
      set { _Mode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    [global::ProtoBuf.ProtoContract(Name=@"GameMode")]
    public enum GameMode {
      
            /// <summary>
            /// Because the aliases below share these values, a C# switch on GameMode cannot hold
            /// separate cases for Normal and Default, or for GuideLevel and Guide: the labels would
            /// be duplicates.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"Normal", Value=1)]
      Normal = 1,
            /// <summary>
            /// Wire value 2, the only mode that is actually written given the Normal default on
            /// Mode.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"GuideLevel", Value=2)]
      GuideLevel = 2,
      // Other names of the same wire numbers: MyProtobufSerializer's and the client's.
      Default = Normal, Guide = GuideLevel
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NullMessage")]
  public partial class NullMessage : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields, so an instance with no captured extension data serializes to an empty
    /// payload.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LevelInfo")]
  public partial class LevelInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Empty name equals the default and is omitted; a reader then keeps the empty initializer.
    /// </summary>
    private string _LevelName =  @"";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"LevelName")]
    [global::System.ComponentModel.DefaultValue(@"")]
    public string LevelName {
      get { return _LevelName; }
      set { _LevelName = value; }
    }
    /// <summary>
    /// Varint uint on field 2; a GameId of 0 is never written and reads back as 0 when absent.
    /// </summary>
    private uint _GameId = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"GameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint GameId {
      get { return _GameId; }
      set { _GameId = value; }
    }
    /// <summary>
    /// A float whose unit is not fixed by this class; sender and receiver must agree on it, and 0
    /// is omitted on write.
    /// </summary>
    private float _InvulnerableTime = default(float);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"InvulnerableTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float InvulnerableTime {
      get { return _InvulnerableTime; }
      set { _InvulnerableTime = value; }
    }
    /// <summary>
    /// Independent of InvulnerableTime on field 3; no code here derives one from the other, so each
    /// must be set explicitly.
    /// </summary>
    private float _InvulnerableTimeAfterRespawn = default(float);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"InvulnerableTimeAfterRespawn", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float InvulnerableTimeAfterRespawn {
      get { return _InvulnerableTimeAfterRespawn; }
      set { _InvulnerableTimeAfterRespawn = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JoinGameRsp")]
  public partial class JoinGameRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A null Info is skipped on write; a reply can therefore carry only ErrorCode, with Info read
    /// back as null.
    /// </summary>
    private global::MeltaLin.Protocol.LevelInfo _Info = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Info")]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::MeltaLin.Protocol.LevelInfo Info {
      get { return _Info; }
      set { _Info = value; }
    }
    /// <summary>
    /// TwosComplement int: a negative code such as -1 is sign-extended to 64 bits and takes ten
    /// bytes as a varint, while 0 is the default and is omitted. Nothing in this class defines
    /// which codes mean success.
    /// </summary>
    private int _ErrorCode = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"ErrorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ErrorCode {
      get { return _ErrorCode; }
      set { _ErrorCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DirJoystickChangeReq")]
  public partial class DirJoystickChangeReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Sent as a nested ProtoVector2; null is skipped, while a zero vector still yields an empty
    /// field 1.
    /// </summary>
    private global::MeltaLin.Protocol.ProtoVector2 _Direction = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Direction")]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::MeltaLin.Protocol.ProtoVector2 Direction {
      get { return _Direction; }
      set { _Direction = value; }
    }
    /// <summary>
    /// Nothing here increments or wraps the sequence. A CmdSeq of 0 equals the default, so a
    /// sequence starting at 0 sends no field 2 for that command yet still reads back as 0.
    /// </summary>
    private int _CmdSeq = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"CmdSeq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CmdSeq {
      get { return _CmdSeq; }
      set { _CmdSeq = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerKillInfo")]
  public partial class PlayerKillInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Empty string is omitted and reads back as empty, not null.
    /// </summary>
    private string _KillerId =  @"";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"KillerId")]
    [global::System.ComponentModel.DefaultValue(@"")]
    public string KillerId {
      get { return _KillerId; }
      set { _KillerId = value; }
    }
    /// <summary>
    /// Same string rule as KillerId on field 2.
    /// </summary>
    private string _DeadId =  @"";
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"DeadId")]
    [global::System.ComponentModel.DefaultValue(@"")]
    public string DeadId {
      get { return _DeadId; }
      set { _DeadId = value; }
    }
    /// <summary>
    /// Varint int on field 3; 0 is omitted, and a negative value would cost ten bytes.
    /// </summary>
    private int _KillCombo = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"KillCombo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int KillCombo {
      get { return _KillCombo; }
      set { _KillCombo = value; }
    }
    /// <summary>
    /// Separate from KillCombo on field 4; nothing here relates the two values.
    /// </summary>
    private int _TerminatedKillCombo = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"TerminatedKillCombo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TerminatedKillCombo {
      get { return _TerminatedKillCombo; }
      set { _TerminatedKillCombo = value; }
    }
    /// <summary>
    /// Repeated field with a readonly list created up front, so it is never null and callers fill
    /// it with Add. protobuf-net appends decoded elements to this existing list, so merging into an
    /// instance that already has entries keeps them and adds the new ones after.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _AssistId = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"AssistId")]
    public global::System.Collections.Generic.List<string> AssistId {
      get { return _AssistId; }
    }
  
    /// <summary>
    /// Written unpacked since IsPacked is not set, so each score carries its own tag, and an empty
    /// list writes nothing. No code here ties its length or order to AssistId; any pairing between
    /// the two lists rests on the code that fills them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _AssistScore = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"AssistScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> AssistScore {
      get { return _AssistScore; }
    }
  
    /// <summary>
    /// Varint int on field 7; 0 is omitted and reads back as 0.
    /// </summary>
    private int _KillerScore = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"KillerScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int KillerScore {
      get { return _KillerScore; }
      set { _KillerScore = value; }
    }
    /// <summary>
    /// Same rule on field 8; nothing here checks it against KillerScore.
    /// </summary>
    private int _DeadScore = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"DeadScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int DeadScore {
      get { return _DeadScore; }
      set { _DeadScore = value; }
    }
    /// <summary>
    /// Field 9, declared last; its value is not derived from the other counts here.
    /// </summary>
    private int _TotalKillCount = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"TotalKillCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TotalKillCount {
      get { return _TotalKillCount; }
      set { _TotalKillCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerRespawnRsp")]
  public partial class PlayerRespawnRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A null position is skipped; a non-null one at the origin is still sent as an empty nested
    /// message.
    /// </summary>
    private global::MeltaLin.Protocol.ProtoVector2 _RespawnPosition = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"RespawnPosition")]
    [global::System.ComponentModel.DefaultValue((global::MeltaLin.Protocol.ProtoVector2) null)]
    public global::MeltaLin.Protocol.ProtoVector2 RespawnPosition {
      get { return _RespawnPosition; }
      set { _RespawnPosition = value; }
    }
    /// <summary>
    /// Int varint on field 2 with no unit fixed by this class; 0 is omitted.
    /// </summary>
    private int _RespawnTime = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"RespawnTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RespawnTime {
      get { return _RespawnTime; }
      set { _RespawnTime = value; }
    }
    /// <summary>
    /// Embeds a full PlayerKillInfo, lists included; a null KillInfo is skipped and reads back as
    /// null.
    /// </summary>
    private global::MeltaLin.Protocol.PlayerKillInfo _KillInfo = null;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"KillInfo")]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::MeltaLin.Protocol.PlayerKillInfo KillInfo {
      get { return _KillInfo; }
      set { _KillInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankInfo")]
  public partial class RankInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Empty PlayerId is omitted and reads back as the empty initializer.
    /// </summary>
    private string _PlayerId =  @"";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"PlayerId")]
    [global::System.ComponentModel.DefaultValue(@"")]
    public string PlayerId {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    /// <summary>
    /// Varint int; a Score of 0 is not sent, and negative scores cost ten bytes each.
    /// </summary>
    private int _Score = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Score {
      get { return _Score; }
      set { _Score = value; }
    }
    /// <summary>
    /// Sent beside PlayerId as its own int; nothing here computes it or checks that it matches
    /// PlayerId.
    /// </summary>
    private int _PlayerIdHash = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"PlayerIdHash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerIdHash {
      get { return _PlayerIdHash; }
      set { _PlayerIdHash = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankList")]
  public partial class RankList : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Defaults to ScoreList, value 1, so a list without field 1 reads back as ScoreList and
    /// writing ScoreList sends nothing for Type.
    /// </summary>
    private global::MeltaLin.Protocol.RankList.RankType _Type = global::MeltaLin.Protocol.RankList.RankType.ScoreList;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::MeltaLin.Protocol.RankList.RankType.ScoreList)]
    public global::MeltaLin.Protocol.RankList.RankType Type {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// Each element is written as its own length-delimited field 2 in list order, and read back
    /// appended in that same order; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::MeltaLin.Protocol.RankInfo> _RankItems = new global::System.Collections.Generic.List<global::MeltaLin.Protocol.RankInfo>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"RankItems")]
    public global::System.Collections.Generic.List<global::MeltaLin.Protocol.RankInfo> RankItems {
      get { return _RankItems; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    [global::ProtoBuf.ProtoContract(Name=@"RankType")]
    public enum RankType {
      
            /// <summary>
            /// World is an alias of this value, so a switch on RankType cannot list ScoreList and
            /// World as separate cases.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ScoreList", Value=1)]
      ScoreList = 1,
            /// <summary>
            /// Wire value 2, shared with the Friend alias; only this value produces bytes for Type.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"KillList", Value=2)]
      KillList = 2,
      // Other names of the same wire numbers, used by MyProtobufSerializer.
      World = ScoreList, Friend = KillList
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankListUpdateRsp")]
  public partial class RankListUpdateRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A null RankList is skipped on write, so a reader of an update with no field 1 gets null here
    /// rather than an empty list.
    /// </summary>
    private global::MeltaLin.Protocol.RankList _RankList = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"RankList")]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::MeltaLin.Protocol.RankList RankList {
      get { return _RankList; }
      set { _RankList = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillUseReqRsp")]
  public partial class SkillUseReqRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Varint int on field 1; a SkillId of 0 is not written and reads back as 0.
    /// </summary>
    private int _SkillId = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"SkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SkillId {
      get { return _SkillId; }
      set { _SkillId = value; }
    }
    /// <summary>
    /// false is the default and is not written, so a failed result and an absent field both read as
    /// false; true costs one byte after the tag.
    /// </summary>
    private bool _SpellSucceedResult = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"SpellSucceedResult")]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool SpellSucceedResult {
      get { return _SpellSucceedResult; }
      set { _SpellSucceedResult = value; }
    }
    /// <summary>
    /// Nested vector on field 3; null is skipped, while a zero vector is still sent as an empty
    /// message.
    /// </summary>
    private global::MeltaLin.Protocol.ProtoVector2 _Direction = null;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"Direction")]
    [global::System.ComponentModel.DefaultValue((global::MeltaLin.Protocol.ProtoVector2) null)]
    public global::MeltaLin.Protocol.ProtoVector2 Direction {
      get { return _Direction; }
      set { _Direction = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuffObjectProto")]
  public partial class BuffObjectProto : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A plain int rather than an enum, so the wire carries any number and nothing here limits its
    /// range; 0 is omitted.
    /// </summary>
    private int _Type = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Type {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// FixedSize float on field 2; 0 is omitted and reads back as 0.
    /// </summary>
    private float _BuffLifeTime = default(float);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"BuffLifeTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float BuffLifeTime {
      get { return _BuffLifeTime; }
      set { _BuffLifeTime = value; }
    }
    /// <summary>
    /// FixedSize float on field 3 with the same default rule.
    /// </summary>
    private float _BuffValue = default(float);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"BuffValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float BuffValue {
      get { return _BuffValue; }
      set { _BuffValue = value; }
    }
    /// <summary>
    /// Declared after the floats but numbered 4; the field number, not declaration order, places it
    /// on the wire.
    /// </summary>
    private int _Id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// No code here relates this flag to BuffLifeTime; both are sent independently, and false is
    /// omitted.
    /// </summary>
    private bool _HasDuration = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"HasDuration")]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool HasDuration {
      get { return _HasDuration; }
      set { _HasDuration = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerBuffApplyRsp")]
  public partial class PlayerBuffApplyRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A null BuffObject is skipped, leaving an empty payload apart from any extension data.
    /// </summary>
    private global::MeltaLin.Protocol.BuffObjectProto _BuffObject = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"BuffObject")]
    [global::System.ComponentModel.DefaultValue((global::MeltaLin.Protocol.BuffObjectProto) null)]
    public global::MeltaLin.Protocol.BuffObjectProto BuffObject {
      get { return _BuffObject; }
      set { _BuffObject = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"AddTrapRsp")]
  public partial class AddTrapRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A plain int type code on field 1; nothing here validates it, and 0 is omitted.
    /// </summary>
    private int _Type = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Type {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// FixedSize float on field 2; a lifetime of 0 is not sent and reads back as 0.
    /// </summary>
    private float _TrapLifeTime = default(float);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"TrapLifeTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float TrapLifeTime {
      get { return _TrapLifeTime; }
      set { _TrapLifeTime = value; }
    }
    /// <summary>
    /// FixedSize float on field 3; no code here relates it to TrapLifeTime.
    /// </summary>
    private float _TrapEffectValue = default(float);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"TrapEffectValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float TrapEffectValue {
      get { return _TrapEffectValue; }
      set { _TrapEffectValue = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"GameInfoRsp")]
  public partial class GameInfoRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Varint int with no unit fixed by this class; a LeftTime of 0 is omitted, so a reply with no
    /// field 1 reads back as 0.
    /// </summary>
    private int _LeftTime = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"LeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LeftTime {
      get { return _LeftTime; }
      set { _LeftTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

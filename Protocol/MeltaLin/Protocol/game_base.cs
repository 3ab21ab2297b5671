/*
 * Defines protobuf-net message contracts for a game protocol: a ping time, thrown-object state,
 * scores, level-ups and upgrade choices, transport moves, key/value updates, skill and rune info,
 * guided-level events, chat text and end-of-game results. Each class only holds data, and each
 * field starts at the same value its DefaultValue attribute declares, so a field left at that
 * value is not written and reads back unchanged when absent. Some messages nest others: LevelUpRsp
 * holds an UpgradeInfo, GameUpdateValueMsg a list of ProtoKeyValue and GameFinishRsp a list of
 * PlayerFinishInfo. Every class keeps an extension object, so fields with numbers it doesn't
 * declare are kept through a read and a later write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MeltaLin.Protocol
{
    /// <summary>
    /// Carries one signed integer; an instance with ClientTimeMs left at 0 serializes to zero
    /// bytes, because protobuf-net skips a non-required member equal to its DefaultValue.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class PingMessage : IExtensible
    {
        /// <summary>
        /// Holds fields read with numbers this contract doesn't declare; it stays null until
        /// protobuf-net asks for it with createIfMissing true, so a message without unknown fields
        /// carries no extra object.
        /// </summary>
        private IExtension extensionObject;
        private int _clientTimeMs = 0;

        /// <summary>
        /// Worked example: 150 is written as tag byte 0x08 (field 1, varint) followed by 0x96 0x01,
        /// three bytes in all; TwosComplement means plain varints, so any negative value takes ten
        /// bytes.
        /// </summary>
        [ProtoMember(1, IsRequired =false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ClientTimeMs { get { return _clientTimeMs; } set { _clientTimeMs = value; } }

        /// <summary>
        /// Explicit implementation, so it is reachable only through an IExtensible reference;
        /// Extensible.GetExtensionObject fills the field through the ref on demand and returns null
        /// when nothing is stored and createIfMissing is false.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Used as field 2 of ThrowingObjectChangeRsp; its three members are each optional and fall
    /// back to 0, "" and 0 when absent.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ThrowingObjectInfo : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Unsigned id written as a plain varint, so it takes at most five bytes after the tag; 0
        /// is not written.
        /// </summary>
        private uint _playerNetId = 0;
        /// <summary>
        /// Starts as "" rather than null, so a message read without field 2 still gives a non-null
        /// string.
        /// </summary>
        private string _skinName = "";
        private int _leftUsedCount = 0;

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint PlayerNetId { get { return _playerNetId; } set { _playerNetId = value; } }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string SkinName { get { return _skinName; } set { _skinName = value; } }

        /// <summary>
        /// Signed count; a value from 1 to 127 takes one byte after the tag, while a negative value
        /// costs ten.
        /// </summary>
        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int LeftUsedCount { get { return _leftUsedCount; } set { _leftUsedCount = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class ThrowingObjectChangeRsp : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Starts at OnHand, which is also the DefaultValue: an OnHand status is left off the wire,
        /// and a reader that finds no field 1 keeps OnHand. Status has no member for 0, so
        /// default(Status) would be an unnamed value; this initializer keeps a fresh instance out
        /// of that case.
        /// </summary>
        private Status _objectStatus = Status.OnHand;
        private ThrowingObjectInfo _objectInfo = null;

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(Status.OnHand)]
        public Status ObjectStatus { get { return _objectStatus; } set { _objectStatus = value; } }

        /// <summary>
        /// Nested message written with a length prefix; left null it is omitted, and a reader that
        /// gets no field 2 keeps null, so consumers must check before use.
        /// </summary>
        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ThrowingObjectInfo ObjectInfo { get { return _objectInfo; } set { _objectInfo = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// protobuf-net writes this enum as the varint of its number, 1 to 7 for the named states.
        /// </summary>
        [ProtoContract]
        public enum Status
        {
            [ProtoEnum]
            OnHand = 1, ///< 在手里随时可以扔
            [ProtoEnum]
            OnAir = 2,  ///< 正在空中
            [ProtoEnum]
            OnLand = 3, ///< 已经落地
            [ProtoEnum]
            OnDropping = 4, ///< 正在掉下去的时候
            [ProtoEnum]
            OnReseting = 5, ///< 正在重置位置
            [ProtoEnum]
            OnReseted = 6, ///< 已经重置完成了
            [ProtoEnum]
            OnEaten = 7, ///< 正在飞船机器人手里呢
            // Other names of the same wire numbers: MyProtobufSerializer's and the client's.
            kLock = OnHand, kRelease = OnAir, kCd = OnLand, kPickup = OnDropping, kAppear = OnReseting,
            /// <summary>
            /// .NET does not guarantee which of several names sharing a value ToString returns, so
            /// a wire value of 1 may log as OnHand, kLock or HAND; compare values, not strings.
            /// </summary>
            kOnsale = OnReseted, kOffsale = OnEaten, HAND = OnHand, AIR = OnAir, LAND = OnLand,
            DROPPING = OnDropping, RESETTING = OnReseting, RESETED = OnReseted, EATEN = OnEaten,
        }
    }

    [Serializable]
    [ProtoContract]
    public class UpdateScoreRsp : IExtensible
    {
        private IExtension extensionObject;
        private int _score = 0;
        /// <summary>
        /// Defaults to Hitting, the value 1, so an omitted field 2 reads back as Hitting.
        /// </summary>
        private ScoreReason _reason = ScoreReason.Hitting;
        private uint _playerNetId = 0;

        [ProtoContract]
        public enum ScoreReason
        {
            [ProtoEnum]
            Hitting = 1,
            [ProtoEnum]
            Killing = 2,
            [ProtoEnum]
            BeHitted = 3,
            [ProtoEnum]
            BeKilled = 4,
            [ProtoEnum]
            Eat = 5,
            // Other names of the same wire numbers: MyProtobufSerializer's and the client's.
            Score = Hitting, Level = Killing, Cloth = BeHitted, PlayerDied = BeKilled, EnemyDied = Eat,
            /// <summary>
            /// Killing carries four names (itself, Level, Kill and ScoreKilling) and Hitting three;
            /// since names with one value are equal, a switch cannot list two of them as separate
            /// case labels without a compile error.
            /// </summary>
            KillDirect = Hitting, Kill = Killing, ScoreKilling = Killing, AssistKill = BeHitted,
            SelfDead = BeKilled,
        }

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Score { get { return _score; } set { _score = value; } }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(ScoreReason.Hitting)]
        public ScoreReason Reason { get { return _reason; } set { _reason = value; } }

        /// <summary>
        /// Same DefaultValueAttribute as on the other members, written with its full namespace; the
        /// id is omitted when 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(0L)]
        public uint PlayerNetId { get { return _playerNetId; } set { _playerNetId = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class UpgradeInfo : IExtensible
    {
        private IExtension extensionObject;
        private int _errorCode = 0;
        private int _upgradePointNum = 0;
        /// <summary>
        /// Readonly and exposed without a setter, so callers fill it with Add and protobuf-net adds
        /// read items into it; reading into an instance that already holds ids appends rather than
        /// replaces.
        /// </summary>
        private readonly List<int> _upgradeId = new List<int>();

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ErrorCode { get { return _errorCode; } set { _errorCode = value; } }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int UpgradePointNum { get { return _upgradePointNum; } set { _upgradePointNum = value; } }

        /// <summary>
        /// Not marked IsPacked, so each id gets its own tag: the list [4, 7] is written as 0x18
        /// 0x04 0x18 0x07, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(3, DataFormat = DataFormat.TwosComplement)]
        public List<int> UpgradeId { get { return _upgradeId; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class LevelUpRsp : IExtensible
    {
        private IExtension extensionObject;
        private int _level = 0;
        /// <summary>
        /// Null by default, so a LevelUpRsp may carry only a level; readers must check UpgradeInfo
        /// for null.
        /// </summary>
        private UpgradeInfo _upgradeInfo = null;

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Level { get { return _level; } set { _level = value; } }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public UpgradeInfo UpgradeInfo { get { return _upgradeInfo; } set { _upgradeInfo = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds one upgrade id; an id of 0 is not written, so a reader cannot tell an explicit 0 from
    /// an absent field.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ChooseUpgradeInfo : IExtensible
    {
        private IExtension extensionObject;
        private int _upgradeId = 0;

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int UpgradeId { get { return _upgradeId; } set { _upgradeId = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One action plus three optional vectors; each vector starts null and is written only when
    /// set.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TransportMessage : IExtensible
    {
        private IExtension extensionObject;
        private ProtoVector2 _position = null;
        private Action _transAction = Action.MoveIn;
        private ProtoVector2 _moveDir = null;
        private ProtoVector2 _moveBeginPos = null;

        /// <summary>
        /// Inside TransportMessage this nested enum hides System.Action from the using directive,
        /// so the delegate type must be written in full within this class.
        /// </summary>
        [ProtoContract]
        public enum Action
        {
            [ProtoEnum]
            MoveIn = 1,
            [ProtoEnum]
            Transport = 2,
            [ProtoEnum]
            MoveOut = 3,
            // Other names of the same wire numbers: MyProtobufSerializer's and the client's (pipe
            // entry and exit).
            Move = MoveIn, Stop = Transport, Start = MoveOut, Result = MoveIn, TransportedResult = MoveOut,
        }

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ProtoVector2 Position { get { return _position; } set { _position = value; } }

        /// <summary>
        /// MoveIn is the value 1 and the default, so a message whose action is MoveIn, Move or
        /// Result carries no field 2.
        /// </summary>
        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(Action.MoveIn)]
        public Action TransAction { get { return _transAction; } set { _transAction = value; } }

        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ProtoVector2 MoveDir { get { return _moveDir; } set { _moveDir = value; } }

        [ProtoMember(4, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ProtoVector2 MoveBeginPos { get { return _moveBeginPos; } set { _moveBeginPos = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Key plus four independent optional value fields; any left at 0, null or "" is omitted, and
    /// an element with every field at its default still appears in a list as an empty nested
    /// message.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ProtoKeyValue : IExtensible
    {
        private IExtension extensionObject;
        private int _key = 0;
        private int _value = 0;
        private ProtoVector2 _vector2Value = null;
        private int _intValue2 = 0;
        private string _strValue1 = "";

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Key { get { return _key; } set { _key = value; } }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Value { get { return _value; } set { _value = value; } }

        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ProtoVector2 Vector2Value { get { return _vector2Value; } set { _vector2Value = value; } }

        [ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int IntValue2 { get { return _intValue2; } set { _intValue2 = value; } }

        [ProtoMember(5, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string StrValue1 { get { return _strValue1; } set { _strValue1 = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class GameUpdateValueMsg : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Repeated nested messages kept in list order; each element gets its own field-1 entry
        /// with a length prefix, and a read appends to this list instead of replacing it.
        /// </summary>
        private readonly List<ProtoKeyValue> _kvList = new List<ProtoKeyValue>();

        [ProtoMember(1, DataFormat = DataFormat.Default)]
        public List<ProtoKeyValue> KVList { get { return _kvList; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    //技能相关信息
    [Serializable]
    [ProtoContract]
    public class SkillInfoMsg : IExtensible
    {
        private IExtension extensionObject;
        private int _skillId = 0;
        private int _value = 0;
        /// <summary>
        /// Starts at CoolingDown (1), also the DefaultValue, so a CoolingDown skill omits field 3.
        /// </summary>
        private Status _skillStatus = Status.CoolingDown;
        /// <summary>
        /// MaxValue and LastingTime are omitted at 0, so a reader cannot tell an explicit 0 from an
        /// absent field.
        /// </summary>
        private int _maxValue = 0;
        private int _lastingTime = 0;

        //技能状态
        [ProtoContract]
        public enum Status
        {
            [ProtoEnum]
                CoolingDown = 1,///<cd中，不能使用的技能

            [ProtoEnum]
                Ready = 2, ///< 可用技能
            [ProtoEnum]
                Using = 3, ///< 技能持续中	
            // Other names of the same wire numbers: MyProtobufSerializer's and the client's.
            kReady = CoolingDown, kDuration = Ready, kCd = Using, Forbidding = CoolingDown,
            Activing = Using, JustCast = Using,

        }

        //技能id
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int SkillId { get { return _skillId; } set { _skillId = value; } }

        //技能数值，分为以下几种:
        // Cd时间
        // 持续时间
        // 攒技能倒计时
        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Value { get { return _value; } set { _value = value; } }

        //技能状态
        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(Status.CoolingDown)]
        public Status SkillStatus { get { return _skillStatus; } set { _skillStatus = value; } }

        //cd时间上限或技能循环时长  0表示没有上限
        [ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int MaxValue { get { return _maxValue; } set { _maxValue = value; } }

        //技能持续时间
        [ProtoMember(5, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int LastingTime { get { return _lastingTime; } set { _lastingTime = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class RuneSkillListInfo : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Unpacked repeated ints: three ids produce three separate field-1 entries, an empty list
        /// writes nothing, and a read appends to whatever the list already holds.
        /// </summary>
        private readonly List<int> _runeItemIdList = new List<int>();

        [ProtoMember(1, DataFormat = DataFormat.TwosComplement)]
        public List<int> RuneItemIdList { get { return _runeItemIdList; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class UseRuneSkillReq : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Holds one rune item id; 0 is not written, so a request with id 0 arrives with no fields.
        /// </summary>
        private int _runeItemId = 0;

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int RuneItemId { get { return _runeItemId; } set { _runeItemId = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class GuideLevelEventReq : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Starts at GenerateStarBox (1), the DefaultValue, so that event and its aliases Move and
        /// PlayerOpenStartBox are sent without field 1.
        /// </summary>
        private EventType _event = EventType.GenerateStarBox;
        /// <summary>
        /// Null unless set; an event sent without a position carries at most the event number.
        /// </summary>
        private ProtoVector2 _position = null;

        [ProtoContract]
        public enum EventType
        {
            [ProtoEnum]
            GenerateStarBox = 1,
            [ProtoEnum]
            GenerateRandomBox = 2,
            [ProtoEnum]
            StartGame = 3,
            [ProtoEnum]
            Pause = 4,
            [ProtoEnum]
            Resume = 5,
            [ProtoEnum]
            GenerateAi = 6,
            // Other names of the same wire numbers: MyProtobufSerializer's and the client's.
            Move = GenerateStarBox, CastSkill = GenerateRandomBox, EnterBeam = StartGame, EnterWall = Pause,
            JellyAppear = Resume, JellyIfOnBelt = GenerateAi, PlayerOpenStartBox = GenerateStarBox,
            PlayerFinishedStarBox = GenerateRandomBox, PlayerStartGoalCountDown = StartGame,
            PlayerPauseGame = Pause, PlayerResumeGame = Resume, PlayerEncounterEnemy = GenerateAi,
        }
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(EventType.GenerateStarBox)]
        public EventType Event { get { return _event; } set { _event = value; } }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ProtoVector2 Position { get { return _position; } set { _position = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class PlayerChatMessage : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Written as length-prefixed UTF-8; an empty string is omitted and reads back as "".
        /// </summary>
        private string _chatContent = "";

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ChatContent { get { return _chatContent; } set { _chatContent = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class PlayerFinishInfo : IExtensible
    {
        /// <summary>
        /// Fifteen fields numbered 1 to 15, so each tag fits in a single byte; a result whose
        /// numbers are all 0 and whose PlayerId is "" serializes to nothing.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// A string id, while the other messages name players by the uint PlayerNetId; no
        /// conversion between the two is shown here.
        /// </summary>
        private string _playerId = "";
        private int _score = 0;
        private int _rank = 0;
        private int _goldCoin = 0;
        private int _killNum = 0;
        private int _deadNum = 0;
        private int _comboNum = 0;
        private int _damageNum = 0;
        private int _scoreGold = 0;
        private int _rankGold = 0;
        private int _killGold = 0;
        private int _comboGold = 0;
        private int _damageGold = 0;
        private int _adsGold = 0;
        private int _extraCoinPercent = 0;

        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string PlayerId { get { return _playerId; } set { _playerId = value; } }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Score { get { return _score; } set { _score = value; } }

        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Rank { get { return _rank; } set { _rank = value; } }

        [ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int GoldCoin { get { return _goldCoin; } set { _goldCoin = value; } }

        [ProtoMember(5, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int KillNum { get { return _killNum; } set { _killNum = value; } }

        [ProtoMember(6, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int DeadNum { get { return _deadNum; } set { _deadNum = value; } }

        [ProtoMember(7, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ComboNum { get { return _comboNum; } set { _comboNum = value; } }

        [ProtoMember(8, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int DamageNum { get { return _damageNum; } set { _damageNum = value; } }

        [ProtoMember(9, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ScoreGold { get { return _scoreGold; } set { _scoreGold = value; } }

        [ProtoMember(10, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int RankGold { get { return _rankGold; } set { _rankGold = value; } }

        [ProtoMember(11, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int KillGold { get { return _killGold; } set { _killGold = value; } }

        [ProtoMember(12, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ComboGold { get { return _comboGold; } set { _comboGold = value; } }

        [ProtoMember(13, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int DamageGold { get { return _damageGold; } set { _damageGold = value; } }

        [ProtoMember(14, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int AdsGold { get { return _adsGold; } set { _adsGold = value; } }

        [ProtoMember(15, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int ExtraCoinPercent { get { return _extraCoinPercent; } set { _extraCoinPercent = value; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable]
    [ProtoContract]
    public class GameFinishRsp : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// One entry per player result in list order; with no setter the list is built by Add, and
        /// deserializing into a reused instance appends to the earlier entries.
        /// </summary>
        private readonly List<PlayerFinishInfo> _infoList = new List<PlayerFinishInfo>();

        [ProtoMember(1, DataFormat = DataFormat.Default)]
        public List<PlayerFinishInfo> InfoList { get { return _infoList; } }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

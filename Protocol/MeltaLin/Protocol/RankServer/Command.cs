/*
 * Defines the rank-server messages as protobuf-net contracts. UpdatePlayerScoreReq carries a batch
 * of PlayerScoreInfo for one rank list type. GetRankListReq asks for a window of a list, by start
 * index and count, for a player. RankListRsp returns the entries, a player count and the asking
 * player's own entry. RankListType selects the list and has no zero member, so its fields start at
 * StarRank, and that value, as the default, is never written.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace MeltaLin.Protocol.RankServer
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RankListRsp")]
    public class RankListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Entries come back in the order they were written. This class does no sorting and does
        /// not tie PlayerCount to ScoreInfoList.Count.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerScoreInfo> _ScoreInfoList = new global::System.Collections.Generic.List<PlayerScoreInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"ScoreInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerScoreInfo> ScoreInfoList
        {
            get { return _ScoreInfoList; }
        }

        private int _PlayerCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"PlayerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int PlayerCount
        {
            get { return _PlayerCount; }
            set { _PlayerCount = value; }
        }
        /// <summary>
        /// Stays null unless set, and a reply without tag 3 leaves it null.
        /// </summary>
        private PlayerScoreInfo _MyScoreInfo = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"MyScoreInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerScoreInfo MyScoreInfo
        {
            get { return _MyScoreInfo; }
            set { _MyScoreInfo = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UpdatePlayerScoreReq")]
    public class UpdatePlayerScoreReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The initializer matters: default(RankListType) would be 0, which names no member, so the
        /// field starts at StarRank (1). StarRank is also the DefaultValue, so it is never written
        /// and an absent Type reads back as StarRank, while KillRank is sent as varint 2.
        /// </summary>
        private RankListType _Type = RankListType.StarRank;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(RankListType.StarRank)]
        public RankListType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Despite its singular name this is a repeated field, so one request can carry many
        /// entries for the same Type.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerScoreInfo> _ScoreInfo = new global::System.Collections.Generic.List<PlayerScoreInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"ScoreInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerScoreInfo> ScoreInfo
        {
            get { return _ScoreInfo; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GetRankListReq")]
    public class GetRankListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private RankListType _Type = RankListType.StarRank;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(RankListType.StarRank)]
        public RankListType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// StartIndex 0 and Num 0 are both omitted. A request for entries 0 to 9 sends only Num =
        /// 10, plus Type when it is not StarRank.
        /// </summary>
        private int _StartIndex = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"StartIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int StartIndex
        {
            get { return _StartIndex; }
            set { _StartIndex = value; }
        }
        private int _Num = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Num
        {
            get { return _Num; }
            set { _Num = value; }
        }
        private string _PlayerId = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"PlayerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PlayerId
        {
            get { return _PlayerId; }
            set { _PlayerId = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The trailing aliases share numbers with the two attributed members: World and kHistory are
    /// both 1, and Friend and kAll are both 2. A receiver cannot tell which alias a sender used.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RankListType")]
    public enum RankListType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"StarRank", Value = 1)]
        StarRank = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"KillRank", Value = 2)]
        KillRank = 2,
        // Other names of the same wire numbers, used by MyProtobufSerializer.
        World = StarRank, Friend = KillRank, kHistory = StarRank, kAll = KillRank,
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Holds one leaderboard row as a protobuf-net message: player id and name, score, a robot flag and
 * a rank position. The rank-server requests and replies nest it both as list entries and as a
 * single entry.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace MeltaLin.Protocol.RankServer
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerScoreInfo")]
    public class PlayerScoreInfo : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The empty default PlayerId is omitted, so an entry with no id and every other field at
        /// its default serializes to zero bytes.
        /// </summary>
        private string _PlayerId = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"PlayerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PlayerId
        {
            get { return _PlayerId; }
            set { _PlayerId = value; }
        }
        private int _Score = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Score
        {
            get { return _Score; }
            set { _Score = value; }
        }
        /// <summary>
        /// A bool with DataFormat.Default is a varint 0 or 1. False equals the DefaultValue and is
        /// not written, so only robot entries carry tag 3.
        /// </summary>
        private bool _IsRobot = false;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"IsRobot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsRobot
        {
            get { return _IsRobot; }
            set { _IsRobot = value; }
        }
        private string _PlayerName = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"PlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PlayerName
        {
            get { return _PlayerName; }
            set { _PlayerName = value; }
        }
        /// <summary>
        /// Rank is a plain int set by whoever builds the row. A rank of 0 is omitted and reads back
        /// as 0, the same as unset.
        /// </summary>
        private int _Rank = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Maps 52 protocol message and enum types to fixed integer keys, and dispatches serialization and
 * deserialization by key to type-specific Write and Read overloads for a protobuf-net TypeModel.
 * The static constructor fills knownTypes once. Serialize and Deserialize then switch on the same
 * key numbers, so the key passed to either switch must be the one stored for the value's type.
 * Message types are read with a plain cast of the incoming value. Enum types go through the _N
 * helpers, which supply the enum's zero value when no existing value is passed. Keys outside 0–51
 * match no case.
 */
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

namespace TestGame.Protocol
{
    #region <summary> 用于生成C#类的工程的序列化/反序列化类 </summary>
    /// <summary>
    /// 用于生成C#类的工程的序列化/反序列化类
    /// </summary>
    public sealed partial class MyProtobufSerializer : TypeModel
    {
        /// <summary>
        /// Runs once, before any other static or instance member of the class is used, so
        /// knownTypes is complete before the switches below are reached. These type-to-key pairs
        /// are the only link between a Type and the case numbers in both switches. Adding a type
        /// therefore means adding a dictionary entry plus a case with the same number in Serialize
        /// and in Deserialize.
        /// </summary>
        static MyProtobufSerializer()
        {
            // Capacity 52 equals the number of entries added below, so the dictionary never has to
            // grow while it is filled. Add throws ArgumentException on a repeated type, so each
            // type may appear only once. The dictionary does not check values, so keeping the keys
            // distinct and running from 0 to 51 without gaps is up to this list.
            knownTypes = new Dictionary<Type, int>(52);
            // Keys are assigned in ordinal order of the full type names, starting at 0. For
            // example, AddTrapRsp gets 0, so Serialize writes it through case 0 and Deserialize
            // reads it through case 0.
            knownTypes.Add(typeof(MeltaLin.Protocol.AddTrapRsp), 0);
            knownTypes.Add(typeof(MeltaLin.Protocol.BuffObjectProto), 1);
            knownTypes.Add(typeof(MeltaLin.Protocol.ChooseUpgradeInfo), 2);
            knownTypes.Add(typeof(MeltaLin.Protocol.Command), 3);
            knownTypes.Add(typeof(MeltaLin.Protocol.DirJoystickChangeReq), 4);
            knownTypes.Add(typeof(MeltaLin.Protocol.GameFinishRsp), 5);
            knownTypes.Add(typeof(MeltaLin.Protocol.GameInfoRsp), 6);
            knownTypes.Add(typeof(MeltaLin.Protocol.GameUpdateValueMsg), 7);
            knownTypes.Add(typeof(MeltaLin.Protocol.GuideLevelEventReq), 8);
            // A nested enum such as GuideLevelEventReq.EventType gets its own key right after its
            // outer type. Key 9 is one of the enum keys that Deserialize routes to a helper (_9)
            // instead of reading directly.
            knownTypes.Add(typeof(MeltaLin.Protocol.GuideLevelEventReq.EventType), 9);
            knownTypes.Add(typeof(MeltaLin.Protocol.JoinGameReq), 10);
            knownTypes.Add(typeof(MeltaLin.Protocol.JoinGameReq.GameMode), 11);
            knownTypes.Add(typeof(MeltaLin.Protocol.JoinGameRsp), 12);
            knownTypes.Add(typeof(MeltaLin.Protocol.LevelInfo), 13);
            knownTypes.Add(typeof(MeltaLin.Protocol.LevelUpRsp), 14);
            knownTypes.Add(typeof(MeltaLin.Protocol.NullMessage), 15);
            knownTypes.Add(typeof(MeltaLin.Protocol.PingMessage), 16);
            knownTypes.Add(typeof(MeltaLin.Protocol.PlayerBuffApplyRsp), 17);
            knownTypes.Add(typeof(MeltaLin.Protocol.PlayerChatMessage), 18);
            knownTypes.Add(typeof(MeltaLin.Protocol.PlayerCreateInfo), 19);
            knownTypes.Add(typeof(MeltaLin.Protocol.PlayerFinishInfo), 20);
            knownTypes.Add(typeof(MeltaLin.Protocol.PlayerKillInfo), 21);
            knownTypes.Add(typeof(MeltaLin.Protocol.PlayerRespawnRsp), 22);
            knownTypes.Add(typeof(MeltaLin.Protocol.PlayerStateSyncProto), 23);
            knownTypes.Add(typeof(MeltaLin.Protocol.ProtoGameObject), 24);
            knownTypes.Add(typeof(MeltaLin.Protocol.ProtoKeyValue), 25);
            knownTypes.Add(typeof(MeltaLin.Protocol.ProtoTransform), 26);
            knownTypes.Add(typeof(MeltaLin.Protocol.ProtoVector2), 27);
            knownTypes.Add(typeof(MeltaLin.Protocol.RankInfo), 28);
            knownTypes.Add(typeof(MeltaLin.Protocol.RankList), 29);
            // RankList.RankType (30) and RankServer.RankListType (35) are separate enum types.
            // Each has its own key and its own helper, _30 and _35.
            knownTypes.Add(typeof(MeltaLin.Protocol.RankList.RankType), 30);
            knownTypes.Add(typeof(MeltaLin.Protocol.RankListUpdateRsp), 31);
            knownTypes.Add(typeof(MeltaLin.Protocol.RankServer.GetRankListReq), 32);
            knownTypes.Add(typeof(MeltaLin.Protocol.RankServer.PlayerScoreInfo), 33);
            knownTypes.Add(typeof(MeltaLin.Protocol.RankServer.RankListRsp), 34);
            // The RankServer types sit in a nested namespace but continue the same key sequence,
            // from 32 to 36.
            knownTypes.Add(typeof(MeltaLin.Protocol.RankServer.RankListType), 35);
            knownTypes.Add(typeof(MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq), 36);
            knownTypes.Add(typeof(MeltaLin.Protocol.RuneSkillListInfo), 37);
            knownTypes.Add(typeof(MeltaLin.Protocol.SkillInfoMsg), 38);
            // SkillInfoMsg.Status (39) and ThrowingObjectChangeRsp.Status (43) share a simple name
            // but are distinct types. Each needs its own entry, its own Write and Read overloads,
            // and its own helper.
            knownTypes.Add(typeof(MeltaLin.Protocol.SkillInfoMsg.Status), 39);
            knownTypes.Add(typeof(MeltaLin.Protocol.SkillItemInfo), 40);
            knownTypes.Add(typeof(MeltaLin.Protocol.SkillUseReqRsp), 41);
            knownTypes.Add(typeof(MeltaLin.Protocol.ThrowingObjectChangeRsp), 42);
            knownTypes.Add(typeof(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status), 43);
            knownTypes.Add(typeof(MeltaLin.Protocol.ThrowingObjectCreateInfoProto), 44);
            knownTypes.Add(typeof(MeltaLin.Protocol.ThrowingObjectInfo), 45);
            knownTypes.Add(typeof(MeltaLin.Protocol.TransportMessage), 46);
            knownTypes.Add(typeof(MeltaLin.Protocol.TransportMessage.Action), 47);
            knownTypes.Add(typeof(MeltaLin.Protocol.UpdateScoreRsp), 48);
            knownTypes.Add(typeof(MeltaLin.Protocol.UpdateScoreRsp.ScoreReason), 49);
            knownTypes.Add(typeof(MeltaLin.Protocol.UpgradeInfo), 50);
            // This is the last entry, key 51, which is also the highest case label in both
            // switches, so a new entry would take 52.
            knownTypes.Add(typeof(MeltaLin.Protocol.UseRuneSkillReq), 51);
        }

        /// <summary>
        /// Expects a key already matched to value's runtime type. The cast in each case picks the
        /// matching Write overload at compile time. If the key and the runtime type disagree, the
        /// cast throws InvalidCastException, or NullReferenceException when a null is unboxed into
        /// an enum. A key outside 0–51 matches no case and writes nothing.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) {
            switch (key) {
                case 0:
                    // Each case does nothing after its Write call, so the order of the cases has
                    // no effect on the output.
                    Write((MeltaLin.Protocol.AddTrapRsp)value, dest);
                    break;
                case 1:
                    Write((MeltaLin.Protocol.BuffObjectProto)value, dest);
                    break;
                case 2:
                    Write((MeltaLin.Protocol.ChooseUpgradeInfo)value, dest);
                    break;
                case 3:
                    Write((MeltaLin.Protocol.Command)value, dest);
                    break;
                case 4:
                    Write((MeltaLin.Protocol.DirJoystickChangeReq)value, dest);
                    break;
                case 5:
                    Write((MeltaLin.Protocol.GameFinishRsp)value, dest);
                    break;
                case 6:
                    Write((MeltaLin.Protocol.GameInfoRsp)value, dest);
                    break;
                case 7:
                    Write((MeltaLin.Protocol.GameUpdateValueMsg)value, dest);
                    break;
                case 8:
                    Write((MeltaLin.Protocol.GuideLevelEventReq)value, dest);
                    break;
                case 9:
                    // Enum keys such as 9 cast value straight to the enum, so here value must be a
                    // non-null boxed EventType. Serialize has no helper that substitutes the zero
                    // value the way Deserialize does.
                    Write((MeltaLin.Protocol.GuideLevelEventReq.EventType)value, dest);
                    break;
                case 10:
                    Write((MeltaLin.Protocol.JoinGameReq)value, dest);
                    break;
                case 11:
                    Write((MeltaLin.Protocol.JoinGameReq.GameMode)value, dest);
                    break;
                case 12:
                    Write((MeltaLin.Protocol.JoinGameRsp)value, dest);
                    break;
                case 13:
                    Write((MeltaLin.Protocol.LevelInfo)value, dest);
                    break;
                case 14:
                    Write((MeltaLin.Protocol.LevelUpRsp)value, dest);
                    break;
                case 15:
                    Write((MeltaLin.Protocol.NullMessage)value, dest);
                    break;
                case 16:
                    Write((MeltaLin.Protocol.PingMessage)value, dest);
                    break;
                case 17:
                    Write((MeltaLin.Protocol.PlayerBuffApplyRsp)value, dest);
                    break;
                case 18:
                    Write((MeltaLin.Protocol.PlayerChatMessage)value, dest);
                    break;
                case 19:
                    Write((MeltaLin.Protocol.PlayerCreateInfo)value, dest);
                    break;
                case 20:
                    Write((MeltaLin.Protocol.PlayerFinishInfo)value, dest);
                    break;
                case 21:
                    Write((MeltaLin.Protocol.PlayerKillInfo)value, dest);
                    break;
                case 22:
                    Write((MeltaLin.Protocol.PlayerRespawnRsp)value, dest);
                    break;
                case 23:
                    Write((MeltaLin.Protocol.PlayerStateSyncProto)value, dest);
                    break;
                case 24:
                    Write((MeltaLin.Protocol.ProtoGameObject)value, dest);
                    break;
                case 25:
                    Write((MeltaLin.Protocol.ProtoKeyValue)value, dest);
                    break;
                case 26:
                    Write((MeltaLin.Protocol.ProtoTransform)value, dest);
                    break;
                case 27:
                    Write((MeltaLin.Protocol.ProtoVector2)value, dest);
                    break;
                case 28:
                    Write((MeltaLin.Protocol.RankInfo)value, dest);
                    break;
                case 29:
                    Write((MeltaLin.Protocol.RankList)value, dest);
                    break;
                case 30:
                    Write((MeltaLin.Protocol.RankList.RankType)value, dest);
                    break;
                case 31:
                    Write((MeltaLin.Protocol.RankListUpdateRsp)value, dest);
                    break;
                case 32:
                    Write((MeltaLin.Protocol.RankServer.GetRankListReq)value, dest);
                    break;
                case 33:
                    Write((MeltaLin.Protocol.RankServer.PlayerScoreInfo)value, dest);
                    break;
                case 34:
                    Write((MeltaLin.Protocol.RankServer.RankListRsp)value, dest);
                    break;
                case 35:
                    Write((MeltaLin.Protocol.RankServer.RankListType)value, dest);
                    break;
                case 36:
                    Write((MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq)value, dest);
                    break;
                case 37:
                    Write((MeltaLin.Protocol.RuneSkillListInfo)value, dest);
                    break;
                case 38:
                    Write((MeltaLin.Protocol.SkillInfoMsg)value, dest);
                    break;
                case 39:
                    Write((MeltaLin.Protocol.SkillInfoMsg.Status)value, dest);
                    break;
                case 40:
                    Write((MeltaLin.Protocol.SkillItemInfo)value, dest);
                    break;
                case 41:
                    Write((MeltaLin.Protocol.SkillUseReqRsp)value, dest);
                    break;
                case 42:
                    Write((MeltaLin.Protocol.ThrowingObjectChangeRsp)value, dest);
                    break;
                case 43:
                    Write((MeltaLin.Protocol.ThrowingObjectChangeRsp.Status)value, dest);
                    break;
                case 44:
                    Write((MeltaLin.Protocol.ThrowingObjectCreateInfoProto)value, dest);
                    break;
                case 45:
                    Write((MeltaLin.Protocol.ThrowingObjectInfo)value, dest);
                    break;
                case 46:
                    Write((MeltaLin.Protocol.TransportMessage)value, dest);
                    break;
                case 47:
                    Write((MeltaLin.Protocol.TransportMessage.Action)value, dest);
                    break;
                case 48:
                    Write((MeltaLin.Protocol.UpdateScoreRsp)value, dest);
                    break;
                case 49:
                    Write((MeltaLin.Protocol.UpdateScoreRsp.ScoreReason)value, dest);
                    break;
                case 50:
                    Write((MeltaLin.Protocol.UpgradeInfo)value, dest);
                    break;
                case 51:
                    Write((MeltaLin.Protocol.UseRuneSkillReq)value, dest);
                    break;
            }
        }

        /// <summary>
        /// value is either an existing instance to read into or null. The result is whatever the
        /// chosen Read overload produces, returned as object. Class keys cast value directly, which
        /// leaves a null as a null reference. Enum keys cannot do that, because unboxing null into
        /// an enum throws, so they go through the _N helpers.
        /// </summary>
        protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
            switch (key) {
                // For a message type, a null value passes through the cast unchanged, so Read
                // receives null as its existing instance.
                case 0: return Read((MeltaLin.Protocol.AddTrapRsp)value, source);
                case 1: return Read((MeltaLin.Protocol.BuffObjectProto)value, source);
                case 2: return Read((MeltaLin.Protocol.ChooseUpgradeInfo)value, source);
                // Key 3 is the enum Command, so _3 handles both a boxed existing value and null.
                // For example, Deserialize(3, null, reader) calls _3, which starts the read from
                // default(Command).
                case 3:  return _3(value, source);
                case 4: return Read((MeltaLin.Protocol.DirJoystickChangeReq)value, source);
                case 5: return Read((MeltaLin.Protocol.GameFinishRsp)value, source);
                case 6: return Read((MeltaLin.Protocol.GameInfoRsp)value, source);
                case 7: return Read((MeltaLin.Protocol.GameUpdateValueMsg)value, source);
                case 8: return Read((MeltaLin.Protocol.GuideLevelEventReq)value, source);
                case 9:  return _9(value, source);
                case 10: return Read((MeltaLin.Protocol.JoinGameReq)value, source);
                case 11:  return _11(value, source);
                case 12: return Read((MeltaLin.Protocol.JoinGameRsp)value, source);
                case 13: return Read((MeltaLin.Protocol.LevelInfo)value, source);
                case 14: return Read((MeltaLin.Protocol.LevelUpRsp)value, source);
                case 15: return Read((MeltaLin.Protocol.NullMessage)value, source);
                case 16: return Read((MeltaLin.Protocol.PingMessage)value, source);
                case 17: return Read((MeltaLin.Protocol.PlayerBuffApplyRsp)value, source);
                case 18: return Read((MeltaLin.Protocol.PlayerChatMessage)value, source);
                case 19: return Read((MeltaLin.Protocol.PlayerCreateInfo)value, source);
                case 20: return Read((MeltaLin.Protocol.PlayerFinishInfo)value, source);
                case 21: return Read((MeltaLin.Protocol.PlayerKillInfo)value, source);
                case 22: return Read((MeltaLin.Protocol.PlayerRespawnRsp)value, source);
                case 23: return Read((MeltaLin.Protocol.PlayerStateSyncProto)value, source);
                case 24: return Read((MeltaLin.Protocol.ProtoGameObject)value, source);
                case 25: return Read((MeltaLin.Protocol.ProtoKeyValue)value, source);
                case 26: return Read((MeltaLin.Protocol.ProtoTransform)value, source);
                case 27: return Read((MeltaLin.Protocol.ProtoVector2)value, source);
                case 28: return Read((MeltaLin.Protocol.RankInfo)value, source);
                case 29: return Read((MeltaLin.Protocol.RankList)value, source);
                // This follows the same helper route as key 3, here for the enum nested in
                // RankList.
                case 30:  return _30(value, source);
                case 31: return Read((MeltaLin.Protocol.RankListUpdateRsp)value, source);
                case 32: return Read((MeltaLin.Protocol.RankServer.GetRankListReq)value, source);
                case 33: return Read((MeltaLin.Protocol.RankServer.PlayerScoreInfo)value, source);
                case 34: return Read((MeltaLin.Protocol.RankServer.RankListRsp)value, source);
                case 35:  return _35(value, source);
                case 36: return Read((MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq)value, source);
                case 37: return Read((MeltaLin.Protocol.RuneSkillListInfo)value, source);
                case 38: return Read((MeltaLin.Protocol.SkillInfoMsg)value, source);
                case 39:  return _39(value, source);
                case 40: return Read((MeltaLin.Protocol.SkillItemInfo)value, source);
                case 41: return Read((MeltaLin.Protocol.SkillUseReqRsp)value, source);
                case 42: return Read((MeltaLin.Protocol.ThrowingObjectChangeRsp)value, source);
                case 43:  return _43(value, source);
                case 44: return Read((MeltaLin.Protocol.ThrowingObjectCreateInfoProto)value, source);
                case 45: return Read((MeltaLin.Protocol.ThrowingObjectInfo)value, source);
                case 46: return Read((MeltaLin.Protocol.TransportMessage)value, source);
                case 47:  return _47(value, source);
                case 48: return Read((MeltaLin.Protocol.UpdateScoreRsp)value, source);
                case 49:  return _49(value, source);
                case 50: return Read((MeltaLin.Protocol.UpgradeInfo)value, source);
                case 51: return Read((MeltaLin.Protocol.UseRuneSkillReq)value, source);
            }
            // Every listed case returns, so this line is reached only for keys outside 0–51. For
            // such a key the caller gets null rather than an exception.
            return null;
        }
        /// <summary>
        /// Reads a Command. A null obj stands for "no existing value", and the read then starts from
        /// default(Command), which is the enum member with value 0 whether or not the enum names
        /// it. A non-null obj must be a boxed Command, or the unboxing throws InvalidCastException.
        /// The helpers below follow the same pattern for their own enum types.
        /// </summary>
        internal static object _3(object obj, ProtoBuf.ProtoReader reader) {
            // The result of Read is handed back as object, boxed if it is a value type, so both
            // branches give Deserialize a value it can return unchanged.
            if(obj != null) { return Read((MeltaLin.Protocol.Command)obj, reader); }
            // default(Command) is 0 converted to Command. Passing it reuses the same Read overload
            // as the branch above, so the null case needs no separate reading code.
            return Read(default(MeltaLin.Protocol.Command), reader);
        }
        /// <summary>
        /// Like _3, but for GuideLevelEventReq.EventType. A null obj reads from that enum's zero
        /// value.
        /// </summary>
        internal static object _9(object obj, ProtoBuf.ProtoReader reader) {
            // Only the null check on obj decides the branch. The reader is not inspected before
            // Read is called, so both branches consume input from the same position.
            if(obj != null) { return Read((MeltaLin.Protocol.GuideLevelEventReq.EventType)obj, reader); }
            return Read(default(MeltaLin.Protocol.GuideLevelEventReq.EventType), reader);
        }
        /// <summary>
        /// Like _3, but for JoinGameReq.GameMode. A null obj reads from that enum's zero value.
        /// </summary>
        internal static object _11(object obj, ProtoBuf.ProtoReader reader) {
            // Key 11 reaches here from Deserialize. For example, typeof(JoinGameReq.GameMode) maps
            // to 11 in knownTypes, Serialize writes it through case 11, and Deserialize reads it
            // through this helper.
            if(obj != null) { return Read((MeltaLin.Protocol.JoinGameReq.GameMode)obj, reader); }
            return Read(default(MeltaLin.Protocol.JoinGameReq.GameMode), reader);
        }
        /// <summary>
        /// Like _3, but for RankList.RankType. A null obj reads from that enum's zero value.
        /// </summary>
        internal static object _30(object obj, ProtoBuf.ProtoReader reader) {
            if(obj != null) { return Read((MeltaLin.Protocol.RankList.RankType)obj, reader); }
            return Read(default(MeltaLin.Protocol.RankList.RankType), reader);
        }
        /// <summary>
        /// Like _3, but for RankServer.RankListType. A null obj reads from that enum's zero value.
        /// </summary>
        internal static object _35(object obj, ProtoBuf.ProtoReader reader) {
            if(obj != null) { return Read((MeltaLin.Protocol.RankServer.RankListType)obj, reader); }
            return Read(default(MeltaLin.Protocol.RankServer.RankListType), reader);
        }
        /// <summary>
        /// Like _3, but for SkillInfoMsg.Status. A null obj reads from that enum's zero value. This
        /// is a different type from ThrowingObjectChangeRsp.Status, even though the names match.
        /// </summary>
        internal static object _39(object obj, ProtoBuf.ProtoReader reader) {
            if(obj != null) { return Read((MeltaLin.Protocol.SkillInfoMsg.Status)obj, reader); }
            return Read(default(MeltaLin.Protocol.SkillInfoMsg.Status), reader);
        }
        /// <summary>
        /// Like _3, but for ThrowingObjectChangeRsp.Status. A null obj reads from that enum's zero
        /// value.
        /// </summary>
        internal static object _43(object obj, ProtoBuf.ProtoReader reader) {
            if(obj != null) { return Read((MeltaLin.Protocol.ThrowingObjectChangeRsp.Status)obj, reader); }
            // The two Status helpers differ only in the type they cast to and take as default.
            // Swapping them would unbox into the wrong enum and throw InvalidCastException.
            return Read(default(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status), reader);
        }
        /// <summary>
        /// Like _3, but for TransportMessage.Action. A null obj reads from that enum's zero value.
        /// </summary>
        internal static object _47(object obj, ProtoBuf.ProtoReader reader) {
            if(obj != null) { return Read((MeltaLin.Protocol.TransportMessage.Action)obj, reader); }
            return Read(default(MeltaLin.Protocol.TransportMessage.Action), reader);
        }
        /// <summary>
        /// Like _3, but for UpdateScoreRsp.ScoreReason. A null obj reads from that enum's zero value.
        /// </summary>
        internal static object _49(object obj, ProtoBuf.ProtoReader reader) {
            if(obj != null) { return Read((MeltaLin.Protocol.UpdateScoreRsp.ScoreReason)obj, reader); }
            // This is the last of the nine enum helpers. Each is internal static, so code in the
            // same assembly can call it directly with a reader, outside Deserialize.
            return Read(default(MeltaLin.Protocol.UpdateScoreRsp.ScoreReason), reader);
        }
    }
    #endregion
}

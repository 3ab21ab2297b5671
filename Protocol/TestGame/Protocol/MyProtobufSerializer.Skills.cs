/*
 * Converts six protocol message types and two status enums to and from protobuf wire data, using
 * private static Write and Read overloads on a protobuf-net TypeModel. Each message Write checks
 * the exact runtime type, emits fields in ascending field-number order and skips singular fields
 * that hold their default. It writes nested messages as length-prefixed sub-items and finally
 * replays unknown fields kept on the message. Each message Read loops over field headers until the
 * current scope ends, creates the message on the first field if none was passed in, maps known
 * fields onto properties and keeps unknown ones as extension data. Recursive calls share one
 * writer or reader, so StartSubItem and EndSubItem must wrap every nested call in matched pairs.
 */
namespace TestGame.Protocol
{
    public sealed partial class MyProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes UpdatePlayerScoreReq as field 1 (Type as a varint) and repeated field 2 (each
        /// PlayerScoreInfo as a nested message), then retained unknown fields. The message must be
        /// non-null, since GetType is called on it first.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq message, ProtoBuf.ProtoWriter writer)
        {

            // The comparison is on exact types, so an instance of a derived class is rejected with
            // ThrowUnexpectedSubtype instead of being written with only the base fields.
            if ((object)((object)message).GetType() != (object)typeof(MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq), ((object)message).GetType());
            }
            MeltaLin.Protocol.RankServer.RankListType type = message.Type;
            // kHistory is treated as the default and produces no bytes, so a reader that sees no
            // field 1 leaves Type at whatever the instance already holds. Any other value gets a
            // header followed by its wire number.
            if (type != MeltaLin.Protocol.RankServer.RankListType.kHistory)
            {
                // Header and value are written by separate calls, so the header must come first
                // and exactly one WriteInt32 must follow it.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                // Wire numbers are fixed by this switch rather than taken from the enum's own
                // values: kAll goes out as 2. A value not listed reaches ThrowEnumException, which
                // aborts the write after the field-1 header has already been emitted.
                switch (type)
                {
                    case MeltaLin.Protocol.RankServer.RankListType.kHistory:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case MeltaLin.Protocol.RankServer.RankListType.kAll:
                        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, type);
                        break;
                }

            }
            // A null list and an empty list both write nothing and read back as no entries. Each
            // element becomes its own field-2 record, so N scores produce N headers.
            System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo> scoreInfo = message.ScoreInfo;
            if (scoreInfo != null)
            {
                System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo>.Enumerator enumerator = scoreInfo.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    MeltaLin.Protocol.RankServer.PlayerScoreInfo item = enumerator.Current;
                    {
                        // String wire type means length-delimited here: StartSubItem opens a
                        // length-prefixed region, the nested Write fills it, and EndSubItem closes
                        // it and settles its length. The token ties each pair together, so they
                        // must be matched on the same writer in nesting order.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
                        Write(item, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            // Re-emits fields that were captured as unknown when this message was read, so fields
            // this code does not know survive a read-then-write round trip. It runs after all
            // known fields.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)(object)message, writer);
        }

        /// <summary>
        /// Reads an UpdatePlayerScoreReq from the current message or sub-item. A non-null message
        /// has the fields found applied onto it. A null one is created when the first field
        /// arrives. ReadFieldHeader returns 0 when the enclosing scope is exhausted, which ends the
        /// loop.
        /// </summary>
        private static MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq Read(MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq message, ProtoBuf.ProtoReader reader)
        {
            // Declared outside the loop and reassigned on every field-1 occurrence, so a
            // duplicated field 1 leaves the last value in Type.
            MeltaLin.Protocol.RankServer.RankListType type = default(MeltaLin.Protocol.RankServer.RankListType);
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {

                    case 1:
                        {

                            // The object is created only once a field actually arrives. NoteObject
                            // registers it with the reader right after construction, before any
                            // property is set. The same three lines recur in every case and after
                            // the loop.
                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq created = new MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            // Wire 1 maps to kHistory and 2 to kAll, mirroring Write: the bytes
                            // 0x08 0x02 (field 1, varint 2) yield kAll. Any other number, 0
                            // included, is rejected by ThrowEnumException.
                            int enumValue = reader.ReadInt32();
                            switch (enumValue)
                            {
                                case 1:
                                    type = MeltaLin.Protocol.RankServer.RankListType.kHistory;
                                    break;
                                case 2:
                                    type = MeltaLin.Protocol.RankServer.RankListType.kAll;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(MeltaLin.Protocol.RankServer.RankListType), enumValue);
                                    break;
                            }
                            message.Type = type;

                        }

                        break;
                    // Field 2 may appear many times. Consecutive records are handled by the inner
                    // loop below. Records interleaved with other fields re-enter this case once
                    // per run.
                    case 2:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq created = new MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo> scoreInfo = message.ScoreInfo;
                            if (scoreInfo == null)
                            {
                                scoreInfo = new System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo>();
                            }
                            // Remembers the current field number so the do/while can consume
                            // back-to-back field-2 records in one pass. TryReadFieldHeader
                            // advances only when the next header carries that same number;
                            // otherwise it leaves the header for the outer loop.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                // Each entry is a length-prefixed nested message: StartSubItem
                                // limits the reader to that entry's bytes, the nested Read stops
                                // at their end, and EndSubItem moves past them. Passing null makes
                                // each entry a new PlayerScoreInfo instead of merging into an
                                // earlier one.
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                MeltaLin.Protocol.RankServer.PlayerScoreInfo item = Read((MeltaLin.Protocol.RankServer.PlayerScoreInfo)null, reader);
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                scoreInfo.Add(item);
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    default:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq created = new MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            // Unrecognized field numbers are stored on the message through its
                            // IExtensible interface instead of being dropped. This is what lets
                            // AppendExtensionData in Write send them back out.
                            reader.AppendExtensionData((ProtoBuf.IExtensible)(object)message);
                        }
                        break;

                }
            }
            // An empty payload never enters any case, so this block keeps a null argument from
            // coming back as null. Every path that completes returns an instance, either the one
            // passed in or a new one with constructor defaults.
            if ((object)message == null)
            {
                MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq created = new MeltaLin.Protocol.RankServer.UpdatePlayerScoreReq();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                message = created;
            }
            return message;
        }
        /// <summary>
        /// Writes RuneSkillListInfo's RuneItemIdList as repeated field 1, one varint record per id,
        /// followed by retained unknown fields.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RuneSkillListInfo message, ProtoBuf.ProtoWriter writer)
        {

            if ((object)((object)message).GetType() != (object)typeof(MeltaLin.Protocol.RuneSkillListInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RuneSkillListInfo), ((object)message).GetType());
            }
            System.Collections.Generic.List<int> runeItemIdList = message.RuneItemIdList;
            if (runeItemIdList != null)
            {
                // Unpacked encoding: the ids [5, 9] become 0x08 0x05 0x08 0x09, a header and a
                // value per element. Elements are not filtered, so an id of 0 is still written,
                // unlike the singular fields elsewhere in this class.
                System.Collections.Generic.List<int>.Enumerator enumerator = runeItemIdList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    int runeItemId = enumerator.Current;
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                        ProtoBuf.ProtoWriter.WriteInt32(runeItemId, writer);
                    }
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)(object)message, writer);
        }

        /// <summary>
        /// Reads RuneSkillListInfo, applying the fields it finds onto message when one is passed
        /// in.
        /// </summary>
        private static MeltaLin.Protocol.RuneSkillListInfo Read(MeltaLin.Protocol.RuneSkillListInfo message, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {

                    case 1:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.RuneSkillListInfo created = new MeltaLin.Protocol.RuneSkillListInfo();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            System.Collections.Generic.List<int> runeItemIdList = message.RuneItemIdList;
                            if (runeItemIdList == null)
                            {
                                runeItemIdList = new System.Collections.Generic.List<int>();
                            }
                            // Accepts both encodings of a repeated int32: separate varint records,
                            // which is the form Write produces, or one length-delimited field 1
                            // holding the varints back to back. Both paths append to the same
                            // list, so the two forms may be mixed within one payload.
                            if (reader.WireType != ProtoBuf.WireType.String)
                            {
                                // Unpacked path: reads the value whose header was just consumed,
                                // then continues while the next header is field 1 again.
                                int fieldNumber = reader.FieldNumber;
                                do
                                {
                                    runeItemIdList.Add(reader.ReadInt32());
                                }
                                while (reader.TryReadFieldHeader(fieldNumber));
                            }
                            else
                            {
                                // Packed path: HasSubValue reports whether unread bytes remain
                                // inside the sub-item, so varints are read until the declared
                                // length is used up. An empty packed field adds nothing.
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                                {
                                    runeItemIdList.Add(reader.ReadInt32());
                                }
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            }

                        }

                        break;
                    default:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.RuneSkillListInfo created = new MeltaLin.Protocol.RuneSkillListInfo();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            reader.AppendExtensionData((ProtoBuf.IExtensible)(object)message);
                        }
                        break;

                }
            }
            if ((object)message == null)
            {
                MeltaLin.Protocol.RuneSkillListInfo created = new MeltaLin.Protocol.RuneSkillListInfo();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                message = created;
            }
            return message;
        }
        /// <summary>
        /// Writes SkillInfoMsg's five scalar fields in field-number order: SkillId (1), Value (2),
        /// SkillStatus (3), MaxValue (4) and LastingTime (5). Each is omitted when it holds its
        /// default (0, or kReady for the status), so an all-default message writes only its
        /// extension data.
        /// </summary>
        private static void Write(MeltaLin.Protocol.SkillInfoMsg message, ProtoBuf.ProtoWriter writer)
        {

            if ((object)((object)message).GetType() != (object)typeof(MeltaLin.Protocol.SkillInfoMsg))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.SkillInfoMsg), ((object)message).GetType());
            }
            // SkillId 7 becomes header byte 0x08 followed by 0x07. SkillId 0 writes nothing, and
            // Read then leaves the property untouched.
            int skillId = message.SkillId;
            if (skillId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(skillId, writer);
            }
            // Value uses the same zero-omission rule under field number 2, header byte 0x10.
            int skillValue = message.Value;
            if (skillValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(skillValue, writer);
            }
            MeltaLin.Protocol.SkillInfoMsg.Status skillStatus = message.SkillStatus;
            // kReady is the skipped default. kDuration goes out as 2 and kCd as 3; these wire
            // numbers come from this switch, not from the enum's underlying values.
            if (skillStatus != MeltaLin.Protocol.SkillInfoMsg.Status.kReady)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                switch (skillStatus)
                {
                    case MeltaLin.Protocol.SkillInfoMsg.Status.kReady:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case MeltaLin.Protocol.SkillInfoMsg.Status.kDuration:
                        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case MeltaLin.Protocol.SkillInfoMsg.Status.kCd:
                        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, skillStatus);
                        break;
                }

            }
            // MaxValue and LastingTime follow the same rule: a zero is not sent, so the receiver
            // cannot tell an explicit 0 from an absent field.
            int maxValue = message.MaxValue;
            if (maxValue != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(maxValue, writer);
            }
            int lastingTime = message.LastingTime;
            if (lastingTime != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(lastingTime, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)(object)message, writer);
        }

        /// <summary>
        /// Reads SkillInfoMsg fields in any order. Each occurrence overwrites its property, so a
        /// repeated field keeps its last value, and absent fields leave the instance as constructed
        /// or as passed in.
        /// </summary>
        private static MeltaLin.Protocol.SkillInfoMsg Read(MeltaLin.Protocol.SkillInfoMsg message, ProtoBuf.ProtoReader reader)
        {
            // Assigned only from a decoded wire value, and SkillStatus is set only when field 3 is
            // present.
            MeltaLin.Protocol.SkillInfoMsg.Status status = default(MeltaLin.Protocol.SkillInfoMsg.Status);
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {

                    case 1:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillInfoMsg created = new MeltaLin.Protocol.SkillInfoMsg();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            int skillId = reader.ReadInt32();
                            message.SkillId = skillId;
                        }

                        break;
                    case 2:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillInfoMsg created = new MeltaLin.Protocol.SkillInfoMsg();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            int skillValue = reader.ReadInt32();
                            message.Value = skillValue;
                        }

                        break;
                    case 3:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillInfoMsg created = new MeltaLin.Protocol.SkillInfoMsg();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            // Wire 1, 2 and 3 map to kReady, kDuration and kCd. Any other number,
                            // 0 included, throws through ThrowEnumException, so a status this side
                            // does not know fails the whole read rather than being kept as unknown
                            // data.
                            int enumValue = reader.ReadInt32();
                            switch (enumValue)
                            {
                                case 1:
                                    status = MeltaLin.Protocol.SkillInfoMsg.Status.kReady;
                                    break;
                                case 2:
                                    status = MeltaLin.Protocol.SkillInfoMsg.Status.kDuration;
                                    break;
                                case 3:
                                    status = MeltaLin.Protocol.SkillInfoMsg.Status.kCd;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(MeltaLin.Protocol.SkillInfoMsg.Status), enumValue);
                                    break;
                            }
                            message.SkillStatus = status;
                        }

                        break;
                    case 4:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillInfoMsg created = new MeltaLin.Protocol.SkillInfoMsg();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            int maxValue = reader.ReadInt32();
                            message.MaxValue = maxValue;
                        }

                        break;
                    case 5:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillInfoMsg created = new MeltaLin.Protocol.SkillInfoMsg();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            int value = reader.ReadInt32();
                            message.LastingTime = value;
                        }

                        break;
                    default:
                        {

                            // Unknown field numbers, such as a sixth field this code does not
                            // define, are kept as extension data on the message.
                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillInfoMsg created = new MeltaLin.Protocol.SkillInfoMsg();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            reader.AppendExtensionData((ProtoBuf.IExtensible)(object)message);
                        }
                        break;

                }
            }
            if ((object)message == null)
            {
                MeltaLin.Protocol.SkillInfoMsg created = new MeltaLin.Protocol.SkillInfoMsg();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                message = created;
            }
            return message;
        }

        /// <summary>
        /// Writes a lone SkillInfoMsg.Status as field 1. Unlike the status inside
        /// Write(SkillInfoMsg), kReady is not skipped here: the header is always followed by a
        /// value, and kReady goes out as 1.
        /// </summary>
        private static void Write(MeltaLin.Protocol.SkillInfoMsg.Status value, ProtoBuf.ProtoWriter writer)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            switch (value)
            {
                case MeltaLin.Protocol.SkillInfoMsg.Status.kReady:
                    ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case MeltaLin.Protocol.SkillInfoMsg.Status.kDuration:
                    ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case MeltaLin.Protocol.SkillInfoMsg.Status.kCd:
                    ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                    break;
            }
        }

        /// <summary>
        /// Reads only the varint value, so the caller must already have consumed the field header.
        /// The same 1..3 mapping as in Read(SkillInfoMsg) applies, and any other number throws.
        /// </summary>
        private static MeltaLin.Protocol.SkillInfoMsg.Status Read(MeltaLin.Protocol.SkillInfoMsg.Status value, ProtoBuf.ProtoReader reader)
        {
            MeltaLin.Protocol.SkillInfoMsg.Status result = default(MeltaLin.Protocol.SkillInfoMsg.Status);
            int enumValue = reader.ReadInt32();
            switch (enumValue)
            {
                case 1:
                    result = MeltaLin.Protocol.SkillInfoMsg.Status.kReady;
                    break;
                case 2:
                    result = MeltaLin.Protocol.SkillInfoMsg.Status.kDuration;
                    break;
                case 3:
                    result = MeltaLin.Protocol.SkillInfoMsg.Status.kCd;
                    break;
                default:
                    reader.ThrowEnumException(typeof(MeltaLin.Protocol.SkillInfoMsg.Status), enumValue);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Writes SkillItemInfo as Id (field 1) and Level (field 2), each only when non-zero, then
        /// retained unknown fields.
        /// </summary>
        private static void Write(MeltaLin.Protocol.SkillItemInfo message, ProtoBuf.ProtoWriter writer)
        {

            if ((object)((object)message).GetType() != (object)typeof(MeltaLin.Protocol.SkillItemInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.SkillItemInfo), ((object)message).GetType());
            }
            // With Id 3 and Level 0, only 0x08 0x03 is written, and the reader leaves Level at its
            // constructor value.
            int id = message.Id;
            if (id != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            }
            int level = message.Level;
            if (level != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(level, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)(object)message, writer);
        }

        /// <summary>
        /// Reads SkillItemInfo. Id and Level are set only from fields present, so on an instance
        /// passed in, absent fields keep their prior values.
        /// </summary>
        private static MeltaLin.Protocol.SkillItemInfo Read(MeltaLin.Protocol.SkillItemInfo message, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {

                    case 1:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillItemInfo created = new MeltaLin.Protocol.SkillItemInfo();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            int id = reader.ReadInt32();
                            message.Id = id;
                        }

                        break;
                    case 2:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillItemInfo created = new MeltaLin.Protocol.SkillItemInfo();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            int level = reader.ReadInt32();
                            message.Level = level;
                        }

                        break;
                    default:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillItemInfo created = new MeltaLin.Protocol.SkillItemInfo();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            reader.AppendExtensionData((ProtoBuf.IExtensible)(object)message);
                        }
                        break;

                }
            }
            if ((object)message == null)
            {
                MeltaLin.Protocol.SkillItemInfo created = new MeltaLin.Protocol.SkillItemInfo();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                message = created;
            }
            return message;
        }
        /// <summary>
        /// Writes SkillUseReqRsp in three parts. SkillId goes out as field 1 when non-zero.
        /// SpellSucceedResult goes out as field 2 only when true. Direction goes out as a nested,
        /// length-prefixed field 3 when non-null.
        /// </summary>
        private static void Write(MeltaLin.Protocol.SkillUseReqRsp message, ProtoBuf.ProtoWriter writer)
        {

            if ((object)((object)message).GetType() != (object)typeof(MeltaLin.Protocol.SkillUseReqRsp))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.SkillUseReqRsp), ((object)message).GetType());
            }
            int skillId = message.SkillId;
            if (skillId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(skillId, writer);
            }
            // false is the default and is omitted. true goes out as header 0x10 followed by varint
            // 1.
            bool spellSucceedResult = message.SpellSucceedResult;
            if (spellSucceedResult != false)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(spellSucceedResult, writer);
            }
            MeltaLin.Protocol.ProtoVector2 direction = message.Direction;
            if (direction != null)
            {
                // Direction is written through its own Write overload inside a sub-item, so the
                // reader can tell where the vector's bytes end.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)direction, writer);
                Write(direction, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)(object)message, writer);
        }

        /// <summary>
        /// Reads SkillUseReqRsp, creating it on the first field and applying fields in arrival
        /// order.
        /// </summary>
        private static MeltaLin.Protocol.SkillUseReqRsp Read(MeltaLin.Protocol.SkillUseReqRsp message, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {

                    case 1:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillUseReqRsp created = new MeltaLin.Protocol.SkillUseReqRsp();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            int skillId = reader.ReadInt32();
                            message.SkillId = skillId;
                        }

                        break;
                    case 2:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillUseReqRsp created = new MeltaLin.Protocol.SkillUseReqRsp();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            bool value = reader.ReadBoolean();
                            message.SpellSucceedResult = value;
                        }

                        break;
                    case 3:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillUseReqRsp created = new MeltaLin.Protocol.SkillUseReqRsp();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            // The current Direction, which may be null, is handed to the nested
                            // Read. When field 3 arrives more than once, or the message was passed
                            // in already holding a vector, the nested Read therefore receives that
                            // vector rather than always starting from nothing.
                            MeltaLin.Protocol.ProtoVector2 existing = message.Direction;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            MeltaLin.Protocol.ProtoVector2 parsed = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            MeltaLin.Protocol.ProtoVector2 direction = parsed;
                            // Direction is replaced only by a non-null result, so a null from the
                            // nested Read cannot erase a vector already on the message.
                            if ((object)direction != null)
                            {
                                message.Direction = direction;
                            }
                        }

                        break;
                    default:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.SkillUseReqRsp created = new MeltaLin.Protocol.SkillUseReqRsp();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            reader.AppendExtensionData((ProtoBuf.IExtensible)(object)message);
                        }
                        break;

                }
            }
            if ((object)message == null)
            {
                MeltaLin.Protocol.SkillUseReqRsp created = new MeltaLin.Protocol.SkillUseReqRsp();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                message = created;
            }
            return message;
        }
        /// <summary>
        /// Writes ThrowingObjectChangeRsp: ObjectStatus as field 1 unless it is kLock, then
        /// ObjectInfo as nested field 2 when non-null, then retained unknown fields.
        /// </summary>
        private static void Write(MeltaLin.Protocol.ThrowingObjectChangeRsp message, ProtoBuf.ProtoWriter writer)
        {

            if ((object)((object)message).GetType() != (object)typeof(MeltaLin.Protocol.ThrowingObjectChangeRsp))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.ThrowingObjectChangeRsp), ((object)message).GetType());
            }
            MeltaLin.Protocol.ThrowingObjectChangeRsp.Status objectStatus = message.ObjectStatus;
            if (objectStatus != MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kLock)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                // The seven statuses map to wire values 1 to 7 in the order kLock, kRelease, kCd,
                // kPickup, kAppear, kOnsale, kOffsale, so kPickup is sent as 4. A status added to
                // the enum needs a case here and in both Read switches, or it reaches
                // ThrowEnumException.
                switch (objectStatus)
                {
                    case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kLock:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kRelease:
                        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kCd:
                        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;
                    case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kPickup:
                        ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                        break;
                    case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kAppear:
                        ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                        break;
                    case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOnsale:
                        ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                        break;
                    case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOffsale:
                        ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, objectStatus);
                        break;
                }

            }
            MeltaLin.Protocol.ThrowingObjectInfo objectInfo = message.ObjectInfo;
            if (objectInfo != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)objectInfo, writer);
                Write(objectInfo, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)(object)message, writer);
        }

        /// <summary>
        /// Reads ThrowingObjectChangeRsp. The status local keeps its value between iterations, so
        /// the last field-1 occurrence wins.
        /// </summary>
        private static MeltaLin.Protocol.ThrowingObjectChangeRsp Read(MeltaLin.Protocol.ThrowingObjectChangeRsp message, ProtoBuf.ProtoReader reader)
        {
            MeltaLin.Protocol.ThrowingObjectChangeRsp.Status objectStatus = default(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status);
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {

                    case 1:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.ThrowingObjectChangeRsp created = new MeltaLin.Protocol.ThrowingObjectChangeRsp();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            // Inverse of the Write switch: 4 becomes kPickup and 7 becomes
                            // kOffsale. A number outside 1..7 throws, which also aborts decoding
                            // of any message that encloses this one.
                            int enumValue = reader.ReadInt32();
                            switch (enumValue)
                            {
                                case 1:
                                    objectStatus = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kLock;
                                    break;
                                case 2:
                                    objectStatus = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kRelease;
                                    break;
                                case 3:
                                    objectStatus = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kCd;
                                    break;
                                case 4:
                                    objectStatus = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kPickup;
                                    break;
                                case 5:
                                    objectStatus = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kAppear;
                                    break;
                                case 6:
                                    objectStatus = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOnsale;
                                    break;
                                case 7:
                                    objectStatus = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOffsale;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status), enumValue);
                                    break;
                            }
                            message.ObjectStatus = objectStatus;
                        }

                        break;
                    case 2:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.ThrowingObjectChangeRsp created = new MeltaLin.Protocol.ThrowingObjectChangeRsp();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            // As with Direction in SkillUseReqRsp, the current ObjectInfo is
                            // handed to the nested Read inside its own sub-item, and the result is
                            // stored only when non-null.
                            MeltaLin.Protocol.ThrowingObjectInfo existing = message.ObjectInfo;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            MeltaLin.Protocol.ThrowingObjectInfo parsed = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            MeltaLin.Protocol.ThrowingObjectInfo objectInfo = parsed;
                            if ((object)objectInfo != null)
                            {
                                message.ObjectInfo = objectInfo;
                            }
                        }

                        break;
                    default:
                        {

                            if ((object)message == null)
                            {
                                MeltaLin.Protocol.ThrowingObjectChangeRsp created = new MeltaLin.Protocol.ThrowingObjectChangeRsp();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                message = created;
                            }
                            reader.AppendExtensionData((ProtoBuf.IExtensible)(object)message);
                        }
                        break;

                }
            }
            if ((object)message == null)
            {
                MeltaLin.Protocol.ThrowingObjectChangeRsp created = new MeltaLin.Protocol.ThrowingObjectChangeRsp();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                message = created;
            }
            return message;
        }

        /// <summary>
        /// Writes a lone ThrowingObjectChangeRsp.Status as field 1 with the same 1..7 mapping. Here
        /// kLock is written as 1 rather than skipped.
        /// </summary>
        private static void Write(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status value, ProtoBuf.ProtoWriter writer)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            switch (value)
            {
                case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kLock:
                    ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kRelease:
                    ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kCd:
                    ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kPickup:
                    ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kAppear:
                    ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOnsale:
                    ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                    break;
                case MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOffsale:
                    ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                    break;
            }
        }

        /// <summary>
        /// Reads only the varint value of a ThrowingObjectChangeRsp.Status, after the caller has
        /// consumed the header, and maps 1..7 back to the enum. result starts at the enum default,
        /// but each listed wire value assigns it and any other value reaches ThrowEnumException.
        /// </summary>
        private static MeltaLin.Protocol.ThrowingObjectChangeRsp.Status Read(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status value, ProtoBuf.ProtoReader reader)
        {
            MeltaLin.Protocol.ThrowingObjectChangeRsp.Status result = default(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status);
            int enumValue = reader.ReadInt32();
            switch (enumValue)
            {
                case 1:
                    result = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kLock;
                    break;
                case 2:
                    result = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kRelease;
                    break;
                case 3:
                    result = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kCd;
                    break;
                case 4:
                    result = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kPickup;
                    break;
                case 5:
                    result = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kAppear;
                    break;
                case 6:
                    result = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOnsale;
                    break;
                case 7:
                    result = MeltaLin.Protocol.ThrowingObjectChangeRsp.Status.kOffsale;
                    break;
                default:
                    reader.ThrowEnumException(typeof(MeltaLin.Protocol.ThrowingObjectChangeRsp.Status), enumValue);
                    break;
            }
            return result;
        }
    }
}

/*
 * Encodes four game protocol messages (player creation data, end-of-match results, kill events and
 * respawn responses) in the protobuf wire format, and decodes the first three of them, as part of
 * a partial protobuf-net TypeModel. Each Write overload emits the set fields in ascending
 * field-number order and skips any value equal to 0, null or the empty string. It wraps each child
 * message in a length-delimited sub-item by calling the matching overload, and finally replays any
 * unknown fields kept on the object. Each Read overload loops over field headers until the reader
 * reports none left, switches on the field number, creates the target object when it is first
 * needed and registers it with the reader. Unknown fields are kept as extension data, so a Read
 * followed by a Write carries them forward unchanged.
 */
namespace TestGame.Protocol
{
    using System;
    using System.Collections.Generic;

    public sealed partial class MyProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Serializes a player-creation message: eight scalar fields (1 to 8) followed by the
        /// repeated skill list (field 9). The caller must already have positioned the writer, for
        /// example inside a sub-item opened by a parent message.
        /// </summary>
        private static void Write(MeltaLin.Protocol.PlayerCreateInfo value, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted. An instance of a derived class goes to
            // ThrowUnexpectedSubtype instead of being written with this field layout.
            if (value.GetType() != typeof(MeltaLin.Protocol.PlayerCreateInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.PlayerCreateInfo), value.GetType());
            }
            // Zero is the default and is not written. For example, ShapeId 150 produces the header
            // byte 8, which is (1<<3)|0 for a varint, followed by the varint bytes 0x96 0x01.
            // ShapeId 0 writes nothing, so a reader merging into an existing object keeps whatever
            // ShapeId that object already had.
            int shapeId = value.ShapeId;
            if (shapeId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(shapeId, writer);
            }
            int faceId = value.FaceId;
            if (faceId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(faceId, writer);
            }
            int hatId = value.HatId;
            if (hatId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(hatId, writer);
            }
            int glassId = value.GlassId;
            if (glassId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(glassId, writer);
            }
            // Null and the empty string are both omitted, so after a round trip a reader cannot
            // tell which one the sender held.
            string name = value.Name;
            if (name != null && name != "")
            {
                // WireType.String means length-delimited. The header for field 5 is (5<<3)|2 = 42,
                // followed by the byte length and then the string bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            string location = value.Location;
            if (location != null && location != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(location, writer);
            }
            int gold = value.Gold;
            if (gold != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(gold, writer);
            }
            int shapeLevel = value.ShapeLevel;
            if (shapeLevel != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(shapeLevel, writer);
            }
            // Each skill is written as its own field-9 record, a length-prefixed sub-message,
            // rather than one combined block. An empty list writes nothing at all, the same as a
            // null list.
            List<MeltaLin.Protocol.SkillItemInfo> skillList = value.SkillList;
            if (skillList != null)
            {
                // This is the expanded form of a foreach over a List<T>, with the struct
                // enumerator disposed in the finally block.
                List<MeltaLin.Protocol.SkillItemInfo>.Enumerator enumerator = skillList.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        MeltaLin.Protocol.SkillItemInfo info = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                        // StartSubItem opens a length-delimited scope and EndSubItem closes it
                        // once the child overload has written its bytes. The two calls must pair
                        // around exactly one child Write, or the recorded length no longer matches
                        // the child's content.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(info, writer);
                        Write(info, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            // Extension data holds fields that the default branch of a Read did not recognise.
            // Writing them last places them after every known field.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Merges the message at the reader's position into value, or into a new object when value
        /// is null, and returns that object. Because only fields present in the stream are
        /// assigned, passing an existing object keeps its old values for every absent field.
        /// </summary>
        private static MeltaLin.Protocol.PlayerCreateInfo Read(MeltaLin.Protocol.PlayerCreateInfo value, ProtoBuf.ProtoReader reader)
        {
            // ReadFieldHeader returns 0 at the end of the input or at the end of the current
            // sub-item. When this runs inside a parent's StartSubItem, the loop therefore stops at
            // the child's boundary instead of reading the parent's remaining fields.
            while (reader.ReadFieldHeader() > 0)
            {
                int fieldNumber;
                switch (reader.FieldNumber)
                {
                    case 1:
                        // Every branch creates the object only when the first field arrives and
                        // passes it to NoteObject straight after construction, before any property
                        // is set. The same guard is repeated in each case because any field number
                        // can come first.
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info1 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info1, reader);
                            value = info1;
                        }
                        // Integer fields are last-wins. If field 1 appears twice, for example with
                        // 4 and then 7, ShapeId ends up as 7.
                        fieldNumber = reader.ReadInt32();
                        value.ShapeId = fieldNumber;
                        break;

                    case 2:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info2 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info2, reader);
                            value = info2;
                        }
                        fieldNumber = reader.ReadInt32();
                        value.FaceId = fieldNumber;
                        break;

                    case 3:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info3 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info3, reader);
                            value = info3;
                        }
                        fieldNumber = reader.ReadInt32();
                        value.HatId = fieldNumber;
                        break;

                    case 4:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info4 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info4, reader);
                            value = info4;
                        }
                        fieldNumber = reader.ReadInt32();
                        value.GlassId = fieldNumber;
                        break;

                    case 5:
                    {
                        string text1;
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info5 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info5, reader);
                            value = info5;
                        }
                        // A null result from ReadString leaves the existing Name untouched; only a
                        // non-null string overwrites it.
                        text1 = reader.ReadString();
                        if (text1 != null)
                        {
                            value.Name = text1;
                        }
                        break;
                    }
                    case 6:
                    {
                        string text2;
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info6 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info6, reader);
                            value = info6;
                        }
                        // Location follows the same rule as Name: a null read never clears a value
                        // the object already holds.
                        text2 = reader.ReadString();
                        if (text2 != null)
                        {
                            value.Location = text2;
                        }
                        break;
                    }
                    case 7:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info7 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info7, reader);
                            value = info7;
                        }
                        fieldNumber = reader.ReadInt32();
                        value.Gold = fieldNumber;
                        break;

                    case 8:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info8 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info8, reader);
                            value = info8;
                        }
                        fieldNumber = reader.ReadInt32();
                        value.ShapeLevel = fieldNumber;
                        break;

                    case 9:
                    {
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info9 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info9, reader);
                            value = info9;
                        }
                        // The list starts from the object's current SkillList, so records are
                        // appended after any skills it already has instead of replacing them.
                        List<MeltaLin.Protocol.SkillItemInfo> list = value.SkillList;
                        if (list == null)
                        {
                            list = new List<MeltaLin.Protocol.SkillItemInfo>();
                        }
                        // The field number is captured so that TryReadFieldHeader can consume
                        // every directly following record with the same number in one pass. With
                        // headers 9, 9, 5, 9, the first entry reads two skills, case 5 runs, and
                        // this case then runs again for the last skill.
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Each skill is a separate sub-message. Passing null makes the
                            // SkillItemInfo overload build a fresh item, and EndSubItem returns
                            // the reader to this message's scope before the next header is tried.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            MeltaLin.Protocol.SkillItemInfo item = Read((MeltaLin.Protocol.SkillItemInfo) null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                    // An unrecognised field number, such as 10 here, is not an error. It is stored
                    // as extension data so that the Write overload can emit it again through
                    // AppendExtensionData.
                    default:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerCreateInfo info10 = new MeltaLin.Protocol.PlayerCreateInfo();
                            ProtoBuf.ProtoReader.NoteObject(info10, reader);
                            value = info10;
                        }
                        reader.AppendExtensionData(value);
                        break;
                }
            }
            // A message with no fields, such as a zero-length sub-item, still produces an object,
            // so this method never returns null.
            if (value == null)
            {
                MeltaLin.Protocol.PlayerCreateInfo info11 = new MeltaLin.Protocol.PlayerCreateInfo();
                ProtoBuf.ProtoReader.NoteObject(info11, reader);
                value = info11;
            }
            return value;
        }

        /// <summary>
        /// Serializes an end-of-match result: one string identifier (field 1) followed by fourteen
        /// integer fields (2 to 15), each written only when non-zero.
        /// </summary>
        private static void Write(MeltaLin.Protocol.PlayerFinishInfo value, ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(MeltaLin.Protocol.PlayerFinishInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.PlayerFinishInfo), value.GetType());
            }
            // The identifier is length-delimited field 1. As with the other strings in this file,
            // null and the empty string are both left out.
            string playerId = value.PlayerId;
            if (playerId != null && playerId != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(playerId, writer);
            }
            // A negative value is still written through WriteInt32, which sign-extends it to a
            // ten-byte varint. For example, a Score of -1 costs eleven bytes including the header,
            // while 0 costs none.
            int score = value.Score;
            if (score != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(score, writer);
            }
            int rank = value.Rank;
            if (rank != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(rank, writer);
            }
            int goldCoin = value.GoldCoin;
            if (goldCoin != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(goldCoin, writer);
            }
            int killNum = value.KillNum;
            if (killNum != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(killNum, writer);
            }
            int deadNum = value.DeadNum;
            if (deadNum != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(deadNum, writer);
            }
            int comboNum = value.ComboNum;
            if (comboNum != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(comboNum, writer);
            }
            int damageNum = value.DamageNum;
            if (damageNum != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(damageNum, writer);
            }
            // The gold breakdown fields (9 to 14) are written independently of GoldCoin (field 4).
            // Nothing here checks that they add up to it.
            int scoreGold = value.ScoreGold;
            if (scoreGold != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(scoreGold, writer);
            }
            int rankGold = value.RankGold;
            if (rankGold != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(rankGold, writer);
            }
            int killGold = value.KillGold;
            if (killGold != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(killGold, writer);
            }
            int comboGold = value.ComboGold;
            if (comboGold != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(comboGold, writer);
            }
            int damageGold = value.DamageGold;
            if (damageGold != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(damageGold, writer);
            }
            int adsGold = value.AdsGold;
            if (adsGold != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(adsGold, writer);
            }
            // Field 15 is the largest whose varint header still fits in one byte: (15<<3)|0 = 120,
            // which is below 128. Field numbers from 16 upward need a two-byte header.
            int extraCoinPercent = value.ExtraCoinPercent;
            if (extraCoinPercent != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(extraCoinPercent, writer);
            }
            // Any fields kept from an earlier read that this layout does not know are appended
            // after field 15.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Merges a result message into value, or into a new object, and returns it. Cases 1 to 15
        /// mirror the field numbers used by the matching Write overload.
        /// </summary>
        private static MeltaLin.Protocol.PlayerFinishInfo Read(MeltaLin.Protocol.PlayerFinishInfo value, ProtoBuf.ProtoReader reader)
        {
            while (reader.ReadFieldHeader() > 0)
            {
                // These locals are shared by every case in one iteration and are simply reassigned
                // by whichever branch runs.
                string text1;
                int num;
                switch (reader.FieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info1 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info1, reader);
                            value = info1;
                        }
                        // The identifier is only replaced when the reader yields a non-null
                        // string.
                        text1 = reader.ReadString();
                        if (text1 != null)
                        {
                            value.PlayerId = text1;
                        }
                        break;

                    case 2:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info2 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info2, reader);
                            value = info2;
                        }
                        // Every integer case reads a varint and assigns it directly. No range
                        // check is made, so negative or very large values pass through as sent.
                        num = reader.ReadInt32();
                        value.Score = num;
                        break;

                    case 3:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info3 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info3, reader);
                            value = info3;
                        }
                        num = reader.ReadInt32();
                        value.Rank = num;
                        break;

                    case 4:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info4 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info4, reader);
                            value = info4;
                        }
                        num = reader.ReadInt32();
                        value.GoldCoin = num;
                        break;

                    case 5:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info5 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info5, reader);
                            value = info5;
                        }
                        num = reader.ReadInt32();
                        value.KillNum = num;
                        break;

                    case 6:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info6 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info6, reader);
                            value = info6;
                        }
                        num = reader.ReadInt32();
                        value.DeadNum = num;
                        break;

                    case 7:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info7 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info7, reader);
                            value = info7;
                        }
                        num = reader.ReadInt32();
                        value.ComboNum = num;
                        break;

                    case 8:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info8 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info8, reader);
                            value = info8;
                        }
                        num = reader.ReadInt32();
                        value.DamageNum = num;
                        break;

                    case 9:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info9 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info9, reader);
                            value = info9;
                        }
                        num = reader.ReadInt32();
                        value.ScoreGold = num;
                        break;

                    case 10:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info10 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info10, reader);
                            value = info10;
                        }
                        num = reader.ReadInt32();
                        value.RankGold = num;
                        break;

                    case 11:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info11 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info11, reader);
                            value = info11;
                        }
                        num = reader.ReadInt32();
                        value.KillGold = num;
                        break;

                    case 12:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info12 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info12, reader);
                            value = info12;
                        }
                        num = reader.ReadInt32();
                        value.ComboGold = num;
                        break;

                    case 13:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info13 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info13, reader);
                            value = info13;
                        }
                        num = reader.ReadInt32();
                        value.DamageGold = num;
                        break;

                    case 14:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info14 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info14, reader);
                            value = info14;
                        }
                        num = reader.ReadInt32();
                        value.AdsGold = num;
                        break;

                    case 15:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info15 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info15, reader);
                            value = info15;
                        }
                        // ExtraCoinPercent is stored as received; no clamping or scaling happens
                        // during decoding.
                        num = reader.ReadInt32();
                        value.ExtraCoinPercent = num;
                        break;

                    // Unknown fields are kept as extension data on the object so a later Write can
                    // re-emit them.
                    default:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerFinishInfo info16 = new MeltaLin.Protocol.PlayerFinishInfo();
                            ProtoBuf.ProtoReader.NoteObject(info16, reader);
                            value = info16;
                        }
                        reader.AppendExtensionData(value);
                        break;
                }
            }
            // If the stream held no fields at all, an empty object is still created, registered
            // and returned.
            if (value == null)
            {
                MeltaLin.Protocol.PlayerFinishInfo info17 = new MeltaLin.Protocol.PlayerFinishInfo();
                ProtoBuf.ProtoReader.NoteObject(info17, reader);
                value = info17;
            }
            return value;
        }

        /// <summary>
        /// Serializes a kill event: two string identifiers, two combo counters, two repeated assist
        /// lists and three score fields, written in field order 1 to 9.
        /// </summary>
        private static void Write(MeltaLin.Protocol.PlayerKillInfo value, ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(MeltaLin.Protocol.PlayerKillInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.PlayerKillInfo), value.GetType());
            }
            // The killer and victim identifiers use length-delimited fields 1 and 2 and are
            // omitted when null or empty.
            string killerId = value.KillerId;
            if (killerId != null && killerId != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(killerId, writer);
            }
            string deadId = value.DeadId;
            if (deadId != null && deadId != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(deadId, writer);
            }
            int killCombo = value.KillCombo;
            if (killCombo != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(killCombo, writer);
            }
            int terminatedKillCombo = value.TerminatedKillCombo;
            if (terminatedKillCombo != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(terminatedKillCombo, writer);
            }
            // Each assist identifier gets its own field-5 header, so three assists produce three
            // separate records. A null or empty list writes nothing.
            List<string> assistId = value.AssistId;
            if (assistId != null)
            {
                List<string>.Enumerator enumerator = assistId.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        string current = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(current, writer);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            // Assist scores are written unpacked, with a header before every value. For example,
            // [3, 5] becomes 48 3 48 5, where 48 is (6<<3)|0. The two assist lists are encoded
            // independently, and their lengths are not compared.
            List<int> assistScore = value.AssistScore;
            if (assistScore != null)
            {
                List<int>.Enumerator enumerator2 = assistScore.GetEnumerator();
                try
                {
                    while (enumerator2.MoveNext())
                    {
                        int num = enumerator2.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                        ProtoBuf.ProtoWriter.WriteInt32(num, writer);
                    }
                }
                finally
                {
                    enumerator2.Dispose();
                }
            }
            // The remaining scalar fields follow the same rule: zero is omitted and any other
            // value is written as a varint.
            int killerScore = value.KillerScore;
            if (killerScore != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(killerScore, writer);
            }
            int deadScore = value.DeadScore;
            if (deadScore != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(deadScore, writer);
            }
            int totalKillCount = value.TotalKillCount;
            if (totalKillCount != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(totalKillCount, writer);
            }
            // Unknown fields kept on the object are written after field 9.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Merges a kill event into value, or into a new object, and returns it. Repeated fields 5
        /// and 6 append to the lists the object already holds.
        /// </summary>
        private static MeltaLin.Protocol.PlayerKillInfo Read(MeltaLin.Protocol.PlayerKillInfo value, ProtoBuf.ProtoReader reader)
        {
            while (reader.ReadFieldHeader() > 0)
            {
                string text1;
                int num;
                switch (reader.FieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info1 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info1, reader);
                            value = info1;
                        }
                        // A null string from the reader leaves KillerId as it was; the same rule
                        // applies to DeadId in the next case.
                        text1 = reader.ReadString();
                        if (text1 != null)
                        {
                            value.KillerId = text1;
                        }
                        break;

                    case 2:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info2 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info2, reader);
                            value = info2;
                        }
                        text1 = reader.ReadString();
                        if (text1 != null)
                        {
                            value.DeadId = text1;
                        }
                        break;

                    case 3:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info3 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info3, reader);
                            value = info3;
                        }
                        num = reader.ReadInt32();
                        value.KillCombo = num;
                        break;

                    case 4:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info4 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info4, reader);
                            value = info4;
                        }
                        num = reader.ReadInt32();
                        value.TerminatedKillCombo = num;
                        break;

                    case 5:
                    {
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info5 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info5, reader);
                            value = info5;
                        }
                        // The list starts from the existing AssistId, so identifiers are appended
                        // in stream order after any already present.
                        List<string> list1 = value.AssistId;
                        if (list1 == null)
                        {
                            list1 = new List<string>();
                        }
                        // num is reused to hold the field number that TryReadFieldHeader must
                        // match, so a run of consecutive field-5 records is read in one pass.
                        num = reader.FieldNumber;
                        do
                        {
                            list1.Add(reader.ReadString());
                        }
                        while (reader.TryReadFieldHeader(num));
                        break;
                    }
                    case 6:
                    {
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info6 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info6, reader);
                            value = info6;
                        }
                        List<int> list2 = value.AssistScore;
                        if (list2 == null)
                        {
                            list2 = new List<int>();
                        }
                        // Both list encodings are accepted. With the packed form, one
                        // length-delimited block of varints, the bytes 50 2 3 5 mean header
                        // (6<<3)|2 = 50, length 2, then the values 3 and 5. The unpacked form that
                        // the Write overload emits, 48 3 48 5, yields the same list.
                        if (reader.WireType == ProtoBuf.WireType.String)
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // HasSubValue stays true while bytes remain inside the packed block.
                            // EndSubItem then returns the reader to the enclosing message.
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                            {
                                list2.Add(reader.ReadInt32());
                            }
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        else
                        {
                            // For the unpacked form, each value has its own header, and
                            // consecutive field-6 records are consumed together, as in case 5.
                            num = reader.FieldNumber;
                            do
                            {
                                list2.Add(reader.ReadInt32());
                            }
                            while (reader.TryReadFieldHeader(num));
                        }
                        break;
                    }
                    case 7:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info9 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info9, reader);
                            value = info9;
                        }
                        num = reader.ReadInt32();
                        value.KillerScore = num;
                        break;

                    case 8:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info10 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info10, reader);
                            value = info10;
                        }
                        num = reader.ReadInt32();
                        value.DeadScore = num;
                        break;

                    case 9:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info11 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info11, reader);
                            value = info11;
                        }
                        num = reader.ReadInt32();
                        value.TotalKillCount = num;
                        break;

                    // Unrecognised field numbers are stored as extension data instead of being
                    // rejected.
                    default:
                        if (value == null)
                        {
                            MeltaLin.Protocol.PlayerKillInfo info12 = new MeltaLin.Protocol.PlayerKillInfo();
                            ProtoBuf.ProtoReader.NoteObject(info12, reader);
                            value = info12;
                        }
                        reader.AppendExtensionData(value);
                        break;
                }
            }
            // An empty message still yields a registered object, so callers never receive null.
            if (value == null)
            {
                MeltaLin.Protocol.PlayerKillInfo info13 = new MeltaLin.Protocol.PlayerKillInfo();
                ProtoBuf.ProtoReader.NoteObject(info13, reader);
                value = info13;
            }
            return value;
        }

        /// <summary>
        /// Serializes a respawn response. The position (field 1) and the kill event (field 3) are
        /// nested as length-delimited sub-items, and the respawn time (field 2) sits between them
        /// as a varint.
        /// </summary>
        private static void Write(MeltaLin.Protocol.PlayerRespawnRsp value, ProtoBuf.ProtoWriter writer)
        {
            if (value.GetType() != typeof(MeltaLin.Protocol.PlayerRespawnRsp))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.PlayerRespawnRsp), value.GetType());
            }
            // Only a null position suppresses field 1. Any non-null position is framed as a
            // sub-item and written by the ProtoVector2 overload.
            MeltaLin.Protocol.ProtoVector2 respawnPosition = value.RespawnPosition;
            if (respawnPosition != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(respawnPosition, writer);
                Write(respawnPosition, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // A respawn time of zero is omitted, like every other zero integer in this file.
            int respawnTime = value.RespawnTime;
            if (respawnTime != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(respawnTime, writer);
            }
            // The kill event reuses the PlayerKillInfo overload above, so its exact-type check and
            // field layout apply unchanged inside this sub-item.
            MeltaLin.Protocol.PlayerKillInfo killInfo = value.KillInfo;
            if (killInfo != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(killInfo, writer);
                Write(killInfo, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token2, writer);
            }
            // Unknown fields kept on the response are written last, after field 3.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, writer);
        }
    }
}

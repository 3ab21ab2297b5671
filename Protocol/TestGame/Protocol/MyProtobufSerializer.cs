/*
 * Converts a set of game protocol messages to and from protobuf wire format through a protobuf-net
 * TypeModel. Each message type has a paired Write and Read. Write rejects derived instances, emits
 * only non-default fields in field-number order, then re-emits any unknown fields kept on the
 * object. Read loops over field headers, creates the target only when it first needs it, and
 * merges values into an instance passed in by the caller. Nested messages go through StartSubItem
 * and EndSubItem with the overload for the child type, and enums map to fixed wire numbers through
 * explicit switches in both directions.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace TestGame.Protocol
{

    public sealed partial class MyProtobufSerializer : global::ProtoBuf.Meta.TypeModel
    {

        /// <summary>
        /// Writes Event as varint field 1 and Position as length-delimited field 2, then any kept
        /// unknown fields. For example, Event = CastSkill with a null Position produces the two
        /// bytes 0x08 (field 1, wire type varint) and 0x02.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.GuideLevelEventReq obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted. A derived instance goes to ThrowUnexpectedSubtype
            // instead of being written with only the base type's fields.
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.GuideLevelEventReq)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.GuideLevelEventReq), obj.GetType());
            global::MeltaLin.Protocol.GuideLevelEventReq.EventType tmp1 = obj.Event;
            // Move counts as the implicit default and is omitted, so the switch below only ever
            // receives the other five members. A reader that sees no field 1 keeps whatever Event
            // its target already holds.
            if(tmp1 != global::MeltaLin.Protocol.GuideLevelEventReq.EventType.Move)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // Wire numbers come from this switch, not from the enum's underlying values:
                // CastSkill is sent as 2 and JellyIfOnBelt as 6. Any value outside the six named
                // members goes to ThrowEnumException.
                switch(tmp1)
                {
                    case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.Move: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                    case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.CastSkill: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                    case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterBeam: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
                    case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterWall: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
                    case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyAppear: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
                    case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyIfOnBelt: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp1); break;
                }
            }
            global::MeltaLin.Protocol.ProtoVector2 tmp3 = obj.Position;
            // A null Position writes nothing. Field 2 uses wire type String because sub-messages
            // are length-delimited, which gives the tag byte 0x12.
            if(tmp3 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                // The token from StartSubItem must go to the matching EndSubItem so the writer can
                // close this nested message. The vector overload of Write fills in the body in
                // between.
                var tmp4 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp3, writer);
                Write(tmp3, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp4, writer);
            }
            // Unknown fields stored by an earlier Read are appended after the known ones, so a
            // message read and then written again keeps fields this code does not recognize.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Merges wire data into obj, or into a new instance when obj is null. The instance is
        /// created when the first field arrives or, for an empty payload, after the loop, so the
        /// result is never null.
        /// </summary>
        private static global::MeltaLin.Protocol.GuideLevelEventReq Read(global::MeltaLin.Protocol.GuideLevelEventReq obj, global::ProtoBuf.ProtoReader reader)
        {
            // Declared outside the loop so every field-1 occurrence can assign it. If field 1
            // appears twice, the later value ends up in Event.
            global::MeltaLin.Protocol.GuideLevelEventReq.EventType oneof_Event = default;
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message or of the current sub-item, and
            // that ends the loop.
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        // Each case creates the target before touching it and hands the new
                        // instance to NoteObject at once. The same guard is repeated in every
                        // branch because any field may arrive first.
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.GuideLevelEventReq(), reader);
                        int tmp0 = reader.ReadInt32();
                        // This is the inverse of the writer's mapping. A value of 1 still maps
                        // back to Move, and any other number, such as 7, raises ThrowEnumException
                        // instead of storing an unnamed value.
                        switch(tmp0)
                        {
                            case 1: oneof_Event = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.Move; break;
                            case 2: oneof_Event = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.CastSkill; break;
                            case 3: oneof_Event = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterBeam; break;
                            case 4: oneof_Event = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterWall; break;
                            case 5: oneof_Event = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyAppear; break;
                            case 6: oneof_Event = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyIfOnBelt; break;
                            default: reader.ThrowEnumException(typeof(global::MeltaLin.Protocol.GuideLevelEventReq.EventType), tmp0); break;
                        }
                        obj.Event = oneof_Event;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.GuideLevelEventReq(), reader);
                        // The existing Position is handed to the nested Read, so incoming vector
                        // fields merge into an object that is already there instead of replacing
                        // it.
                        global::MeltaLin.Protocol.ProtoVector2 tmp1 = obj.Position;
                        // StartSubItem and EndSubItem bracket the length-delimited payload, so the
                        // nested Read's header loop stops at the end of the vector and does not
                        // run on into this message's remaining fields.
                        var tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var tmp3 = Read(tmp1, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp2, reader);
                        global::MeltaLin.Protocol.ProtoVector2 tmp4 = tmp3;
                        // A null result from the nested Read leaves the current Position
                        // unchanged.
                        if(tmp4 != null) obj.Position = tmp4;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.GuideLevelEventReq(), reader);
                        // Field numbers other than 1 and 2 are stored raw on the object, so the
                        // matching Write can append them later.
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            // An empty payload still produces an instance, so this path never returns null.
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.GuideLevelEventReq(), reader);
            return obj;
        }

        /// <summary>
        /// Writes a bare EventType as field 1 with the same 1-to-6 mapping. Unlike the message
        /// writer, it does not skip Move, so Move becomes the bytes 0x08 0x01.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.GuideLevelEventReq.EventType obj, global::ProtoBuf.ProtoWriter writer)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            switch(obj)
            {
                case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.Move: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.CastSkill: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterBeam: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
                case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterWall: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
                case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyAppear: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
                case global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyIfOnBelt: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj); break;
            }
        }
        /// <summary>
        /// Reads one varint and maps it back to an EventType. Numbers outside 1 to 6 throw, so the
        /// default initial value is returned only if a case assigns nothing, which the switch does
        /// not allow.
        /// </summary>
        private static global::MeltaLin.Protocol.GuideLevelEventReq.EventType Read(global::MeltaLin.Protocol.GuideLevelEventReq.EventType obj, global::ProtoBuf.ProtoReader reader)
        {
            global::MeltaLin.Protocol.GuideLevelEventReq.EventType result = default;
            int tmp1 = reader.ReadInt32();
            switch(tmp1)
            {
                case 1: result = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.Move; break;
                case 2: result = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.CastSkill; break;
                case 3: result = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterBeam; break;
                case 4: result = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.EnterWall; break;
                case 5: result = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyAppear; break;
                case 6: result = global::MeltaLin.Protocol.GuideLevelEventReq.EventType.JellyIfOnBelt; break;
                default: reader.ThrowEnumException(typeof(global::MeltaLin.Protocol.GuideLevelEventReq.EventType), tmp1); break;
            }
            return result;
        }

        /// <summary>
        /// Writes PlayerId as field 1 and Mode as field 2. For PlayerId "p" and Mode Guide, the
        /// output is 0x0A 0x01 'p' followed by 0x10 0x02.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.JoinGameReq obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.JoinGameReq)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.JoinGameReq), obj.GetType());
            string tmp1 = obj.PlayerId;
            // Null and empty strings are both skipped, so a reader cannot tell them apart. In
            // either case the reader's target keeps its existing PlayerId.
            if(tmp1 != default && tmp1 != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            global::MeltaLin.Protocol.JoinGameReq.GameMode tmp2 = obj.Mode;
            // Default is the implicit value and is not written. Only Guide reaches the switch from
            // here, as wire number 2.
            if(tmp2 != global::MeltaLin.Protocol.JoinGameReq.GameMode.Default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                switch(tmp2)
                {
                    case global::MeltaLin.Protocol.JoinGameReq.GameMode.Default: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                    case global::MeltaLin.Protocol.JoinGameReq.GameMode.Guide: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp2); break;
                }
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Same lazy-create and merge pattern as the other readers. PlayerId and Mode are assigned
        /// only when their fields appear.
        /// </summary>
        private static global::MeltaLin.Protocol.JoinGameReq Read(global::MeltaLin.Protocol.JoinGameReq obj, global::ProtoBuf.ProtoReader reader)
        {
            global::MeltaLin.Protocol.JoinGameReq.GameMode oneof_Mode = default;
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameReq(), reader);
                        string tmp1 = reader.ReadString();
                        // The null check keeps a missing string from overwriting PlayerId with
                        // null.
                        if(tmp1 != default) obj.PlayerId = tmp1;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameReq(), reader);
                        int tmp2 = reader.ReadInt32();
                        // 1 maps to Default and 2 to Guide. Any other number throws through
                        // ThrowEnumException, so mode numbers this code does not know are rejected
                        // rather than kept as extension data.
                        switch(tmp2)
                        {
                            case 1: oneof_Mode = global::MeltaLin.Protocol.JoinGameReq.GameMode.Default; break;
                            case 2: oneof_Mode = global::MeltaLin.Protocol.JoinGameReq.GameMode.Guide; break;
                            default: reader.ThrowEnumException(typeof(global::MeltaLin.Protocol.JoinGameReq.GameMode), tmp2); break;
                        }
                        obj.Mode = oneof_Mode;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameReq(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameReq(), reader);
            return obj;
        }

        /// <summary>
        /// Writes a bare GameMode. It always emits field 1, including Default, which goes out as
        /// wire value 1.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.JoinGameReq.GameMode obj, global::ProtoBuf.ProtoWriter writer)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            switch(obj)
            {
                case global::MeltaLin.Protocol.JoinGameReq.GameMode.Default: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                case global::MeltaLin.Protocol.JoinGameReq.GameMode.Guide: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj); break;
            }
        }
        /// <summary>
        /// Reads one varint and returns the matching GameMode. Any number other than 1 or 2 throws.
        /// </summary>
        private static global::MeltaLin.Protocol.JoinGameReq.GameMode Read(global::MeltaLin.Protocol.JoinGameReq.GameMode obj, global::ProtoBuf.ProtoReader reader)
        {
            global::MeltaLin.Protocol.JoinGameReq.GameMode result = default;
            int tmp1 = reader.ReadInt32();
            switch(tmp1)
            {
                case 1: result = global::MeltaLin.Protocol.JoinGameReq.GameMode.Default; break;
                case 2: result = global::MeltaLin.Protocol.JoinGameReq.GameMode.Guide; break;
                default: reader.ThrowEnumException(typeof(global::MeltaLin.Protocol.JoinGameReq.GameMode), tmp1); break;
            }
            return result;
        }

        /// <summary>
        /// Writes Info as nested field 1 and ErrorCode as varint field 2. When Info is null and
        /// ErrorCode is 0, no known field is written and only extension data can appear.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.JoinGameRsp obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.JoinGameRsp)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.JoinGameRsp), obj.GetType());
            global::MeltaLin.Protocol.LevelInfo tmp1 = obj.Info;
            if(tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                var tmp2 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp1, writer);
                Write(tmp1, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp2, writer);
            }
            int tmp3 = obj.ErrorCode;
            // A zero ErrorCode is omitted. A negative one is still written, and protobuf encodes a
            // negative int32 varint sign-extended to ten bytes.
            if(tmp3 != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, writer);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Lazily creates the response and merges Info and ErrorCode into it. Unrecognized fields
        /// are kept as extension data.
        /// </summary>
        private static global::MeltaLin.Protocol.JoinGameRsp Read(global::MeltaLin.Protocol.JoinGameRsp obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameRsp(), reader);
                        // The existing Info is passed down so nested fields merge into it. A null
                        // result keeps the current value.
                        global::MeltaLin.Protocol.LevelInfo tmp1 = obj.Info;
                        var tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var tmp3 = Read(tmp1, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp2, reader);
                        global::MeltaLin.Protocol.LevelInfo tmp4 = tmp3;
                        if(tmp4 != null) obj.Info = tmp4;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameRsp(), reader);
                        // ErrorCode is assigned directly, so a repeated field 2 leaves the last
                        // value read.
                        obj.ErrorCode = reader.ReadInt32();
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameRsp(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.JoinGameRsp(), reader);
            return obj;
        }

        /// <summary>
        /// Writes LevelName as string field 1, GameId as unsigned varint field 2, and the two
        /// invulnerability times as Fixed32 fields 3 and 4. The float fields use tags 0x1D and
        /// 0x25, each followed by four bytes.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.LevelInfo obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.LevelInfo)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.LevelInfo), obj.GetType());
            string tmp1 = obj.LevelName;
            // Null and empty names are both omitted, so either one reads back as the target's
            // existing LevelName.
            if(tmp1 != default && tmp1 != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            uint tmp2 = obj.GameId;
            if(tmp2 != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                // GameId goes out as an unsigned varint. For example, 300 becomes 0xAC 0x02.
                global::ProtoBuf.ProtoWriter.WriteUInt32(tmp2, writer);
            }
            float tmp3 = obj.InvulnerableTime;
            // Comparing with default skips both 0.0f and -0.0f, because they compare equal. NaN is
            // not equal to 0 and is written.
            if(tmp3 != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp3, writer);
            }
            float tmp4 = obj.InvulnerableTimeAfterRespawn;
            if(tmp4 != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp4, writer);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Reads LevelInfo fields into obj or a lazily created instance. Fields 3 and 4 must carry
        /// four-byte Fixed32 payloads to match what Write produces.
        /// </summary>
        private static global::MeltaLin.Protocol.LevelInfo Read(global::MeltaLin.Protocol.LevelInfo obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelInfo(), reader);
                        string tmp1 = reader.ReadString();
                        if(tmp1 != default) obj.LevelName = tmp1;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelInfo(), reader);
                        // A field that is present always overwrites. This includes an explicit 0
                        // sent by another encoder, even though this Write never sends 0.
                        var tmp2 = reader.ReadUInt32();
                        obj.GameId = tmp2;
                        break;
                    case 3:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelInfo(), reader);
                        // ReadSingle consumes the four Fixed32 bytes that WriteSingle produced for
                        // InvulnerableTime.
                        var tmp3 = reader.ReadSingle();
                        obj.InvulnerableTime = tmp3;
                        break;
                    case 4:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelInfo(), reader);
                        // Same handling as field 3, applied to InvulnerableTimeAfterRespawn.
                        var tmp4 = reader.ReadSingle();
                        obj.InvulnerableTimeAfterRespawn = tmp4;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelInfo(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelInfo(), reader);
            return obj;
        }

        /// <summary>
        /// Writes Level as varint field 1 and UpgradeInfo as nested field 2. A zero Level and a
        /// null UpgradeInfo are both left out.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.LevelUpRsp obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.LevelUpRsp)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.LevelUpRsp), obj.GetType());
            int tmp1 = obj.Level;
            if(tmp1 != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp1, writer);
            }
            global::MeltaLin.Protocol.UpgradeInfo tmp2 = obj.UpgradeInfo;
            if(tmp2 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                var tmp3 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, writer);
                Write(tmp2, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp3, writer);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Reads Level and UpgradeInfo into obj or a lazily created instance. UpgradeInfo is merged
        /// into the existing object through the nested Read.
        /// </summary>
        private static global::MeltaLin.Protocol.LevelUpRsp Read(global::MeltaLin.Protocol.LevelUpRsp obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelUpRsp(), reader);
                        var tmp1 = reader.ReadInt32();
                        obj.Level = tmp1;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelUpRsp(), reader);
                        // The current UpgradeInfo is handed to the nested Read so incoming fields
                        // merge into it. A null result keeps what was there.
                        global::MeltaLin.Protocol.UpgradeInfo tmp2 = obj.UpgradeInfo;
                        var tmp3 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var tmp4 = Read(tmp2, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp3, reader);
                        global::MeltaLin.Protocol.UpgradeInfo tmp5 = tmp4;
                        if(tmp5 != null) obj.UpgradeInfo = tmp5;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelUpRsp(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.LevelUpRsp(), reader);
            return obj;
        }

        /// <summary>
        /// Has no known fields, so the output is only whatever extension data the object holds.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.NullMessage obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.NullMessage)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.NullMessage), obj.GetType());
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Every field number falls to the default case and is kept as extension data. An empty
        /// payload still returns a new instance.
        /// </summary>
        private static global::MeltaLin.Protocol.NullMessage Read(global::MeltaLin.Protocol.NullMessage obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.NullMessage(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.NullMessage(), reader);
            return obj;
        }

        /// <summary>
        /// Writes ClientTimeMs as varint field 1. A value of 0 is omitted, and 1500 becomes 0x08
        /// 0xDC 0x0B.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.PingMessage obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.PingMessage)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.PingMessage), obj.GetType());
            int tmp1 = obj.ClientTimeMs;
            if(tmp1 != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp1, writer);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Reads ClientTimeMs into obj or a lazily created instance. A missing field 1 leaves the
        /// target's current value.
        /// </summary>
        private static global::MeltaLin.Protocol.PingMessage Read(global::MeltaLin.Protocol.PingMessage obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PingMessage(), reader);
                        // Assigned without a default check, so an explicit 0 on the wire replaces
                        // an earlier value.
                        var tmp1 = reader.ReadInt32();
                        obj.ClientTimeMs = tmp1;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PingMessage(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PingMessage(), reader);
            return obj;
        }

        /// <summary>
        /// Writes the single nested field BuffObject. A null BuffObject produces a message with no
        /// known fields.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.PlayerBuffApplyRsp obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.PlayerBuffApplyRsp)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.PlayerBuffApplyRsp), obj.GetType());
            global::MeltaLin.Protocol.BuffObjectProto tmp1 = obj.BuffObject;
            if(tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                var tmp2 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp1, writer);
                Write(tmp1, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp2, writer);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Reads the optional BuffObject sub-message into obj or a lazily created instance.
        /// </summary>
        private static global::MeltaLin.Protocol.PlayerBuffApplyRsp Read(global::MeltaLin.Protocol.PlayerBuffApplyRsp obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerBuffApplyRsp(), reader);
                        // The existing BuffObject is passed down for merging. A null result from
                        // the nested Read leaves it unchanged.
                        global::MeltaLin.Protocol.BuffObjectProto tmp1 = obj.BuffObject;
                        var tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var tmp3 = Read(tmp1, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp2, reader);
                        global::MeltaLin.Protocol.BuffObjectProto tmp4 = tmp3;
                        if(tmp4 != null) obj.BuffObject = tmp4;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerBuffApplyRsp(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerBuffApplyRsp(), reader);
            return obj;
        }

        /// <summary>
        /// Writes ChatContent as length-delimited field 1. Null and empty strings are both dropped.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.PlayerChatMessage obj, global::ProtoBuf.ProtoWriter writer)
        {
            if(((object)obj).GetType()!= typeof(global::MeltaLin.Protocol.PlayerChatMessage)) ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.PlayerChatMessage), obj.GetType());
            string tmp1 = obj.ChatContent;
            if(tmp1 != default && tmp1 != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Reads ChatContent into obj or a lazily created instance. Any other field number is kept
        /// as extension data.
        /// </summary>
        private static global::MeltaLin.Protocol.PlayerChatMessage Read(global::MeltaLin.Protocol.PlayerChatMessage obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerChatMessage(), reader);
                        string tmp1 = reader.ReadString();
                        // The null check keeps a missing string from clearing ChatContent. A
                        // repeated field 1 leaves the last string read.
                        if(tmp1 != default) obj.ChatContent = tmp1;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerChatMessage(), reader);
                        reader.AppendExtensionData(obj);
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerChatMessage(), reader);
            return obj;
        }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Converts six message types and two enums between objects and protobuf wire data, as one part of
 * a serializer class derived from protobuf-net's TypeModel. Each message type has a Write that
 * emits its non-default fields in ascending field-number order, followed by any preserved unknown
 * fields. Each matching Read loops over field headers until the message ends, creating the target
 * object only when it is first needed. TransportMessage nests ProtoVector2 values as
 * length-delimited sub-messages through this class's own Write and Read overloads, so a sub-item
 * token must be opened before and closed after each nested call. Enum members are mapped to
 * explicit wire numbers by hand, and GetKeyImpl answers type lookups from the class's knownTypes
 * table.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
using MeltaLin.Protocol;
namespace TestGame.Protocol
{
    public sealed partial class MyProtobufSerializer : TypeModel
    {
        /// <summary>
        /// Writes only fields that differ from their zero, false or empty default, so a freshly
        /// constructed object serializes to nothing but its extension data. On reading, those
        /// properties keep whatever the new instance holds.
        /// </summary>
        private static void Write(ThrowingObjectCreateInfoProto obj, ProtoWriter writer)
        {
            // Exact type comparison: an instance of a derived class is rejected rather than
            // written as the base shape, because this writer only knows the base fields.
            if (obj.GetType() != typeof(ThrowingObjectCreateInfoProto))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ThrowingObjectCreateInfoProto), obj.GetType());
            }
            string skinName = obj.SkinName;
            // Null and the empty string are both skipped, so the two cannot be told apart after a
            // round trip.
            if (skinName != null && skinName != "")
            {
                // Field 1 as length-delimited: with protobuf's tag scheme the header byte is (1 <<
                // 3) | 2 = 0x0A, followed by the UTF-8 byte length and then the bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(skinName, writer);
            }
            int onHandPosition = obj.OnHandPosition;
            // Negative positions are still written; as plain int32 varints they take ten bytes on
            // the wire, since this is not zigzag encoding.
            if (onHandPosition != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(onHandPosition, writer);
            }
            bool isContainRune = obj.IsContainRune;
            // A false flag is the default and is omitted; true is written as varint 1 under header
            // 0x18.
            if (isContainRune)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(isContainRune, writer);
            }
            float objectScale = obj.ObjectScale;
            // Compared with 0f, so both 0 and -0 are omitted, while NaN, which is unequal to
            // everything, is written. Field 4 uses fixed 32-bit encoding: header (4 << 3) | 5 =
            // 0x25, then the four bytes of the IEEE single, whatever its magnitude.
            if (objectScale != 0f)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(objectScale, writer);
            }
            int leftCount = obj.LeftCount;
            if (leftCount != 0)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(leftCount, writer);
            }
            int itemId = obj.ItemId;
            if (itemId != 0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(itemId, writer);
            }
            // Re-emits fields this model did not recognise when the object was read, so data laid
            // out by a newer schema survives a read-then-write cycle.
            ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// When obj is not null, wire fields are merged over its current values. Otherwise an
        /// instance is created when the first field arrives. The result is never null, even for an
        /// empty message.
        /// </summary>
        private static ThrowingObjectCreateInfoProto Read(ThrowingObjectCreateInfoProto obj, ProtoReader reader)
        {
            int num;
            // ReadFieldHeader yields 0 at the end of the current message or sub-item, which ends
            // the loop.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // Each case creates the object lazily, so an obj passed in by the
                            // caller is updated in place and keeps any fields the wire does not
                            // mention.
                            if (obj == null)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto = new ThrowingObjectCreateInfoProto();
                                // Registers the new instance with the reader before any field
                                // value is assigned to it, following protobuf-net's pattern for
                                // newly created objects.
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto, reader);
                                obj = throwingObjectCreateInfoProto;
                            }
                            string text = reader.ReadString();
                            // A null result leaves any existing SkinName untouched, while an empty
                            // string read from the wire does overwrite it.
                            if (text != null)
                            {
                                obj.SkinName = text;
                            }
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto2 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto2, reader);
                                obj = throwingObjectCreateInfoProto2;
                            }
                            // Repeated occurrences of a scalar field overwrite one another, so the
                            // last value on the wire wins, as protobuf requires for non-repeated
                            // fields.
                            int onHandPosition = reader.ReadInt32();
                            obj.OnHandPosition = onHandPosition;
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto3 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto3, reader);
                                obj = throwingObjectCreateInfoProto3;
                            }
                            bool isContainRune = reader.ReadBoolean();
                            obj.IsContainRune = isContainRune;
                            break;
                        }

                    case 4:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto4 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto4, reader);
                                obj = throwingObjectCreateInfoProto4;
                            }
                            // Read as four fixed bytes to match the Fixed32 header the writer
                            // emits for this field.
                            float objectScale = reader.ReadSingle();
                            obj.ObjectScale = objectScale;
                            break;
                        }

                    case 5:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto5 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto5, reader);
                                obj = throwingObjectCreateInfoProto5;
                            }
                            int leftCount = reader.ReadInt32();
                            obj.LeftCount = leftCount;
                            break;
                        }

                    case 6:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto6 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto6, reader);
                                obj = throwingObjectCreateInfoProto6;
                            }
                            int itemId = reader.ReadInt32();
                            obj.ItemId = itemId;
                            break;
                        }

                    // Any field number other than 1 to 6 is stored as extension data on the object
                    // instead of being discarded; the matching Write later appends it again.
                    default:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto7 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto7, reader);
                                obj = throwingObjectCreateInfoProto7;
                            }
                            reader.AppendExtensionData(obj);
                            break;
                        }
                }
            }
            // Reached when the message had no fields at all, for example a zero-length payload, so
            // a new empty instance is still returned.
            if (obj == null)
            {
                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto8 = new ThrowingObjectCreateInfoProto();
                ProtoReader.NoteObject(throwingObjectCreateInfoProto8, reader);
                obj = throwingObjectCreateInfoProto8;
            }
            return obj;
        }

        /// <summary>
        /// Serializes three optional fields with the same default-skipping rule. For example,
        /// PlayerNetId 0, SkinName "" and LeftUsedCount 2 produce just two bytes: header 0x18 for
        /// field 3 and the varint 0x02.
        /// </summary>
        private static void Write(ThrowingObjectInfo obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(ThrowingObjectInfo))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ThrowingObjectInfo), obj.GetType());
            }
            // Unsigned, so ids above int.MaxValue are written as varints of at most five bytes,
            // without the ten-byte negative form that int32 fields use.
            uint playerNetId = obj.PlayerNetId;
            if (playerNetId != 0U)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerNetId, writer);
            }
            string skinName = obj.SkinName;
            // Same null-or-empty skip as in the create-info writer; here the name is field 2, with
            // header 0x12.
            if (skinName != null && skinName != "")
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(skinName, writer);
            }
            int leftUsedCount = obj.LeftUsedCount;
            if (leftUsedCount != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(leftUsedCount, writer);
            }
            // Appended last, after the known fields, so any preserved unknown data follows them on
            // the wire.
            ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Mirrors the writer for field numbers 1 to 3. An obj passed in is merged into, and a null
        /// obj yields a new instance even for empty input.
        /// </summary>
        private static ThrowingObjectInfo Read(ThrowingObjectInfo obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectInfo throwingObjectInfo = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo, reader);
                                obj = throwingObjectInfo;
                            }
                            // Read as an unsigned varint, matching WriteUInt32 for field 1.
                            uint playerNetId = reader.ReadUInt32();
                            obj.PlayerNetId = playerNetId;
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectInfo throwingObjectInfo2 = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo2, reader);
                                obj = throwingObjectInfo2;
                            }
                            // ReadString followed by a conditional overwrite, as in the
                            // create-info reader.
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                obj.SkinName = text;
                            }
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectInfo throwingObjectInfo3 = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo3, reader);
                                obj = throwingObjectInfo3;
                            }
                            int leftUsedCount = reader.ReadInt32();
                            obj.LeftUsedCount = leftUsedCount;
                            break;
                        }

                    default:
                        {
                            if (obj == null)
                            {
                                ThrowingObjectInfo throwingObjectInfo4 = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo4, reader);
                                obj = throwingObjectInfo4;
                            }
                            // Unknown fields, including any written by a newer layout, are kept
                            // here.
                            reader.AppendExtensionData(obj);
                            break;
                        }
                }
            }
            if (obj == null)
            {
                ThrowingObjectInfo throwingObjectInfo5 = new ThrowingObjectInfo();
                ProtoReader.NoteObject(throwingObjectInfo5, reader);
                obj = throwingObjectInfo5;
            }
            return obj;
        }

        /// <summary>
        /// Writes the three ProtoVector2 members as nested messages and the action as a mapped enum
        /// number. A null vector is omitted entirely rather than written as an empty message.
        /// </summary>
        private static void Write(TransportMessage obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(TransportMessage))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TransportMessage), obj.GetType());
            }
            ProtoVector2 position = obj.Position;
            if (position != null)
            {
                // The header announces a length-delimited field. StartSubItem reserves room for
                // the length and EndSubItem fills it in once the nested writer has finished, so
                // the three calls must stay in this order and be paired by their token.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(position, writer);
                // Resolves to the ProtoVector2 overload of this class, which writes the vector's
                // own fields inside the sub-item.
                MyProtobufSerializer.Write(position, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            TransportMessage.Action transAction = obj.TransAction;
            // Move is treated as the default and omitted from the wire, so only Stop and Start
            // produce field 2.
            if (transAction != TransportMessage.Action.Move)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                // Members are mapped explicitly, Move to 1, Stop to 2 and Start to 3, independent
                // of their numeric values in the C# enum. An Action value outside these three
                // throws rather than being written.
                switch (transAction)
                {
                    case TransportMessage.Action.Move:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case TransportMessage.Action.Stop:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case TransportMessage.Action.Start:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, transAction);
                        break;
                }
            }
            // Field 3 follows the same nested pattern as Position, and fields reach the wire in
            // field-number order 1 to 4.
            ProtoVector2 moveDir = obj.MoveDir;
            if (moveDir != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoBuf.SubItemToken token2 = ProtoWriter.StartSubItem(moveDir, writer);
                MyProtobufSerializer.Write(moveDir, writer);
                ProtoWriter.EndSubItem(token2, writer);
            }
            ProtoVector2 moveBeginPos = obj.MoveBeginPos;
            if (moveBeginPos != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoBuf.SubItemToken token3 = ProtoWriter.StartSubItem(moveBeginPos, writer);
                MyProtobufSerializer.Write(moveBeginPos, writer);
                ProtoWriter.EndSubItem(token3, writer);
            }
            ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Merges wire data into obj or into a lazily created instance. Nested vectors are merged
        /// into the existing ones rather than replaced outright.
        /// </summary>
        private static TransportMessage Read(TransportMessage obj, ProtoReader reader)
        {
            // Holds the mapped action between reading the number and assigning the property. It is
            // declared outside the loop and overwritten by each field 2 that appears.
            TransportMessage.Action action = default(TransportMessage.Action);
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                TransportMessage transportMessage = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage, reader);
                                obj = transportMessage;
                            }
                            // Passes the current Position into the nested Read, so partial vector
                            // data merges with existing values instead of starting from a blank
                            // vector.
                            ProtoVector2 position = obj.Position;
                            // Enters the length-delimited vector. The nested Read's header loop
                            // stops at its end, and EndSubItem then returns the reader to the
                            // outer message.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            ProtoVector2 position2 = MyProtobufSerializer.Read(position, reader);
                            ProtoReader.EndSubItem(token, reader);
                            // Only a non-null result replaces the property, so a null return keeps
                            // the existing reference.
                            if (position2 != null)
                            {
                                obj.Position = position2;
                            }
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                TransportMessage transportMessage2 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage2, reader);
                                obj = transportMessage2;
                            }
                            // Wire numbers 1, 2 and 3 map back to Move, Stop and Start; for
                            // example, a wire value 2 sets TransAction to Stop. Any other number,
                            // such as 0 or 4, goes to ThrowEnumException.
                            int num2 = reader.ReadInt32();
                            switch (num2)
                            {
                                case 1:
                                    action = TransportMessage.Action.Move;
                                    break;
                                case 2:
                                    action = TransportMessage.Action.Stop;
                                    break;
                                case 3:
                                    action = TransportMessage.Action.Start;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(TransportMessage.Action), num2);
                                    break;
                            }
                            // When field 2 is absent from the message this line is never reached,
                            // and TransAction keeps the value the object already had.
                            obj.TransAction = action;
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                TransportMessage transportMessage3 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage3, reader);
                                obj = transportMessage3;
                            }
                            // Field 3 is read with the same open, merge and close sequence as
                            // Position.
                            ProtoVector2 moveDir = obj.MoveDir;
                            SubItemToken token2 = ProtoReader.StartSubItem(reader);
                            ProtoVector2 moveDir2 = MyProtobufSerializer.Read(moveDir, reader);
                            ProtoReader.EndSubItem(token2, reader);
                            if (moveDir2 != null)
                            {
                                obj.MoveDir = moveDir2;
                            }
                            break;
                        }

                    case 4:
                        {
                            if (obj == null)
                            {
                                TransportMessage transportMessage4 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage4, reader);
                                obj = transportMessage4;
                            }
                            // Field 4 follows the same pattern as Position and MoveDir.
                            ProtoVector2 moveBeginPos = obj.MoveBeginPos;
                            SubItemToken token3 = ProtoReader.StartSubItem(reader);
                            ProtoVector2 moveBeginPos2 = MyProtobufSerializer.Read(moveBeginPos, reader);
                            ProtoReader.EndSubItem(token3, reader);
                            if (moveBeginPos2 != null)
                            {
                                obj.MoveBeginPos = moveBeginPos2;
                            }
                            break;
                        }

                    default:
                        {
                            if (obj == null)
                            {
                                TransportMessage transportMessage5 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage5, reader);
                                obj = transportMessage5;
                            }
                            // Fields other than 1 to 4 are kept as extension data.
                            reader.AppendExtensionData(obj);
                            break;
                        }
                }
            }
            if (obj == null)
            {
                TransportMessage transportMessage6 = new TransportMessage();
                ProtoReader.NoteObject(transportMessage6, reader);
                obj = transportMessage6;
            }
            return obj;
        }

        /// <summary>
        /// Writes the action as a standalone value under field 1 using the same 1, 2, 3 mapping as
        /// the TransportMessage writer. Unlike that writer, it writes Move explicitly instead of
        /// skipping it.
        /// </summary>
        private static void Write(TransportMessage.Action obj, ProtoWriter writer)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            if (obj != TransportMessage.Action.Move)
            {
                if (obj != TransportMessage.Action.Stop)
                {
                    if (obj != TransportMessage.Action.Start)
                    {
                        // Unmapped values raise through the writer, and the return stops any
                        // further write.
                        ProtoWriter.ThrowEnumException(writer, obj);
                        return;
                    }
                    // Start maps to 3, and control then leaves through the end of the method.
                    ProtoWriter.WriteInt32(3, writer);
                }
                else
                {
                    ProtoWriter.WriteInt32(2, writer);
                    return;
                }
            }
            else
            {
                ProtoWriter.WriteInt32(1, writer);
            }
        }

        /// <summary>
        /// Reads a bare varint with no field header. The incoming obj is overwritten, so the result
        /// depends only on the wire value. Values other than 1 to 3 throw.
        /// </summary>
        private static TransportMessage.Action Read(TransportMessage.Action obj, ProtoReader reader)
        {
            int num;
            if ((num = reader.ReadInt32()) != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        // The return after the throw call only meets the compiler's need for a
                        // value on every path.
                        reader.ThrowEnumException(typeof(TransportMessage.Action), num);
                        return default(TransportMessage.Action);
                    }
                    obj = TransportMessage.Action.Start;
                }
                else
                {
                    obj = TransportMessage.Action.Stop;
                }
            }
            else
            {
                obj = TransportMessage.Action.Move;
            }
            return obj;
        }

        /// <summary>
        /// Writes score, reason and player id with the usual default skipping; the reason Score is
        /// the omitted default.
        /// </summary>
        private static void Write(UpdateScoreRsp obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(UpdateScoreRsp))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(UpdateScoreRsp), obj.GetType());
            }
            int score = obj.Score;
            // Negative scores are still written: -1 is not zero, so it is emitted as a ten-byte
            // int32 varint.
            if (score != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(score, writer);
            }
            UpdateScoreRsp.ScoreReason reason = obj.Reason;
            // Score maps to 1 and is skipped as the default, while Level, Cloth, PlayerDied and
            // EnemyDied are written as 2 to 5.
            if (reason != UpdateScoreRsp.ScoreReason.Score)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                switch (reason)
                {
                    case UpdateScoreRsp.ScoreReason.Score:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case UpdateScoreRsp.ScoreReason.Level:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case UpdateScoreRsp.ScoreReason.Cloth:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    case UpdateScoreRsp.ScoreReason.PlayerDied:
                        ProtoWriter.WriteInt32(4, writer);
                        break;
                    case UpdateScoreRsp.ScoreReason.EnemyDied:
                        ProtoWriter.WriteInt32(5, writer);
                        break;
                    default:
                        // A ScoreReason value outside the five named members throws instead of
                        // being written.
                        ProtoWriter.ThrowEnumException(writer, reason);
                        break;
                }
            }
            // Field 3 is an unsigned varint, and 0 is omitted.
            uint playerNetId = obj.PlayerNetId;
            if (playerNetId != 0U)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerNetId, writer);
            }
            ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Merges fields 1 to 3 into obj or a new instance, and unknown field numbers go to
        /// extension data.
        /// </summary>
        private static UpdateScoreRsp Read(UpdateScoreRsp obj, ProtoReader reader)
        {
            // Holds the reason between reading and assigning, in the same way as the action local
            // in the TransportMessage reader.
            UpdateScoreRsp.ScoreReason scoreReason = default(UpdateScoreRsp.ScoreReason);
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                UpdateScoreRsp updateScoreRsp = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp, reader);
                                obj = updateScoreRsp;
                            }
                            int score = reader.ReadInt32();
                            obj.Score = score;
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                UpdateScoreRsp updateScoreRsp2 = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp2, reader);
                                obj = updateScoreRsp2;
                            }
                            // Maps 1 to 5 back to Score, Level, Cloth, PlayerDied and EnemyDied.
                            // For example, wire value 4 yields PlayerDied, while 6 throws.
                            int num2 = reader.ReadInt32();
                            switch (num2)
                            {
                                case 1:
                                    scoreReason = UpdateScoreRsp.ScoreReason.Score;
                                    break;
                                case 2:
                                    scoreReason = UpdateScoreRsp.ScoreReason.Level;
                                    break;
                                case 3:
                                    scoreReason = UpdateScoreRsp.ScoreReason.Cloth;
                                    break;
                                case 4:
                                    scoreReason = UpdateScoreRsp.ScoreReason.PlayerDied;
                                    break;
                                case 5:
                                    scoreReason = UpdateScoreRsp.ScoreReason.EnemyDied;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(UpdateScoreRsp.ScoreReason), num2);
                                    break;
                            }
                            // If field 2 never appears, Reason keeps whatever value the object
                            // already carried.
                            obj.Reason = scoreReason;
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                UpdateScoreRsp updateScoreRsp3 = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp3, reader);
                                obj = updateScoreRsp3;
                            }
                            // Read as unsigned to match WriteUInt32 in the writer.
                            uint playerNetId = reader.ReadUInt32();
                            obj.PlayerNetId = playerNetId;
                            break;
                        }

                    default:
                        {
                            if (obj == null)
                            {
                                UpdateScoreRsp updateScoreRsp4 = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp4, reader);
                                obj = updateScoreRsp4;
                            }
                            reader.AppendExtensionData(obj);
                            break;
                        }
                }
            }
            if (obj == null)
            {
                UpdateScoreRsp updateScoreRsp5 = new UpdateScoreRsp();
                ProtoReader.NoteObject(updateScoreRsp5, reader);
                obj = updateScoreRsp5;
            }
            return obj;
        }

        /// <summary>
        /// Writes a ScoreReason as a standalone value under field 1 with the 1 to 5 mapping. This
        /// includes Score, which the message writer omits.
        /// </summary>
        private static void Write(UpdateScoreRsp.ScoreReason obj, ProtoWriter writer)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            switch (obj)
            {
                case UpdateScoreRsp.ScoreReason.Score:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case UpdateScoreRsp.ScoreReason.Level:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case UpdateScoreRsp.ScoreReason.Cloth:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case UpdateScoreRsp.ScoreReason.PlayerDied:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case UpdateScoreRsp.ScoreReason.EnemyDied:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                default:
                    // Out-of-range values throw through the writer instead of writing a number.
                    ProtoWriter.ThrowEnumException(writer, obj);
                    break;
            }
        }

        /// <summary>
        /// The incoming obj is not used. Values other than 1 to 5 throw.
        /// </summary>
        private static UpdateScoreRsp.ScoreReason Read(UpdateScoreRsp.ScoreReason obj, ProtoReader reader)
        {
            int num;
            UpdateScoreRsp.ScoreReason scoreReason;
            if ((num = reader.ReadInt32()) != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                // The return value after the throw exists only to satisfy the
                                // compiler.
                                reader.ThrowEnumException(typeof(UpdateScoreRsp.ScoreReason), num);
                                return default(UpdateScoreRsp.ScoreReason);
                            }
                            scoreReason = UpdateScoreRsp.ScoreReason.EnemyDied;
                        }
                        else
                        {
                            scoreReason = UpdateScoreRsp.ScoreReason.PlayerDied;
                        }
                    }
                    else
                    {
                        scoreReason = UpdateScoreRsp.ScoreReason.Cloth;
                    }
                }
                else
                {
                    scoreReason = UpdateScoreRsp.ScoreReason.Level;
                }
            }
            else
            {
                scoreReason = UpdateScoreRsp.ScoreReason.Score;
            }
            return scoreReason;
        }

        /// <summary>
        /// Writes two integers and a repeated integer list. The list is written unpacked, one
        /// field-3 header per element, so a list of [7, 7] becomes 0x18 0x07 0x18 0x07 and
        /// duplicates are kept.
        /// </summary>
        private static void Write(UpgradeInfo obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(UpgradeInfo))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(UpgradeInfo), obj.GetType());
            }
            int errorCode = obj.ErrorCode;
            if (errorCode != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(errorCode, writer);
            }
            int upgradePointNum = obj.UpgradePointNum;
            if (upgradePointNum != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(upgradePointNum, writer);
            }
            List<int> upgradeId = obj.UpgradeId;
            // A null list and an empty list both write nothing for field 3, so the two cannot be
            // told apart after reading.
            if (upgradeId != null)
            {
                List<int> list = upgradeId;
                int num = 0;
                // Elements reach the wire in list order, which the reader reproduces by appending.
                while (num < list.Count)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(list[num], writer);
                    num++;
                }
            }
            ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Merges into obj or a new instance; field 3 accepts both the packed and the unpacked
        /// repeated form.
        /// </summary>
        private static UpgradeInfo Read(UpgradeInfo obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                UpgradeInfo upgradeInfo = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo, reader);
                                obj = upgradeInfo;
                            }
                            int errorCode = reader.ReadInt32();
                            obj.ErrorCode = errorCode;
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                UpgradeInfo upgradeInfo2 = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo2, reader);
                                obj = upgradeInfo2;
                            }
                            int upgradePointNum = reader.ReadInt32();
                            obj.UpgradePointNum = upgradePointNum;
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                UpgradeInfo upgradeInfo3 = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo3, reader);
                                obj = upgradeInfo3;
                            }
                            // Values are appended after any elements already in the object's list
                            // rather than replacing them.
                            List<int> upgradeId = obj.UpgradeId;
                            if (upgradeId == null)
                            {
                                upgradeId = new List<int>();
                            }
                            // A length-delimited field 3 is the packed form: one length prefix
                            // followed by consecutive varints, read until the sub-item runs out.
                            // Any other wire type is treated as a single unpacked element.
                            if (reader.WireType == WireType.String)
                            {
                                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                                for (;;)
                                {
                                    // HasSubValue reports whether the packed block still holds
                                    // data, and turns false once its length is used up.
                                    if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                                    {
                                        break;
                                    }
                                    upgradeId.Add(reader.ReadInt32());
                                }
                                ProtoReader.EndSubItem(token, reader);
                            }
                            else
                            {
                                // Reads one element, then TryReadFieldHeader consumes the next
                                // header only if it is field 3 again. A run of unpacked entries is
                                // therefore read here in one go, and any other header is left for
                                // the outer loop.
                                do
                                {
                                    upgradeId.Add(reader.ReadInt32());
                                }
                                while (reader.TryReadFieldHeader(num));
                            }
                            break;
                        }

                    default:
                        {
                            if (obj == null)
                            {
                                UpgradeInfo upgradeInfo4 = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo4, reader);
                                obj = upgradeInfo4;
                            }
                            // Unrecognised fields go to extension data.
                            reader.AppendExtensionData(obj);
                            break;
                        }
                }
            }
            if (obj == null)
            {
                UpgradeInfo upgradeInfo5 = new UpgradeInfo();
                ProtoReader.NoteObject(upgradeInfo5, reader);
                obj = upgradeInfo5;
            }
            return obj;
        }

        /// <summary>
        /// Writes a single optional field; a zero rune item id produces no bytes other than
        /// extension data.
        /// </summary>
        private static void Write(UseRuneSkillReq obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(UseRuneSkillReq))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(UseRuneSkillReq), obj.GetType());
            }
            int runeItemId = obj.RuneItemId;
            if (runeItemId != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(runeItemId, writer);
            }
            ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// With only one known field, an if replaces the switch: field 1 sets RuneItemId, and every
        /// other number is stored as extension data. Empty input still returns a new instance.
        /// </summary>
        private static UseRuneSkillReq Read(UseRuneSkillReq obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num != 1)
                {
                    if (obj == null)
                    {
                        UseRuneSkillReq useRuneSkillReq = new UseRuneSkillReq();
                        ProtoReader.NoteObject(useRuneSkillReq, reader);
                        obj = useRuneSkillReq;
                    }
                    reader.AppendExtensionData(obj);
                }
                else
                {
                    if (obj == null)
                    {
                        UseRuneSkillReq useRuneSkillReq2 = new UseRuneSkillReq();
                        ProtoReader.NoteObject(useRuneSkillReq2, reader);
                        obj = useRuneSkillReq2;
                    }
                    int runeItemId = reader.ReadInt32();
                    // A repeated field 1 overwrites, so the last value wins.
                    obj.RuneItemId = runeItemId;
                }
            }
            if (obj == null)
            {
                UseRuneSkillReq useRuneSkillReq3 = new UseRuneSkillReq();
                ProtoReader.NoteObject(useRuneSkillReq3, reader);
                obj = useRuneSkillReq3;
            }
            return obj;
        }

        /// <summary>
        /// Returns the key recorded in knownTypes for type, or -1, which tells TypeModel that this
        /// model does not handle the type.
        /// </summary>
        protected override int GetKeyImpl(Type type)
        {
            int result;
            // knownTypes is accessed through the class name, so one lookup table serves every
            // instance of this model.
            if (MyProtobufSerializer.knownTypes.TryGetValue(type, out result))
            {
                return result;
            }
            return -1;
        }
    }
}

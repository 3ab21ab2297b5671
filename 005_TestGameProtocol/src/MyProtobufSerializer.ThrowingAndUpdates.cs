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
        /// Writes fields 1 to 6 in ascending order, skipping any field that holds its default
        /// value.
        /// </summary>
        private static void Write(ThrowingObjectCreateInfoProto a, ProtoWriter b)
        {
            // Only the exact type is accepted. Members a subclass adds would not be written, so
            // the write fails with ThrowUnexpectedSubtype.
            bool flag = a.GetType() != typeof(ThrowingObjectCreateInfoProto);
            if (flag)
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ThrowingObjectCreateInfoProto), a.GetType());
            }
            string skinName = a.SkinName;
            // Null and empty strings are both omitted, so a receiver sees an absent field and
            // cannot tell which was sent.
            bool flag2 = skinName != null && skinName != "";
            if (flag2)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                ProtoWriter.WriteString(skinName, b);
            }
            int onHandPosition = a.OnHandPosition;
            // Zero is the protobuf default and is skipped. The reader leaves OnHandPosition
            // unchanged when the field is absent. The other numeric fields follow the same rule.
            bool flag3 = onHandPosition != 0;
            if (flag3)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteInt32(onHandPosition, b);
            }
            bool isContainRune = a.IsContainRune;
            // False is never written, so only true reaches the wire.
            if (isContainRune)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                ProtoWriter.WriteBoolean(isContainRune, b);
            }
            float objectScale = a.ObjectScale;
            // -0f compares equal to 0f and is skipped, so a negative zero loses its sign. NaN
            // compares unequal and is written.
            bool flag4 = objectScale != 0f;
            if (flag4)
            {
                // Fixed32 always takes four bytes, whatever the value, unlike the varint fields.
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, b);
                ProtoWriter.WriteSingle(objectScale, b);
            }
            int leftCount = a.LeftCount;
            bool flag5 = leftCount != 0;
            if (flag5)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
                ProtoWriter.WriteInt32(leftCount, b);
            }
            int itemId = a.ItemId;
            bool flag6 = itemId != 0;
            if (flag6)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
                ProtoWriter.WriteInt32(itemId, b);
            }
            // Unknown fields collected on read are written back after the known ones. A message
            // passing through this code therefore keeps fields it does not understand.
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// When a is not null, wire fields are merged over its current values. Otherwise an
        /// instance is created when the first field arrives. The result is never null, even for an
        /// empty message.
        /// </summary>
        private static ThrowingObjectCreateInfoProto Read(ThrowingObjectCreateInfoProto a, ProtoReader b)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the message or sub-message, which ends the
            // loop.
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            bool flag = a == null;
                            if (flag)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto = new ThrowingObjectCreateInfoProto();
                                // NoteObject registers the new instance with the reader before its
                                // fields are filled, so the reader can track it as the object
                                // being built.
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto, b);
                                a = throwingObjectCreateInfoProto;
                            }
                            string text = b.ReadString();
                            // A null string is not assigned, so the previous SkinName stays.
                            bool flag2 = text != null;
                            if (flag2)
                            {
                                a.SkinName = text;
                            }
                            break;
                        }

                    case 2:
                        {
                            bool flag3 = a == null;
                            if (flag3)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto2 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto2, b);
                                a = throwingObjectCreateInfoProto2;
                            }
                            int onHandPosition = b.ReadInt32();
                            a.OnHandPosition = onHandPosition;
                            break;
                        }

                    case 3:
                        {
                            bool flag4 = a == null;
                            if (flag4)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto3 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto3, b);
                                a = throwingObjectCreateInfoProto3;
                            }
                            bool isContainRune = b.ReadBoolean();
                            a.IsContainRune = isContainRune;
                            break;
                        }

                    case 4:
                        {
                            bool flag5 = a == null;
                            if (flag5)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto4 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto4, b);
                                a = throwingObjectCreateInfoProto4;
                            }
                            float objectScale = b.ReadSingle();
                            a.ObjectScale = objectScale;
                            break;
                        }

                    case 5:
                        {
                            bool flag6 = a == null;
                            if (flag6)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto5 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto5, b);
                                a = throwingObjectCreateInfoProto5;
                            }
                            int leftCount = b.ReadInt32();
                            a.LeftCount = leftCount;
                            break;
                        }

                    case 6:
                        {
                            bool flag7 = a == null;
                            if (flag7)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto6 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto6, b);
                                a = throwingObjectCreateInfoProto6;
                            }
                            int itemId = b.ReadInt32();
                            a.ItemId = itemId;
                            break;
                        }

                    // Field numbers other than 1 to 6 are kept as extension data instead of being
                    // discarded.
                    default:
                        {
                            bool flag8 = a == null;
                            if (flag8)
                            {
                                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto7 = new ThrowingObjectCreateInfoProto();
                                ProtoReader.NoteObject(throwingObjectCreateInfoProto7, b);
                                a = throwingObjectCreateInfoProto7;
                            }
                            b.AppendExtensionData(a);
                            break;
                        }
                }
            }
            // An empty message creates no object inside the loop, so one is made here and the
            // caller always gets a non-null result.
            bool flag9 = a == null;
            if (flag9)
            {
                ThrowingObjectCreateInfoProto throwingObjectCreateInfoProto8 = new ThrowingObjectCreateInfoProto();
                ProtoReader.NoteObject(throwingObjectCreateInfoProto8, b);
                a = throwingObjectCreateInfoProto8;
            }
            return a;
        }

        /// <summary>
        /// Writes fields 1 to 3 in ascending order, skipping any field that holds its default.
        /// </summary>
        private static void Write(ThrowingObjectInfo a, ProtoWriter b)
        {
            bool flag = a.GetType() != typeof(ThrowingObjectInfo);
            if (flag)
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ThrowingObjectInfo), a.GetType());
            }
            uint playerNetId = a.PlayerNetId;
            // A net id of 0 is not sent.
            bool flag2 = playerNetId != 0U;
            if (flag2)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteUInt32(playerNetId, b);
            }
            string skinName = a.SkinName;
            bool flag3 = skinName != null && skinName != "";
            if (flag3)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                ProtoWriter.WriteString(skinName, b);
            }
            int leftUsedCount = a.LeftUsedCount;
            bool flag4 = leftUsedCount != 0;
            if (flag4)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                ProtoWriter.WriteInt32(leftUsedCount, b);
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Same lazy creation and merge rules as the other readers. Unknown fields go to extension
        /// data.
        /// </summary>
        private static ThrowingObjectInfo Read(ThrowingObjectInfo a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            bool flag = a == null;
                            if (flag)
                            {
                                ThrowingObjectInfo throwingObjectInfo = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo, b);
                                a = throwingObjectInfo;
                            }
                            uint playerNetId = b.ReadUInt32();
                            a.PlayerNetId = playerNetId;
                            break;
                        }

                    case 2:
                        {
                            bool flag2 = a == null;
                            if (flag2)
                            {
                                ThrowingObjectInfo throwingObjectInfo2 = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo2, b);
                                a = throwingObjectInfo2;
                            }
                            string text = b.ReadString();
                            bool flag3 = text != null;
                            if (flag3)
                            {
                                a.SkinName = text;
                            }
                            break;
                        }

                    case 3:
                        {
                            bool flag4 = a == null;
                            if (flag4)
                            {
                                ThrowingObjectInfo throwingObjectInfo3 = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo3, b);
                                a = throwingObjectInfo3;
                            }
                            int leftUsedCount = b.ReadInt32();
                            a.LeftUsedCount = leftUsedCount;
                            break;
                        }

                    default:
                        {
                            bool flag5 = a == null;
                            if (flag5)
                            {
                                ThrowingObjectInfo throwingObjectInfo4 = new ThrowingObjectInfo();
                                ProtoReader.NoteObject(throwingObjectInfo4, b);
                                a = throwingObjectInfo4;
                            }
                            b.AppendExtensionData(a);
                            break;
                        }
                }
            }
            bool flag6 = a == null;
            if (flag6)
            {
                ThrowingObjectInfo throwingObjectInfo5 = new ThrowingObjectInfo();
                ProtoReader.NoteObject(throwingObjectInfo5, b);
                a = throwingObjectInfo5;
            }
            return a;
        }

        /// <summary>
        /// Writes Position, the action, MoveDir and MoveBeginPos as fields 1 to 4. The three
        /// vectors are nested messages and are omitted when null.
        /// </summary>
        private static void Write(TransportMessage a, ProtoWriter b)
        {
            bool flag = a.GetType() != typeof(TransportMessage);
            if (flag)
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TransportMessage), a.GetType());
            }
            ProtoVector2 position = a.Position;
            bool flag2 = position != null;
            if (flag2)
            {
                // Length-delimited. StartSubItem opens the nested record and EndSubItem closes it
                // with its length, so the two calls must stay paired around the nested Write.
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(position, b);
                MyProtobufSerializer.Write(position, b);
                ProtoWriter.EndSubItem(token, b);
            }
            TransportMessage.Action transAction = a.TransAction;
            // Move is the default and is not written here. A reader that sees no field 2 leaves
            // TransAction as the target object already had it, so Move comes back only if that is
            // the value the target holds.
            bool flag4 = transAction != TransportMessage.Action.Move;
            if (flag4)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                // Wire numbers 1 to 3 are tied to the named members here, not to the enum's
                // underlying values, so reordering the members keeps the wire form. A new member
                // needs a case in this switch, in the Read switch and in the standalone Action
                // methods, or it throws.
                switch (transAction)
                {
                    case TransportMessage.Action.Move:
                        ProtoWriter.WriteInt32(1, b);
                        break;
                    case TransportMessage.Action.Stop:
                        ProtoWriter.WriteInt32(2, b);
                        break;
                    case TransportMessage.Action.Start:
                        ProtoWriter.WriteInt32(3, b);
                        break;
                    default:
                        // ThrowEnumException throws, so an unmapped value ends the write after the
                        // header for field 2 has already gone out.
                        ProtoWriter.ThrowEnumException(b, transAction);
                        break;
                }
            }
            ProtoVector2 moveDir = a.MoveDir;
            bool flag5 = moveDir != null;
            if (flag5)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                ProtoBuf.SubItemToken token2 = ProtoWriter.StartSubItem(moveDir, b);
                MyProtobufSerializer.Write(moveDir, b);
                ProtoWriter.EndSubItem(token2, b);
            }
            ProtoVector2 moveBeginPos = a.MoveBeginPos;
            bool flag6 = moveBeginPos != null;
            if (flag6)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                ProtoBuf.SubItemToken token3 = ProtoWriter.StartSubItem(moveBeginPos, b);
                MyProtobufSerializer.Write(moveBeginPos, b);
                ProtoWriter.EndSubItem(token3, b);
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        private static TransportMessage Read(TransportMessage a, ProtoReader b)
        {
            // Holds the decoded enum between the switch and the assignment. Every branch either
            // sets it or throws first.
            TransportMessage.Action action = default(TransportMessage.Action);
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            bool flag = a == null;
                            if (flag)
                            {
                                TransportMessage transportMessage = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage, b);
                                a = transportMessage;
                            }
                            // The current Position is passed in, so a repeated field 1 merges into
                            // the existing object instead of replacing it. This follows the
                            // protobuf merge rule for embedded messages.
                            ProtoVector2 position = a.Position;
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            ProtoVector2 position2 = MyProtobufSerializer.Read(position, b);
                            ProtoReader.EndSubItem(token, b);
                            // A null result leaves the property as it was.
                            bool flag2 = position2 != null;
                            if (flag2)
                            {
                                a.Position = position2;
                            }
                            break;
                        }

                    case 2:
                        {
                            bool flag3 = a == null;
                            if (flag3)
                            {
                                TransportMessage transportMessage2 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage2, b);
                                a = transportMessage2;
                            }
                            int num2 = b.ReadInt32();
                            // Wire values outside 1 to 3 throw instead of being kept as unknown
                            // data.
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
                                    b.ThrowEnumException(typeof(TransportMessage.Action), num2);
                                    break;
                            }
                            a.TransAction = action;
                            break;
                        }

                    case 3:
                        {
                            bool flag4 = a == null;
                            if (flag4)
                            {
                                TransportMessage transportMessage3 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage3, b);
                                a = transportMessage3;
                            }
                            ProtoVector2 moveDir = a.MoveDir;
                            SubItemToken token2 = ProtoReader.StartSubItem(b);
                            ProtoVector2 moveDir2 = MyProtobufSerializer.Read(moveDir, b);
                            ProtoReader.EndSubItem(token2, b);
                            bool flag5 = moveDir2 != null;
                            if (flag5)
                            {
                                a.MoveDir = moveDir2;
                            }
                            break;
                        }

                    case 4:
                        {
                            bool flag6 = a == null;
                            if (flag6)
                            {
                                TransportMessage transportMessage4 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage4, b);
                                a = transportMessage4;
                            }
                            ProtoVector2 moveBeginPos = a.MoveBeginPos;
                            SubItemToken token3 = ProtoReader.StartSubItem(b);
                            ProtoVector2 moveBeginPos2 = MyProtobufSerializer.Read(moveBeginPos, b);
                            ProtoReader.EndSubItem(token3, b);
                            bool flag7 = moveBeginPos2 != null;
                            if (flag7)
                            {
                                a.MoveBeginPos = moveBeginPos2;
                            }
                            break;
                        }

                    default:
                        {
                            bool flag8 = a == null;
                            if (flag8)
                            {
                                TransportMessage transportMessage5 = new TransportMessage();
                                ProtoReader.NoteObject(transportMessage5, b);
                                a = transportMessage5;
                            }
                            b.AppendExtensionData(a);
                            break;
                        }
                }
            }
            bool flag9 = a == null;
            if (flag9)
            {
                TransportMessage transportMessage6 = new TransportMessage();
                ProtoReader.NoteObject(transportMessage6, b);
                a = transportMessage6;
            }
            return a;
        }

        /// <summary>
        /// Writes the enum alone as field 1, using the same 1 to 3 mapping as field 2 of
        /// TransportMessage. Unlike the message writer, this also writes Move.
        /// </summary>
        private static void Write(TransportMessage.Action a, ProtoWriter b)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            if (a != TransportMessage.Action.Move)
            {
                if (a != TransportMessage.Action.Stop)
                {
                    if (a != TransportMessage.Action.Start)
                    {
                        ProtoWriter.ThrowEnumException(b, a);
                        return;
                    }
                    ProtoWriter.WriteInt32(3, b);
                }
                else
                {
                    ProtoWriter.WriteInt32(2, b);
                    return;
                }
            }
            else
            {
                ProtoWriter.WriteInt32(1, b);
            }
        }

        /// <summary>
        /// Reads a bare varint with no field header. The incoming a is overwritten, so the result
        /// depends only on the wire value. Values other than 1 to 3 throw.
        /// </summary>
        private static TransportMessage.Action Read(TransportMessage.Action a, ProtoReader b)
        {
            int num;
            if ((num = b.ReadInt32()) != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        b.ThrowEnumException(typeof(TransportMessage.Action), num);
                        return default(TransportMessage.Action);
                    }
                    a = TransportMessage.Action.Start;
                }
                else
                {
                    a = TransportMessage.Action.Stop;
                }
            }
            else
            {
                a = TransportMessage.Action.Move;
            }
            return a;
        }

        /// <summary>
        /// Writes Score, Reason and PlayerNetId as fields 1 to 3, each skipped at its default.
        /// </summary>
        private static void Write(UpdateScoreRsp a, ProtoWriter b)
        {
            bool flag = a.GetType() != typeof(UpdateScoreRsp);
            if (flag)
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(UpdateScoreRsp), a.GetType());
            }
            int score = a.Score;
            bool flag2 = score != 0;
            if (flag2)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(score, b);
            }
            UpdateScoreRsp.ScoreReason reason = a.Reason;
            // Score is the default reason and is omitted. A receiver keeps whatever reason the
            // target already holds.
            bool flag3 = reason != UpdateScoreRsp.ScoreReason.Score;
            if (flag3)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                // Wire numbers 1 to 5 are tied to the named members. A new member needs a case
                // here, in the Read switch and in the standalone ScoreReason methods.
                switch (reason)
                {
                    case UpdateScoreRsp.ScoreReason.Score:
                        ProtoWriter.WriteInt32(1, b);
                        break;
                    case UpdateScoreRsp.ScoreReason.Level:
                        ProtoWriter.WriteInt32(2, b);
                        break;
                    case UpdateScoreRsp.ScoreReason.Cloth:
                        ProtoWriter.WriteInt32(3, b);
                        break;
                    case UpdateScoreRsp.ScoreReason.PlayerDied:
                        ProtoWriter.WriteInt32(4, b);
                        break;
                    case UpdateScoreRsp.ScoreReason.EnemyDied:
                        ProtoWriter.WriteInt32(5, b);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(b, reason);
                        break;
                }
            }
            uint playerNetId = a.PlayerNetId;
            bool flag4 = playerNetId != 0U;
            if (flag4)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                ProtoWriter.WriteUInt32(playerNetId, b);
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        private static UpdateScoreRsp Read(UpdateScoreRsp a, ProtoReader b)
        {
            UpdateScoreRsp.ScoreReason scoreReason = default(UpdateScoreRsp.ScoreReason);
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            bool flag = a == null;
                            if (flag)
                            {
                                UpdateScoreRsp updateScoreRsp = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp, b);
                                a = updateScoreRsp;
                            }
                            int score = b.ReadInt32();
                            a.Score = score;
                            break;
                        }

                    case 2:
                        {
                            bool flag2 = a == null;
                            if (flag2)
                            {
                                UpdateScoreRsp updateScoreRsp2 = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp2, b);
                                a = updateScoreRsp2;
                            }
                            // Values outside 1 to 5 throw, so an unrecognised reason fails the
                            // whole read instead of being preserved.
                            int num2 = b.ReadInt32();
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
                                    b.ThrowEnumException(typeof(UpdateScoreRsp.ScoreReason), num2);
                                    break;
                            }
                            a.Reason = scoreReason;
                            break;
                        }

                    case 3:
                        {
                            bool flag3 = a == null;
                            if (flag3)
                            {
                                UpdateScoreRsp updateScoreRsp3 = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp3, b);
                                a = updateScoreRsp3;
                            }
                            uint playerNetId = b.ReadUInt32();
                            a.PlayerNetId = playerNetId;
                            break;
                        }

                    default:
                        {
                            bool flag4 = a == null;
                            if (flag4)
                            {
                                UpdateScoreRsp updateScoreRsp4 = new UpdateScoreRsp();
                                ProtoReader.NoteObject(updateScoreRsp4, b);
                                a = updateScoreRsp4;
                            }
                            b.AppendExtensionData(a);
                            break;
                        }
                }
            }
            bool flag5 = a == null;
            if (flag5)
            {
                UpdateScoreRsp updateScoreRsp5 = new UpdateScoreRsp();
                ProtoReader.NoteObject(updateScoreRsp5, b);
                a = updateScoreRsp5;
            }
            return a;
        }

        /// <summary>
        /// Always writes field 1, including for Score, unlike the message writer.
        /// </summary>
        private static void Write(UpdateScoreRsp.ScoreReason a, ProtoWriter b)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case UpdateScoreRsp.ScoreReason.Score:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case UpdateScoreRsp.ScoreReason.Level:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case UpdateScoreRsp.ScoreReason.Cloth:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case UpdateScoreRsp.ScoreReason.PlayerDied:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case UpdateScoreRsp.ScoreReason.EnemyDied:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// The incoming a is not used. Values other than 1 to 5 throw.
        /// </summary>
        private static UpdateScoreRsp.ScoreReason Read(UpdateScoreRsp.ScoreReason a, ProtoReader b)
        {
            int num;
            UpdateScoreRsp.ScoreReason scoreReason;
            if ((num = b.ReadInt32()) != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                b.ThrowEnumException(typeof(UpdateScoreRsp.ScoreReason), num);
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
        /// Writes ErrorCode and UpgradePointNum as fields 1 and 2, then each upgrade id as a
        /// repeated field 3.
        /// </summary>
        private static void Write(UpgradeInfo a, ProtoWriter b)
        {
            bool flag = a.GetType() != typeof(UpgradeInfo);
            if (flag)
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(UpgradeInfo), a.GetType());
            }
            int errorCode = a.ErrorCode;
            // A zero error code is omitted. For example, ErrorCode 0 with UpgradePointNum 2 writes
            // only 10 02.
            bool flag2 = errorCode != 0;
            if (flag2)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(errorCode, b);
            }
            int upgradePointNum = a.UpgradePointNum;
            bool flag3 = upgradePointNum != 0;
            if (flag3)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteInt32(upgradePointNum, b);
            }
            // Each element gets its own header: tag byte 0x18 for field 3 with varint wire type.
            // For example, [7, 300] becomes 18 07 18 AC 02. A null list and an empty list both
            // write nothing, so a reader cannot tell them apart.
            List<int> upgradeId = a.UpgradeId;
            bool flag4 = upgradeId != null;
            if (flag4)
            {
                List<int> list = upgradeId;
                int num = 0;
                while (num < list.Count)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                    // A negative id is sign-extended to ten varint bytes, as protobuf int32
                    // encoding requires.
                    ProtoWriter.WriteInt32(list[num], b);
                    num++;
                }
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        private static UpgradeInfo Read(UpgradeInfo a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            bool flag = a == null;
                            if (flag)
                            {
                                UpgradeInfo upgradeInfo = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo, b);
                                a = upgradeInfo;
                            }
                            int errorCode = b.ReadInt32();
                            a.ErrorCode = errorCode;
                            break;
                        }

                    case 2:
                        {
                            bool flag2 = a == null;
                            if (flag2)
                            {
                                UpgradeInfo upgradeInfo2 = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo2, b);
                                a = upgradeInfo2;
                            }
                            int upgradePointNum = b.ReadInt32();
                            a.UpgradePointNum = upgradePointNum;
                            break;
                        }

                    case 3:
                        {
                            bool flag3 = a == null;
                            if (flag3)
                            {
                                UpgradeInfo upgradeInfo3 = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo3, b);
                                a = upgradeInfo3;
                            }
                            // New values are added after any ids the list already holds, so
                            // reading into an existing object extends the list instead of
                            // replacing it.
                            List<int> upgradeId = a.UpgradeId;
                            bool flag4 = upgradeId == null;
                            if (flag4)
                            {
                                upgradeId = new List<int>();
                            }
                            // Field 3 is accepted in two encodings. In packed form, one
                            // length-delimited record holds all the values. In unpacked form, each
                            // value has its own header. Write only emits the unpacked form, but a
                            // peer may send either.
                            bool flag5 = b.WireType == WireType.String;
                            if (flag5)
                            {
                                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                                for (;;)
                                {
                                    bool flag6 = !ProtoReader.HasSubValue(WireType.Variant, b);
                                    if (flag6)
                                    {
                                        break;
                                    }
                                    upgradeId.Add(b.ReadInt32());
                                }
                                ProtoReader.EndSubItem(token, b);
                            }
                            else
                            {
                                // TryReadFieldHeader takes the next header only when it repeats
                                // field 3, so a run of unpacked values is read in one pass. A
                                // header with a different field number is left for the outer loop.
                                do
                                {
                                    upgradeId.Add(b.ReadInt32());
                                }
                                while (b.TryReadFieldHeader(num));
                            }
                            break;
                        }

                    default:
                        {
                            bool flag7 = a == null;
                            if (flag7)
                            {
                                UpgradeInfo upgradeInfo4 = new UpgradeInfo();
                                ProtoReader.NoteObject(upgradeInfo4, b);
                                a = upgradeInfo4;
                            }
                            b.AppendExtensionData(a);
                            break;
                        }
                }
            }
            bool flag8 = a == null;
            if (flag8)
            {
                UpgradeInfo upgradeInfo5 = new UpgradeInfo();
                ProtoReader.NoteObject(upgradeInfo5, b);
                a = upgradeInfo5;
            }
            return a;
        }

        private static void Write(UseRuneSkillReq a, ProtoWriter b)
        {
            bool flag = a.GetType() != typeof(UseRuneSkillReq);
            if (flag)
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(UseRuneSkillReq), a.GetType());
            }
            int runeItemId = a.RuneItemId;
            bool flag2 = runeItemId != 0;
            if (flag2)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(runeItemId, b);
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Only field 1 is known. Every other field number goes to extension data.
        /// </summary>
        private static UseRuneSkillReq Read(UseRuneSkillReq a, ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                // An if/else stands in for a switch with one case. The non-1 branch must keep the
                // same lazy creation as the others.
                if (num != 1)
                {
                    bool flag = a == null;
                    if (flag)
                    {
                        UseRuneSkillReq useRuneSkillReq = new UseRuneSkillReq();
                        ProtoReader.NoteObject(useRuneSkillReq, b);
                        a = useRuneSkillReq;
                    }
                    b.AppendExtensionData(a);
                }
                else
                {
                    bool flag2 = a == null;
                    if (flag2)
                    {
                        UseRuneSkillReq useRuneSkillReq2 = new UseRuneSkillReq();
                        ProtoReader.NoteObject(useRuneSkillReq2, b);
                        a = useRuneSkillReq2;
                    }
                    int runeItemId = b.ReadInt32();
                    a.RuneItemId = runeItemId;
                }
            }
            bool flag3 = a == null;
            if (flag3)
            {
                UseRuneSkillReq useRuneSkillReq3 = new UseRuneSkillReq();
                ProtoReader.NoteObject(useRuneSkillReq3, b);
                a = useRuneSkillReq3;
            }
            return a;
        }

        /// <summary>
        /// Returns the key recorded in knownTypes for p, or -1, which tells TypeModel that this
        /// model does not handle the type.
        /// </summary>
        protected override int GetKeyImpl(Type p)
        {
            int result;
            if (MyProtobufSerializer.knownTypes.TryGetValue(p, out result))
            {
                return result;
            }
            return -1;
        }
    }
}

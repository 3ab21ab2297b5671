/*
 * Hand-written protobuf-net serialization for a set of game protocol messages, placed on a
 * TypeModel subclass so each message type has its own Read and Write overload instead of relying
 * on reflection. Each Write walks its message's known fields in ascending field-number order and
 * skips any value equal to its default. Nested messages are written inside length-prefixed
 * sub-items, and any unknown fields kept from an earlier read are replayed last. Each Read loops
 * over field headers until the current message or sub-item ends, creates the target object only
 * when it first needs one, and stores unrecognised field numbers in the object's extension data.
 * Nested types are handled by the overloads calling one another between StartSubItem and
 * EndSubItem, so ProtoGameObject reaches ProtoTransform and ProtoTransform reaches ProtoVector2
 * this way.
 */
using System;
using System.Collections.Generic;

namespace TestGame.Protocol
{
    public sealed partial class MyProtobufSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Merges a PlayerRespawnRsp from the reader into obj, or into a new instance when obj is
        /// null, and returns it. The result is never null, because the check after the loop creates
        /// an empty message even when the stream has no fields. Fields may arrive in any order, and
        /// a repeated scalar field overwrites the earlier value, so the last occurrence wins.
        /// </summary>
        private static global::MeltaLin.Protocol.PlayerRespawnRsp Read(global::MeltaLin.Protocol.PlayerRespawnRsp obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader gives the next field number and returns zero or less once the
            // enclosing message or sub-item is exhausted, and that is the only way this loop
            // exits.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                global::ProtoBuf.SubItemToken subItemToken;
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            // The instance is built only when a field is actually seen. NoteObject
                            // registers it with the reader before any nested read runs.
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerRespawnRsp(), reader);
                        }
                        // Field 1 is a length-delimited nested message. StartSubItem limits the
                        // reader to its length prefix, so the nested Read loop stops at the end of
                        // the vector and does not consume the parent's remaining fields.
                        subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing the current RespawnPosition lets the nested Read merge into an
                        // existing vector rather than replace it, so a second field 1 changes only
                        // the coordinates it carries.
                        global::MeltaLin.Protocol.ProtoVector2 protoVector = Read(obj.RespawnPosition, reader);
                        // EndSubItem must be paired with the token from StartSubItem. It restores
                        // the parent's limit so the outer loop resumes right after the nested
                        // bytes.
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        global::MeltaLin.Protocol.ProtoVector2 protoVector2 = protoVector;
                        // The property is assigned only for a non-null result, and otherwise any
                        // existing value stays in place.
                        if (protoVector2 != null)
                        {
                            obj.RespawnPosition = protoVector2;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerRespawnRsp(), reader);
                        }
                        // ReadInt32 decodes according to the wire type of the header just read,
                        // which for this field is normally a varint.
                        obj.RespawnTime = reader.ReadInt32();
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerRespawnRsp(), reader);
                        }
                        subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // KillInfo follows the same bracket and merge pattern as field 1, reusing
                        // the single subItemToken variable, which is safe because each sub-item is
                        // closed before the next one opens.
                        global::MeltaLin.Protocol.PlayerKillInfo playerKillInfo = Read(obj.KillInfo, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        global::MeltaLin.Protocol.PlayerKillInfo playerKillInfo2 = playerKillInfo;
                        if (playerKillInfo2 != null)
                        {
                            obj.KillInfo = playerKillInfo2;
                        }
                        continue;
                }
                // Reached only for field numbers that no case handles, since every case ends with
                // continue.
                if (obj == null)
                {
                    global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerRespawnRsp(), reader);
                }
                // AppendExtensionData copies the unknown field into obj's extension store. A later
                // Write of the same object then emits it again, so fields this code does not know
                // survive a round trip.
                reader.AppendExtensionData(obj);
            }
            // An empty message, whether zero bytes or only an end marker, still yields a default
            // instance here.
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerRespawnRsp(), reader);
            }
            return obj;
        }

        /// <summary>
        /// Serializes a PlayerStateSyncProto field by field in ascending number order, skipping
        /// defaults. An instance whose numbers are all zero and whose references are null therefore
        /// writes nothing except its extension data.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.PlayerStateSyncProto obj, global::ProtoBuf.ProtoWriter writer)
        {
            // This method knows only the fields of this exact type, so a derived runtime type
            // would lose its extra members without notice. Such an object is rejected with an
            // exception instead.
            if (obj.GetType() != typeof(global::MeltaLin.Protocol.PlayerStateSyncProto))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.PlayerStateSyncProto), obj.GetType());
            }
            int currentState = obj.CurrentState;
            // Zero is the default and is not written, so a reader that misses field 1 leaves
            // CurrentState untouched when merging into an existing object. The tag is (1 << 3) | 0
            // = 0x08, so a CurrentState of 3 becomes the bytes 08 03.
            if (currentState != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(currentState, writer);
            }
            List<int> throwingObjectNetIdList = obj.ThrowingObjectNetIdList;
            if (throwingObjectNetIdList != null)
            {
                List<int> list = throwingObjectNetIdList;
                // The list is written unpacked, with each id getting its own field-2 varint
                // header. For example, ids [1, 300] become 10 01 10 AC 02, because the tag is (2
                // << 3) | 0 = 0x10 and 300 needs two varint bytes. A null list and an empty list
                // both emit nothing.
                foreach (int netId in list)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(netId, writer);
                }
            }
            List<global::MeltaLin.Protocol.BuffObjectProto> buffObjectList = obj.BuffObjectList;
            global::ProtoBuf.SubItemToken subItemToken;
            if (buffObjectList != null)
            {
                List<global::MeltaLin.Protocol.BuffObjectProto> buffObjects = buffObjectList;
                // Each buff object becomes its own field-3 length-delimited entry. StartSubItem
                // opens the length-prefixed body, the nested Write fills it, and EndSubItem
                // settles the length, so these three calls must stay in this order.
                foreach (global::MeltaLin.Protocol.BuffObjectProto buffObject in buffObjects)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(buffObject, writer);
                    Write(buffObject, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
                }
            }
            // Fields 4 through 7 follow one rule: plain int32 varints, written only when non-zero.
            int heartLeftCount = obj.HeartLeftCount;
            if (heartLeftCount != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(heartLeftCount, writer);
            }
            int heartMaxCount = obj.HeartMaxCount;
            if (heartMaxCount != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(heartMaxCount, writer);
            }
            int carryCount = obj.CarryCount;
            if (carryCount != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(carryCount, writer);
            }
            int carryMaxCount = obj.CarryMaxCount;
            if (carryMaxCount != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(carryMaxCount, writer);
            }
            float comboMaxTime = obj.ComboMaxTime;
            if (comboMaxTime != 0f)
            {
                // Floats use wire type Fixed32 and always take four bytes after the tag (8 << 3) |
                // 5 = 0x45. A value comparing equal to 0f is omitted, and that includes negative
                // zero.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(comboMaxTime, writer);
            }
            int comboCount = obj.ComboCount;
            if (comboCount != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(comboCount, writer);
            }
            float comboLeftTime = obj.ComboLeftTime;
            if (comboLeftTime != 0f)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(comboLeftTime, writer);
            }
            // Fields 11 through 14 repeat the int32 pattern, and each is skipped at zero.
            int curExp = obj.CurExp;
            if (curExp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(curExp, writer);
            }
            int maxExp = obj.MaxExp;
            if (maxExp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(maxExp, writer);
            }
            int level = obj.Level;
            if (level != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(level, writer);
            }
            int starNum = obj.StarNum;
            if (starNum != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(starNum, writer);
            }
            // RuneSkillListInfo is nested under field 15, whose tag (15 << 3) | 2 = 0x7A still
            // fits in one byte. It is skipped only for a null reference, so an empty non-null
            // instance without extension data still writes 7A 00.
            global::MeltaLin.Protocol.RuneSkillListInfo runeSkillListInfo = obj.RuneSkillListInfo;
            if (runeSkillListInfo != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
                subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(runeSkillListInfo, writer);
                Write(runeSkillListInfo, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            int viewSizeScale = obj.ViewSizeScale;
            if (viewSizeScale != 0)
            {
                // Field 16 is the first whose tag no longer fits in one byte: (16 << 3) | 0 = 128
                // is encoded as the varint 80 01.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(viewSizeScale, writer);
            }
            // Unknown fields kept from an earlier Read are appended after all known fields,
            // whatever their original position was.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Merges a PlayerStateSyncProto into obj or into an instance created on first need. Scalar
        /// fields are plain assignments, field 15 merges into the existing RuneSkillListInfo, and
        /// the two repeated fields 2 and 3 are each gathered in one pass over consecutive headers.
        /// </summary>
        private static global::MeltaLin.Protocol.PlayerStateSyncProto Read(global::MeltaLin.Protocol.PlayerStateSyncProto obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.CurrentState = reader.ReadInt32();
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        {
                          var list = obj.ThrowingObjectNetIdList;
                          if (list == null) list = new List<int>();
                          // Field 2 accepts both encodings of a repeated int. A String wire type
                          // means the packed form, one length-delimited block of varints, while a
                          // Variant wire type means one element per header.
                          if (reader.WireType == global::ProtoBuf.WireType.String) {
                            global::ProtoBuf.SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // HasSubValue stays true while bytes remain inside the packed block.
                            // For example, ids [1, 300] arrive as 12 03 01 AC 02 (tag (2 << 3) | 2
                            // = 0x12, then length 3), and this loop adds 1 and then 300.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
                              list.Add(reader.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                          } else {
                            // The unpacked form first reads the value whose header is already
                            // consumed. TryReadFieldHeader then consumes further headers only
                            // while they repeat field 2, so a run of field-2 entries is gathered
                            // here and any other field is left for the outer loop.
                            int fieldNumber2 = reader.FieldNumber;
                            do {
                              list.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(fieldNumber2));
                          }
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        {
                          var list = obj.BuffObjectList;
                          if (list == null) list = new List<global::MeltaLin.Protocol.BuffObjectProto>();
                          // Field 3 is read only in the unpacked form, because message elements
                          // are not packed. Each element is its own sub-item, read into a fresh
                          // BuffObjectProto since null is passed rather than an existing object.
                          int fieldNumber3 = reader.FieldNumber;
                          // A do-while is used because the outer loop already consumed the first
                          // element's header, so at least one element must be read.
                          do {
                            global::ProtoBuf.SubItemToken itemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::MeltaLin.Protocol.BuffObjectProto buffObject = Read((global::MeltaLin.Protocol.BuffObjectProto)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(itemToken, reader);
                            list.Add(buffObject);
                          } while (reader.TryReadFieldHeader(fieldNumber3));
                        }
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.HeartLeftCount = reader.ReadInt32();
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.HeartMaxCount = reader.ReadInt32();
                        continue;
                    case 6:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.CarryCount = reader.ReadInt32();
                        continue;
                    case 7:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.CarryMaxCount = reader.ReadInt32();
                        continue;
                    case 8:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        // ReadSingle decodes the four-byte Fixed32 payload that Write emits for
                        // fields 8 and 10.
                        obj.ComboMaxTime = reader.ReadSingle();
                        continue;
                    case 9:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.ComboCount = reader.ReadInt32();
                        continue;
                    case 10:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.ComboLeftTime = reader.ReadSingle();
                        continue;
                    case 11:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.CurExp = reader.ReadInt32();
                        continue;
                    case 12:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.MaxExp = reader.ReadInt32();
                        continue;
                    case 13:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.Level = reader.ReadInt32();
                        continue;
                    case 14:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.StarNum = reader.ReadInt32();
                        continue;
                    case 15:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        // Field 15 uses the same sub-item bracket as Write, and the nested Read
                        // merges into the current RuneSkillListInfo when one exists.
                        var subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::MeltaLin.Protocol.RuneSkillListInfo runeSkillListInfo = Read(obj.RuneSkillListInfo, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        global::MeltaLin.Protocol.RuneSkillListInfo runeSkillListInfo2 = runeSkillListInfo;
                        if (runeSkillListInfo2 != null)
                        {
                            obj.RuneSkillListInfo = runeSkillListInfo2;
                        }
                        continue;
                    case 16:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                        }
                        obj.ViewSizeScale = reader.ReadInt32();
                        continue;
                }
                if (obj == null)
                {
                    global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
                }
                // Any field number outside 1 to 16 is kept in extension data rather than failing
                // the read.
                reader.AppendExtensionData(obj);
            }
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.PlayerStateSyncProto(), reader);
            }
            return obj;
        }

        /// <summary>
        /// Serializes a ProtoGameObject: two unsigned ids as varints and the transform as a
        /// length-delimited sub-item, omitting zero ids and a null transform.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.ProtoGameObject obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::MeltaLin.Protocol.ProtoGameObject))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.ProtoGameObject), obj.GetType());
            }
            uint netId = obj.NetId;
            if (netId != 0u)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // WriteUInt32 writes unsigned values as plain varints, so the largest id takes
                // five bytes, whereas a negative int32 written as a varint takes ten.
                global::ProtoBuf.ProtoWriter.WriteUInt32(netId, writer);
            }
            global::MeltaLin.Protocol.ProtoTransform transform = obj.Transform;
            if (transform != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(transform, writer);
                // The ProtoTransform overload below writes the transform and its nested vectors
                // recursively, all inside this one sub-item.
                Write(transform, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            uint prefabId = obj.PrefabId;
            if (prefabId != 0u)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteUInt32(prefabId, writer);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Reads a ProtoGameObject. Field 2 merges into the existing Transform, so an update
        /// carrying only a position leaves the existing rotation and velocity as they were.
        /// </summary>
        private static global::MeltaLin.Protocol.ProtoGameObject Read(global::MeltaLin.Protocol.ProtoGameObject obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoGameObject(), reader);
                        }
                        obj.NetId = reader.ReadUInt32();
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoGameObject(), reader);
                        }
                        global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::MeltaLin.Protocol.ProtoTransform protoTransform = Read(obj.Transform, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        global::MeltaLin.Protocol.ProtoTransform protoTransform2 = protoTransform;
                        if (protoTransform2 != null)
                        {
                            obj.Transform = protoTransform2;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoGameObject(), reader);
                        }
                        // PrefabId is read as an unsigned varint, matching WriteUInt32 on the
                        // write side.
                        obj.PrefabId = reader.ReadUInt32();
                        continue;
                }
                if (obj == null)
                {
                    global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoGameObject(), reader);
                }
                // Field numbers other than 1, 2 and 3 are preserved in extension data.
                reader.AppendExtensionData(obj);
            }
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoGameObject(), reader);
            }
            return obj;
        }

        /// <summary>
        /// Serializes a ProtoKeyValue. Each of its five fields is optional on the wire and is
        /// written only when it differs from its default.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.ProtoKeyValue obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::MeltaLin.Protocol.ProtoKeyValue))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.ProtoKeyValue), obj.GetType());
            }
            int key = obj.Key;
            if (key != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
            }
            int value = obj.Value;
            if (value != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            // The nested ProtoVector2 goes under field 3, using the same start, write and end
            // sequence as the other sub-items in this file.
            global::MeltaLin.Protocol.ProtoVector2 vector2Value = obj.Vector2Value;
            if (vector2Value != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(vector2Value, writer);
                Write(vector2Value, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            int intValue = obj.IntValue2;
            if (intValue != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
            }
            // Strings have two defaults here, since both null and the empty string are skipped, so
            // a reader cannot tell them apart. For example, "ab" becomes tag (5 << 3) | 2 = 0x2A
            // followed by 02 61 62.
            string strValue = obj.StrValue1;
            if (strValue != null)
            {
                if (strValue != "")
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(strValue, writer);
                }
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Reads a ProtoKeyValue, merging into obj when one is given. Fields absent from the stream
        /// keep their current values.
        /// </summary>
        private static global::MeltaLin.Protocol.ProtoKeyValue Read(global::MeltaLin.Protocol.ProtoKeyValue obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoKeyValue(), reader);
                        }
                        obj.Key = reader.ReadInt32();
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoKeyValue(), reader);
                        }
                        obj.Value = reader.ReadInt32();
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoKeyValue(), reader);
                        }
                        global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The vector is merged into any existing Vector2Value, so a sub-item
                        // carrying one coordinate leaves the other as it was.
                        global::MeltaLin.Protocol.ProtoVector2 protoVector = Read(obj.Vector2Value, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        global::MeltaLin.Protocol.ProtoVector2 protoVector2 = protoVector;
                        if (protoVector2 != null)
                        {
                            obj.Vector2Value = protoVector2;
                        }
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoKeyValue(), reader);
                        }
                        obj.IntValue2 = reader.ReadInt32();
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoKeyValue(), reader);
                        }
                        {
                            // ReadString decodes a length-prefixed UTF-8 payload. A zero-length
                            // field gives an empty string, which passes the null check and is
                            // assigned.
                            string strValue = reader.ReadString();
                            if (strValue != null)
                            {
                                obj.StrValue1 = strValue;
                            }
                        }
                        continue;
                }
                if (obj == null)
                {
                    global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoKeyValue(), reader);
                }
                reader.AppendExtensionData(obj);
            }
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoKeyValue(), reader);
            }
            return obj;
        }

        /// <summary>
        /// Serializes a ProtoTransform using field numbers 1, 2, 4 and 5, with number 3 not written
        /// here. Both vectors are nested sub-items, and both floats are Fixed32.
        /// </summary>
        private static void Write(global::MeltaLin.Protocol.ProtoTransform obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::MeltaLin.Protocol.ProtoTransform))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MeltaLin.Protocol.ProtoTransform), obj.GetType());
            }
            global::MeltaLin.Protocol.ProtoVector2 position = obj.Position;
            global::ProtoBuf.SubItemToken subItemToken;
            if (position != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(position, writer);
                Write(position, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            float rotationAngleRadius = obj.RotationAngleRadius;
            if (rotationAngleRadius != 0f)
            {
                // The rotation and angular velocity floats take four bytes each, after tags (2 <<
                // 3) | 5 = 0x15 and (5 << 3) | 5 = 0x2D.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(rotationAngleRadius, writer);
            }
            global::MeltaLin.Protocol.ProtoVector2 velocity = obj.Velocity;
            if (velocity != null)
            {
                // Velocity reuses the token variable from Position, which is safe because each
                // StartSubItem is closed before the next opens.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(velocity, writer);
                Write(velocity, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            float angularVelocity = obj.AngularVelocity;
            if (angularVelocity != 0f)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(angularVelocity, writer);
            }
            // Extension data held on the transform, including any field 3 read earlier, is written
            // after field 5.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Reads a ProtoTransform, with the unknown-field path written as an explicit default case
        /// rather than after the switch. A field 3 on the wire therefore goes to extension data
        /// like any other unrecognised number.
        /// </summary>
        private static global::MeltaLin.Protocol.ProtoTransform Read(global::MeltaLin.Protocol.ProtoTransform obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoTransform(), reader);
                        }
                        global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::MeltaLin.Protocol.ProtoVector2 protoVector = Read(obj.Position, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        global::MeltaLin.Protocol.ProtoVector2 protoVector2 = protoVector;
                        if (protoVector2 != null)
                        {
                            obj.Position = protoVector2;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoTransform(), reader);
                        }
                        obj.RotationAngleRadius = reader.ReadSingle();
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoTransform(), reader);
                        }
                        // The token variable declared in case 1 is in scope here because all
                        // switch sections share one block, and it is assigned before being used.
                        subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::MeltaLin.Protocol.ProtoVector2 protoVector3 = Read(obj.Velocity, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        global::MeltaLin.Protocol.ProtoVector2 protoVector4 = protoVector3;
                        if (protoVector4 != null)
                        {
                            obj.Velocity = protoVector4;
                        }
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoTransform(), reader);
                        }
                        obj.AngularVelocity = reader.ReadSingle();
                        continue;
                    // The default case creates obj first, so extension data always has a target
                    // even when the only field present is unknown.
                    default:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoTransform(), reader);
                        }
                        reader.AppendExtensionData(obj);
                        continue;
                }
            }
            // For a zero-length transform sub-item the loop never runs, and this creates the empty
            // instance, so the parent's Read receives an object even for an empty nested message.
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::MeltaLin.Protocol.ProtoTransform(), reader);
            }
            return obj;
        }
    }
}

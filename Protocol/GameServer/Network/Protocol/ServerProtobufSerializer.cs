/*
 * Converts the server's network message types to and from the protocol buffers wire format through
 * protobuf-net's TypeModel, with one explicit Write and Read pair per type. A caller hands an
 * object to the library, which asks GetKeyImpl for the type's key from the knownTypes table and
 * then calls Serialize or Deserialize. Those switches cast the value and dispatch to the matching
 * overload. Nested messages recurse through the same overloads inside length-prefixed sub-items,
 * so MessageHeader, NetCommandMessage, NetSpawnObject and the rest share the vector and transform
 * encoders. The key table is filled once by the static constructor and only read afterwards, and
 * its numbering must agree with both switches.
 */
namespace GameServer.Network.Protocol {
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using ProtoBuf.Meta;
    
    
    /// <summary>
    /// Being sealed and deriving from TypeModel, the class serves as a model object. The library
    /// drives it through the three protected overrides, and every other member except
    /// ReadBoxedNetCommand is a private static helper reached from them.
    /// </summary>
    public sealed class ServerProtobufSerializer : TypeModel {
        
        /// <summary>
        /// Maps each supported CLR type to its key, 0 through 21. A type absent from the table gets
        /// -1 from GetKeyImpl and is not handled by this model. The table is static and shared by
        /// all instances, and it is written only in the static constructor.
        /// </summary>
        private static readonly Dictionary<Type, int> knownTypes;
        
        /// <summary>
        /// Writes a DebugTime as field 1 (Key, a length-delimited string) and field 2 (Value, a
        /// varint). Fields holding their empty value are left out, so a DebugTime with Key "" and
        /// Value 0 produces no bytes apart from any stored extension data. A reader that starts
        /// from null then yields a fresh DebugTime for that sub-item.
        /// </summary>
        private static void Write(DebugTime obj, ProtoWriter dest) {
            // Rejects subclasses, because this method knows only DebugTime's own fields and a
            // derived instance's extra members would otherwise be dropped; ThrowUnexpectedSubtype
            // raises an exception instead. The same check opens every message Write below. A null
            // obj would throw NullReferenceException at GetType, so callers must pass a non-null
            // value.
            if ((obj.GetType() != typeof(DebugTime))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(DebugTime), obj.GetType());
            }
            string key = obj.Key;
            // Null and empty strings are both omitted, so a reader cannot tell them apart. Either
            // way, Key stays as the receiving instance had it.
            if ((key != null)) {
                if ((key != "")) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    ProtoWriter.WriteString(key, dest);
                }
            }
            // Value goes out as a plain varint with no zigzag step. A positive number such as 300
            // takes two bytes (AC 02), while any negative long takes the full ten bytes.
            long value = obj.Value;
            if ((value != 0L)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(value, dest);
            }
            // Re-emits fields that were captured into the object's extension store when it was
            // read, so fields this code does not know survive a read-then-write round trip. This
            // call comes last in every Write, after the known fields.
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads DebugTime fields until ReadFieldHeader returns 0, which happens at the end of the
        /// stream or of the enclosing sub-item. When obj is null, the instance is created lazily at
        /// the first field, or at the end if no field arrives, so the method never returns null.
        /// Passing an existing object merges into it: only fields present on the wire are
        /// overwritten.
        /// </summary>
        private static DebugTime Read(DebugTime obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        // Each case creates the instance and registers it with NoteObject before
                        // assigning any field, so the reader knows the object from the moment it
                        // exists. This block repeats in every case because any field may be the
                        // first one seen.
                        if ((obj == null)) {
                            DebugTime created = new DebugTime();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        string key = source.ReadString();
                        // The ReadString result is checked before assignment, so a null result
                        // never replaces an existing Key.
                        if ((key != null)) {
                            obj.Key = key;
                        }
                        continue;
                    case 2:
                        if ((obj == null)) {
                            DebugTime created = new DebugTime();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Value is assigned even when the wire carries 0, unlike the Write, which
                        // omits zero. An explicit 0 sent by another encoder therefore does reset a
                        // merged object's Value.
                        long value = source.ReadInt64();
                        obj.Value = value;
                        continue;
                    // Any other field number, for example a field 3 sent by a peer with a wider
                    // schema, is stored through AppendExtensionData rather than discarded. The
                    // Write above then puts it back.
                    default:
                        if ((obj == null)) {
                            DebugTime created = new DebugTime();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            // Reached when the loop saw no field at all: an empty sub-item or empty stream still
            // produces a DebugTime with its constructor defaults.
            if ((obj == null)) {
                DebugTime created = new DebugTime();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Encodes MessageHeader's seven fields in number order: Command 1, Size 2, CurrentTimeS 3
        /// as a 4-byte float, NetId 4, PlayerId 5, Seq 6, and the repeated DebugTimeList 7.
        /// Example: Command 3 and Seq 300 with everything else empty gives the bytes 08 03 30 AC
        /// 02. Field 1 as a varint has tag 0x08, field 6 as a varint has tag 0x30, and 300 is the
        /// varint AC 02.
        /// </summary>
        private static void Write(MessageHeader obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(MessageHeader))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(MessageHeader), obj.GetType());
            }
            // Command is written as a signed 32-bit varint. A negative value costs ten bytes on
            // the wire because int32 varints are sign-extended to 64 bits.
            int command = obj.Command;
            if ((command != 0)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(command, dest);
            }
            int size = obj.Size;
            if ((size != 0)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(size, dest);
            }
            // The zero test uses float equality, so -0f counts as zero and is omitted, while NaN
            // compares unequal to 0f and is written. The same holds for every float field in this
            // class.
            float currentTimeS = obj.CurrentTimeS;
            if ((currentTimeS != 0f)) {
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(currentTimeS, dest);
            }
            // NetId goes through the unsigned writer, so even values above int.MaxValue cost at
            // most five bytes.
            uint netId = obj.NetId;
            if ((netId != 0u)) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(netId, dest);
            }
            // PlayerId follows the same rule as DebugTime's Key: null and "" are both omitted.
            string playerId = obj.PlayerId;
            if ((playerId != null)) {
                if ((playerId != "")) {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                    ProtoWriter.WriteString(playerId, dest);
                }
            }
            uint seq = obj.Seq;
            if ((seq != 0u)) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(seq, dest);
            }
            // Only the items are written, not the list itself. A null list and an empty list
            // produce the same bytes, and the reader cannot distinguish them.
            List<DebugTime> debugTimeList = obj.DebugTimeList;
            if ((debugTimeList != null)) {
                List<DebugTime> items = debugTimeList;
                // Each item becomes its own field-7 record: the header, a length prefix opened by
                // StartSubItem, the nested DebugTime fields, then EndSubItem, which fills in the
                // length. A null element is not skipped; the nested Write calls GetType on it.
                foreach (DebugTime item in items) {
                    ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads a MessageHeader, merging into obj when one is supplied. Scalar fields overwrite.
        /// Repeated field 7 adds to the instance's existing list, so reading the same bytes twice
        /// into one object that already has a list grows it by the same items twice.
        /// </summary>
        private static MessageHeader Read(MessageHeader obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Int32 reading accepts the ten-byte sign-extended form, so a negative
                        // Command written above reads back as the same int.
                        int command = source.ReadInt32();
                        obj.Command = command;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        int size = source.ReadInt32();
                        obj.Size = size;
                        continue;
                    case 3:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float currentTimeS = source.ReadSingle();
                        obj.CurrentTimeS = currentTimeS;
                        continue;
                    case 4:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint netId = source.ReadUInt32();
                        obj.NetId = netId;
                        continue;
                    case 5:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        string playerId = source.ReadString();
                        if ((playerId != null)) {
                            obj.PlayerId = playerId;
                        }
                        continue;
                    case 6:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint seq = source.ReadUInt32();
                        obj.Seq = seq;
                        continue;
                    case 7:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // New DebugTime items are added to the instance's existing list when it
                        // has one. When the property is null, a fresh list receives them.
                        List<DebugTime> debugTimeList = obj.DebugTimeList;
                        if ((debugTimeList == null)) {
                            debugTimeList = new List<DebugTime>();
                        }
                        // Remembers the field number that started this run (7 here), so the loop
                        // below can keep consuming adjacent records of the same field without
                        // returning to the outer switch.
                        int listField = source.FieldNumber;
                        // TryReadFieldHeader consumes the next header only when it carries the
                        // same field number. On any other field the loop ends and the outer loop
                        // reads that header normally. Field-7 records separated by other fields
                        // still all arrive, through separate passes of case 7.
                        do {
                            List<DebugTime> target = debugTimeList;
                            // StartSubItem reads the length prefix and limits the nested Read to
                            // that many bytes. The nested Read gets null, so each element is a new
                            // DebugTime. EndSubItem then confirms the whole sub-item was consumed.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            DebugTime item = Read(((DebugTime)(null)), source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        }
                        while (source.TryReadFieldHeader(listField));
                        continue;
                    default:
                        if ((obj == null)) {
                            MessageHeader created = new MessageHeader();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                MessageHeader created = new MessageHeader();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetAddPlayerReq: PlayerId as field 1 and ExtraData as raw bytes in field 2.
        /// </summary>
        private static void Write(NetAddPlayerReq obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetAddPlayerReq))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetAddPlayerReq), obj.GetType());
            }
            string playerId = obj.PlayerId;
            if ((playerId != null)) {
                if ((playerId != "")) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    ProtoWriter.WriteString(playerId, dest);
                }
            }
            // Only null suppresses ExtraData. An empty array is still sent as a two-byte record:
            // tag 0x12 followed by length 0.
            byte[] extraData = obj.ExtraData;
            if ((extraData != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteBytes(extraData, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetAddPlayerReq fields into obj or a new instance, with the same lazy creation and
        /// extension capture as the other Read overloads.
        /// </summary>
        private static NetAddPlayerReq Read(NetAddPlayerReq obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetAddPlayerReq created = new NetAddPlayerReq();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        string playerId = source.ReadString();
                        if ((playerId != null)) {
                            obj.PlayerId = playerId;
                        }
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetAddPlayerReq created = new NetAddPlayerReq();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // The existing ExtraData is passed in so the library appends the new bytes
                        // to it. Two field-2 records in one message thus build one array, and a
                        // merge into an object that already holds bytes extends them.
                        byte[] extraData = ProtoReader.AppendBytes(obj.ExtraData, source);
                        if ((extraData != null)) {
                            obj.ExtraData = extraData;
                        }
                        continue;
                    default:
                        if ((obj == null)) {
                            NetAddPlayerReq created = new NetAddPlayerReq();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetAddPlayerReq created = new NetAddPlayerReq();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetAddPlayerRsp, whose only known field is the nested NetSpawnObject in field 1.
        /// A null PlayerObject leaves the message empty apart from extension data.
        /// </summary>
        private static void Write(NetAddPlayerRsp obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetAddPlayerRsp))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetAddPlayerRsp), obj.GetType());
            }
            NetSpawnObject playerObject = obj.PlayerObject;
            if ((playerObject != null)) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // StartSubItem reserves the length prefix before the nested fields are written,
                // and EndSubItem fills it in. The token must therefore go back to the same writer
                // after the nested Write returns.
                SubItemToken token = ProtoWriter.StartSubItem(playerObject, dest);
                Write(playerObject, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetAddPlayerRsp, whose one field is handled by merging into the current
        /// PlayerObject.
        /// </summary>
        private static NetAddPlayerRsp Read(NetAddPlayerRsp obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetAddPlayerRsp created = new NetAddPlayerRsp();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // The current PlayerObject is handed to the nested Read, so a response
                        // read into an existing object updates that NetSpawnObject in place rather
                        // than replacing it. With no current object, the nested Read creates one.
                        NetSpawnObject oldPlayerObject = obj.PlayerObject;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        NetSpawnObject readPlayerObject = Read(oldPlayerObject, source);
                        ProtoReader.EndSubItem(token, source);
                        NetSpawnObject playerObject = readPlayerObject;
                        // The nested Read never returns null, so this assignment always happens.
                        // When an object already existed, it stores the same reference back.
                        if ((playerObject != null)) {
                            obj.PlayerObject = playerObject;
                        }
                        continue;
                    default:
                        if ((obj == null)) {
                            NetAddPlayerRsp created = new NetAddPlayerRsp();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetAddPlayerRsp created = new NetAddPlayerRsp();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes a bare NetCommand as field 1, used when the enum itself is the top-level value
        /// (key 4). Members map to the wire numbers 1 to 8 and 4096 as listed. Peers see the wire
        /// number, not the enum's own numeric value, so reordering the enum leaves the encoding
        /// unchanged, but editing these branches changes it.
        /// </summary>
        private static void Write(NetCommand obj, ProtoWriter dest) {
            // The header is written before the value is matched, so an unmapped value throws with
            // the header already in the output.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            if ((obj == NetCommand.sys_ping)) {
                ProtoWriter.WriteInt32(1, dest);
            }
            else {
                if ((obj == NetCommand.can_create_player)) {
                    ProtoWriter.WriteInt32(2, dest);
                }
                else {
                    if ((obj == NetCommand.add_player)) {
                        ProtoWriter.WriteInt32(3, dest);
                    }
                    else {
                        if ((obj == NetCommand.remove_player)) {
                            ProtoWriter.WriteInt32(4, dest);
                        }
                        else {
                            if ((obj == NetCommand.update_player)) {
                                ProtoWriter.WriteInt32(5, dest);
                            }
                            else {
                                if ((obj == NetCommand.full_update)) {
                                    ProtoWriter.WriteInt32(6, dest);
                                }
                                else {
                                    if ((obj == NetCommand.object_message)) {
                                        ProtoWriter.WriteInt32(7, dest);
                                    }
                                    else {
                                        if ((obj == NetCommand.object_enter_message)) {
                                            ProtoWriter.WriteInt32(8, dest);
                                        }
                                        else {
                                            // object_leave_message maps to 4096, which as a varint
                                            // takes two bytes (80 20) while the other members take
                                            // one.
                                            if ((obj == NetCommand.object_leave_message)) {
                                                ProtoWriter.WriteInt32(4096, dest);
                                            }
                                            else {
                                                // Any NetCommand value outside the nine listed, such
                                                // as one produced by casting an arbitrary int,
                                                // raises an enum exception instead of writing an
                                                // unknown number.
                                                ProtoWriter.ThrowEnumException(dest, obj);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads a NetCommand as an int32 and maps it back through the same table the writer uses.
        /// The obj argument is not consulted, so the result depends only on the wire value. Unknown
        /// numbers go to ThrowEnumException, so an unlisted member is never returned from a matched
        /// branch.
        /// </summary>
        private static NetCommand Read(NetCommand obj, ProtoReader source) {
            // Holds default(NetCommand) until a branch assigns the mapped member.
            NetCommand result = default(NetCommand);
            int enumValue = source.ReadInt32();
            if ((enumValue == 1)) {
                result = NetCommand.sys_ping;
            }
            else {
                if ((enumValue == 2)) {
                    result = NetCommand.can_create_player;
                }
                else {
                    if ((enumValue == 3)) {
                        result = NetCommand.add_player;
                    }
                    else {
                        if ((enumValue == 4)) {
                            result = NetCommand.remove_player;
                        }
                        else {
                            if ((enumValue == 5)) {
                                result = NetCommand.update_player;
                            }
                            else {
                                if ((enumValue == 6)) {
                                    result = NetCommand.full_update;
                                }
                                else {
                                    if ((enumValue == 7)) {
                                        result = NetCommand.object_message;
                                    }
                                    else {
                                        if ((enumValue == 8)) {
                                            result = NetCommand.object_enter_message;
                                        }
                                        else {
                                            if ((enumValue == 4096)) {
                                                result = NetCommand.object_leave_message;
                                            }
                                            else {
                                                // The reader's exception names the NetCommand type
                                                // and the offending number, for example 9, which has
                                                // no branch.
                                                source.ThrowEnumException(typeof(NetCommand), enumValue);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Writes NetCommandMessage: Command as field 1, ExtraData as field 2, repeated
        /// NetHandlerMessage records as field 3, and repeated raw byte arrays as field 4.
        /// </summary>
        private static void Write(NetCommandMessage obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetCommandMessage))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetCommandMessage), obj.GetType());
            }
            NetCommand command = obj.Command;
            // Command is omitted when it equals sys_ping, which this encoding treats as the empty
            // value, as zero is for numbers. A reader that sees no field 1 leaves Command as the
            // new instance had it, so sys_ping is carried only implicitly, as the absence of field
            // 1.
            if ((command != NetCommand.sys_ping)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                // Uses the same wire numbers as the standalone NetCommand Write and the two enum
                // readers. All four tables have to change together.
                NetCommand current = command;
                if ((current == NetCommand.sys_ping)) {
                    ProtoWriter.WriteInt32(1, dest);
                }
                else {
                    if ((current == NetCommand.can_create_player)) {
                        ProtoWriter.WriteInt32(2, dest);
                    }
                    else {
                        if ((current == NetCommand.add_player)) {
                            ProtoWriter.WriteInt32(3, dest);
                        }
                        else {
                            if ((current == NetCommand.remove_player)) {
                                ProtoWriter.WriteInt32(4, dest);
                            }
                            else {
                                if ((current == NetCommand.update_player)) {
                                    ProtoWriter.WriteInt32(5, dest);
                                }
                                else {
                                    if ((current == NetCommand.full_update)) {
                                        ProtoWriter.WriteInt32(6, dest);
                                    }
                                    else {
                                        if ((current == NetCommand.object_message)) {
                                            ProtoWriter.WriteInt32(7, dest);
                                        }
                                        else {
                                            if ((current == NetCommand.object_enter_message)) {
                                                ProtoWriter.WriteInt32(8, dest);
                                            }
                                            else {
                                                if ((current == NetCommand.object_leave_message)) {
                                                    ProtoWriter.WriteInt32(4096, dest);
                                                }
                                                else {
                                                    ProtoWriter.ThrowEnumException(dest, current);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Same rule as NetAddPlayerReq: only a null array is omitted.
            byte[] extraData = obj.ExtraData;
            if ((extraData != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteBytes(extraData, dest);
            }
            // Messages go out as one length-delimited record per element, in list order, and the
            // reader appends them in the same order.
            List<NetHandlerMessage> messages = obj.Messages;
            if ((messages != null)) {
                List<NetHandlerMessage> items = messages;
                foreach (NetHandlerMessage item in items) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // Each byte array in HandlerData becomes a separate field-4 record with its own
            // length. For example, arrays of 3 and 0 bytes produce 22 03 followed by the three
            // bytes, then 22 00.
            List<byte[]> handlerData = obj.HandlerData;
            if ((handlerData != null)) {
                List<byte[]> chunks = handlerData;
                foreach (byte[] chunk in chunks) {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                    ProtoWriter.WriteBytes(chunk, dest);
                }
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetCommandMessage. Field 1 is converted through the enum table inline, and fields
        /// 3 and 4 are collected as repeated runs.
        /// </summary>
        private static NetCommandMessage Read(NetCommandMessage obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetCommandMessage created = new NetCommandMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // The wire number is read as an int32 before mapping. For example, bytes
                        // 80 20 give 4096 and thus object_leave_message, while a value such as 0
                        // or 9 has no branch and throws.
                        int enumValue = source.ReadInt32();
                        NetCommand netCommand = default(NetCommand);
                        if ((enumValue == 1)) {
                            netCommand = NetCommand.sys_ping;
                        }
                        else {
                            if ((enumValue == 2)) {
                                netCommand = NetCommand.can_create_player;
                            }
                            else {
                                if ((enumValue == 3)) {
                                    netCommand = NetCommand.add_player;
                                }
                                else {
                                    if ((enumValue == 4)) {
                                        netCommand = NetCommand.remove_player;
                                    }
                                    else {
                                        if ((enumValue == 5)) {
                                            netCommand = NetCommand.update_player;
                                        }
                                        else {
                                            if ((enumValue == 6)) {
                                                netCommand = NetCommand.full_update;
                                            }
                                            else {
                                                if ((enumValue == 7)) {
                                                    netCommand = NetCommand.object_message;
                                                }
                                                else {
                                                    if ((enumValue == 8)) {
                                                        netCommand = NetCommand.object_enter_message;
                                                    }
                                                    else {
                                                        if ((enumValue == 4096)) {
                                                            netCommand = NetCommand.object_leave_message;
                                                        }
                                                        else {
                                                            source.ThrowEnumException(typeof(NetCommand), enumValue);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        NetCommand command = netCommand;
                        obj.Command = command;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetCommandMessage created = new NetCommandMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // ExtraData is built the same way as in NetAddPlayerReq: successive
                        // field-2 records extend one array.
                        byte[] extraData = ProtoReader.AppendBytes(obj.ExtraData, source);
                        if ((extraData != null)) {
                            obj.ExtraData = extraData;
                        }
                        continue;
                    case 3:
                        if ((obj == null)) {
                            NetCommandMessage created = new NetCommandMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Decoded NetHandlerMessage items are appended to the existing Messages
                        // list when there is one. A null property gets a fresh list for the run.
                        List<NetHandlerMessage> messages = obj.Messages;
                        if ((messages == null)) {
                            messages = new List<NetHandlerMessage>();
                        }
                        int messagesField = source.FieldNumber;
                        do {
                            List<NetHandlerMessage> target = messages;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Each element is read from null, so elements are always new objects,
                            // even when merging into an existing message.
                            NetHandlerMessage item = Read(((NetHandlerMessage)(null)), source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        }
                        while (source.TryReadFieldHeader(messagesField));
                        continue;
                    case 4:
                        if ((obj == null)) {
                            NetCommandMessage created = new NetCommandMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        List<byte[]> handlerData = obj.HandlerData;
                        if ((handlerData == null)) {
                            handlerData = new List<byte[]>();
                        }
                        int handlerDataField = source.FieldNumber;
                        do {
                            // Passing null to AppendBytes gives each record its own array; passing
                            // the previous element instead would join adjacent records into one
                            // entry. Records are added in wire order.
                            handlerData.Add(ProtoReader.AppendBytes(null, source));
                        }
                        while (source.TryReadFieldHeader(handlerDataField));
                        continue;
                    default:
                        if ((obj == null)) {
                            NetCommandMessage created = new NetCommandMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetCommandMessage created = new NetCommandMessage();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetDestoryMessage's NetIdList as field 1 repeated, unpacked, with one varint
        /// record per id. Ids 1 and 2 give 08 01 08 02.
        /// </summary>
        private static void Write(NetDestoryMessage obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetDestoryMessage))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetDestoryMessage), obj.GetType());
            }
            List<uint> netIdList = obj.NetIdList;
            if ((netIdList != null)) {
                List<uint> ids = netIdList;
                foreach (uint id in ids) {
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                    ProtoWriter.WriteUInt32(id, dest);
                }
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetIdList accepting both repeated encodings of field 1. The first is separate
        /// varint records, as the Write above produces. The second is the packed form: a single
        /// length-delimited block of varints.
        /// </summary>
        private static NetDestoryMessage Read(NetDestoryMessage obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetDestoryMessage created = new NetDestoryMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        List<uint> netIdList = obj.NetIdList;
                        if ((netIdList == null)) {
                            netIdList = new List<uint>();
                        }
                        // The wire type in the header decides the form. Anything other than String
                        // is treated as one unpacked value per record.
                        if ((source.WireType != WireType.String)) {
                            int listField = source.FieldNumber;
                            do {
                                netIdList.Add(source.ReadUInt32());
                            }
                            while (source.TryReadFieldHeader(listField));
                        }
                        else {
                            // Packed form: for example, 0A 02 01 02 is one field-1 record of
                            // length 2 holding ids 1 and 2. HasSubValue keeps the loop going while
                            // bytes remain inside that length.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                                netIdList.Add(source.ReadUInt32());
                            }
                            ProtoReader.EndSubItem(token, source);
                        }
                        continue;
                    default:
                        if ((obj == null)) {
                            NetDestoryMessage created = new NetDestoryMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetDestoryMessage created = new NetDestoryMessage();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetHandlerMessage: NetId as field 1, HandlerId as field 2, and Data as raw bytes
        /// in field 3. Zero ids are omitted, so on the wire a HandlerId of 0 cannot be told apart
        /// from a missing one.
        /// </summary>
        private static void Write(NetHandlerMessage obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetHandlerMessage))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetHandlerMessage), obj.GetType());
            }
            uint netId = obj.NetId;
            if ((netId != 0u)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(netId, dest);
            }
            uint handlerId = obj.HandlerId;
            if ((handlerId != 0u)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(handlerId, dest);
            }
            byte[] data = obj.Data;
            if ((data != null)) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteBytes(data, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetHandlerMessage. Data accumulates through AppendBytes like the other byte
        /// fields, and the ids overwrite.
        /// </summary>
        private static NetHandlerMessage Read(NetHandlerMessage obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetHandlerMessage created = new NetHandlerMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint netId = source.ReadUInt32();
                        obj.NetId = netId;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetHandlerMessage created = new NetHandlerMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint handlerId = source.ReadUInt32();
                        obj.HandlerId = handlerId;
                        continue;
                    case 3:
                        if ((obj == null)) {
                            NetHandlerMessage created = new NetHandlerMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        byte[] data = ProtoReader.AppendBytes(obj.Data, source);
                        if ((data != null)) {
                            obj.Data = data;
                        }
                        continue;
                    default:
                        if ((obj == null)) {
                            NetHandlerMessage created = new NetHandlerMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetHandlerMessage created = new NetHandlerMessage();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetMoveMsg: the moving ProtoGameObject in field 1, Direction and BuffSpeed as
        /// nested ProtoVector2 messages in fields 2 and 4, and CurrentTimeS as a fixed 4-byte float
        /// in field 3. Nested messages are written only when non-null. A non-null ProtoVector2 with
        /// both components 0 still produces a zero-length record, 12 00 for Direction.
        /// </summary>
        private static void Write(NetMoveMsg obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetMoveMsg))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetMoveMsg), obj.GetType());
            }
            ProtoGameObject gameObject = obj.Object;
            if ((gameObject != null)) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(gameObject, dest);
                Write(gameObject, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            ProtoVector2 direction = obj.Direction;
            if ((direction != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(direction, dest);
                Write(direction, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            float currentTimeS = obj.CurrentTimeS;
            if ((currentTimeS != 0f)) {
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(currentTimeS, dest);
            }
            ProtoVector2 buffSpeed = obj.BuffSpeed;
            if ((buffSpeed != null)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(buffSpeed, dest);
                Write(buffSpeed, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetMoveMsg, merging each nested message into the one the object already holds.
        /// </summary>
        private static NetMoveMsg Read(NetMoveMsg obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetMoveMsg created = new NetMoveMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoGameObject oldObject = obj.Object;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoGameObject readObject = Read(oldObject, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoGameObject gameObject = readObject;
                        if ((gameObject != null)) {
                            obj.Object = gameObject;
                        }
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetMoveMsg created = new NetMoveMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2 oldDirection = obj.Direction;
                        // token is declared in the case 1 section. All switch sections share one
                        // scope, so this section and case 4 reuse that variable by assignment, and
                        // removing or moving the declaration in case 1 would stop the later
                        // sections from compiling.
                        token = ProtoReader.StartSubItem(source);
                        ProtoVector2 readDirection = Read(oldDirection, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2 direction = readDirection;
                        if ((direction != null)) {
                            obj.Direction = direction;
                        }
                        continue;
                    case 3:
                        if ((obj == null)) {
                            NetMoveMsg created = new NetMoveMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float currentTimeS = source.ReadSingle();
                        obj.CurrentTimeS = currentTimeS;
                        continue;
                    case 4:
                        if ((obj == null)) {
                            NetMoveMsg created = new NetMoveMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2 oldBuffSpeed = obj.BuffSpeed;
                        token = ProtoReader.StartSubItem(source);
                        ProtoVector2 readBuffSpeed = Read(oldBuffSpeed, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2 buffSpeed = readBuffSpeed;
                        if ((buffSpeed != null)) {
                            obj.BuffSpeed = buffSpeed;
                        }
                        continue;
                    default:
                        if ((obj == null)) {
                            NetMoveMsg created = new NetMoveMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetMoveMsg created = new NetMoveMsg();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetObjectEnterMsg's MoveList as repeated field-1 records, each a nested
        /// NetMoveMsg.
        /// </summary>
        private static void Write(NetObjectEnterMsg obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetObjectEnterMsg))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetObjectEnterMsg), obj.GetType());
            }
            List<NetMoveMsg> moveList = obj.MoveList;
            if ((moveList != null)) {
                List<NetMoveMsg> items = moveList;
                foreach (NetMoveMsg item in items) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads MoveList items as new NetMoveMsg instances in wire order, added to the existing
        /// list when the instance has one.
        /// </summary>
        private static NetObjectEnterMsg Read(NetObjectEnterMsg obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetObjectEnterMsg created = new NetObjectEnterMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        List<NetMoveMsg> moveList = obj.MoveList;
                        if ((moveList == null)) {
                            moveList = new List<NetMoveMsg>();
                        }
                        int listField = source.FieldNumber;
                        do {
                            List<NetMoveMsg> target = moveList;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            NetMoveMsg item = Read(((NetMoveMsg)(null)), source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        }
                        while (source.TryReadFieldHeader(listField));
                        continue;
                    default:
                        if ((obj == null)) {
                            NetObjectEnterMsg created = new NetObjectEnterMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetObjectEnterMsg created = new NetObjectEnterMsg();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Uses the same layout as NetDestoryMessage: NetIdList as unpacked repeated varints in
        /// field 1. The bytes alone do not show which of the two messages they encode.
        /// </summary>
        private static void Write(NetObjectLeaveMsg obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetObjectLeaveMsg))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetObjectLeaveMsg), obj.GetType());
            }
            List<uint> netIdList = obj.NetIdList;
            if ((netIdList != null)) {
                List<uint> ids = netIdList;
                foreach (uint id in ids) {
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                    ProtoWriter.WriteUInt32(id, dest);
                }
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetObjectLeaveMsg exactly as NetDestoryMessage is read, accepting both packed and
        /// unpacked ids.
        /// </summary>
        private static NetObjectLeaveMsg Read(NetObjectLeaveMsg obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetObjectLeaveMsg created = new NetObjectLeaveMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        List<uint> netIdList = obj.NetIdList;
                        if ((netIdList == null)) {
                            netIdList = new List<uint>();
                        }
                        if ((source.WireType != WireType.String)) {
                            int listField = source.FieldNumber;
                            do {
                                netIdList.Add(source.ReadUInt32());
                            }
                            while (source.TryReadFieldHeader(listField));
                        }
                        else {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                                netIdList.Add(source.ReadUInt32());
                            }
                            ProtoReader.EndSubItem(token, source);
                        }
                        continue;
                    default:
                        if ((obj == null)) {
                            NetObjectLeaveMsg created = new NetObjectLeaveMsg();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetObjectLeaveMsg created = new NetObjectLeaveMsg();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetRigidBodyState: FrameSequence as field 1, the nested ProtoGameObject as field
        /// 2, and ServerTime as a 4-byte float in field 3.
        /// </summary>
        private static void Write(NetRigidBodyState obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetRigidBodyState))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetRigidBodyState), obj.GetType());
            }
            uint frameSequence = obj.FrameSequence;
            if ((frameSequence != 0u)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(frameSequence, dest);
            }
            ProtoGameObject gameObject = obj.Object;
            if ((gameObject != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(gameObject, dest);
                Write(gameObject, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            float serverTime = obj.ServerTime;
            if ((serverTime != 0f)) {
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(serverTime, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetRigidBodyState. The nested game object merges into the existing Object if there
        /// is one, and the frame and time fields overwrite.
        /// </summary>
        private static NetRigidBodyState Read(NetRigidBodyState obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetRigidBodyState created = new NetRigidBodyState();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint frameSequence = source.ReadUInt32();
                        obj.FrameSequence = frameSequence;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetRigidBodyState created = new NetRigidBodyState();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoGameObject oldObject = obj.Object;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoGameObject readObject = Read(oldObject, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoGameObject gameObject = readObject;
                        if ((gameObject != null)) {
                            obj.Object = gameObject;
                        }
                        continue;
                    case 3:
                        if ((obj == null)) {
                            NetRigidBodyState created = new NetRigidBodyState();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float serverTime = source.ReadSingle();
                        obj.ServerTime = serverTime;
                        continue;
                    default:
                        if ((obj == null)) {
                            NetRigidBodyState created = new NetRigidBodyState();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetRigidBodyState created = new NetRigidBodyState();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes the float-based body state. FrameSequence is field 1, Position and Velocity are
        /// ProtoVector2 sub-messages in fields 2 and 4, and the two angles are 4-byte floats in
        /// fields 3 and 5. NetRigidBodyStateApproximation uses the same field numbers with int
        /// values.
        /// </summary>
        private static void Write(NetRigidBodyStateAccuracy obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetRigidBodyStateAccuracy))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetRigidBodyStateAccuracy), obj.GetType());
            }
            uint frameSequence = obj.FrameSequence;
            if ((frameSequence != 0u)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(frameSequence, dest);
            }
            ProtoVector2 position = obj.Position;
            if ((position != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(position, dest);
                Write(position, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            float rotationAngleRadius = obj.RotationAngleRadius;
            if ((rotationAngleRadius != 0f)) {
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(rotationAngleRadius, dest);
            }
            ProtoVector2 velocity = obj.Velocity;
            if ((velocity != null)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(velocity, dest);
                Write(velocity, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            float angularVelocity = obj.AngularVelocity;
            if ((angularVelocity != 0f)) {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(angularVelocity, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads the float-based body state, with field numbers 1 to 5 matching the writer.
        /// </summary>
        private static NetRigidBodyStateAccuracy Read(NetRigidBodyStateAccuracy obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetRigidBodyStateAccuracy created = new NetRigidBodyStateAccuracy();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint frameSequence = source.ReadUInt32();
                        obj.FrameSequence = frameSequence;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetRigidBodyStateAccuracy created = new NetRigidBodyStateAccuracy();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2 oldPosition = obj.Position;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoVector2 readPosition = Read(oldPosition, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2 position = readPosition;
                        if ((position != null)) {
                            obj.Position = position;
                        }
                        continue;
                    case 3:
                        if ((obj == null)) {
                            NetRigidBodyStateAccuracy created = new NetRigidBodyStateAccuracy();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float rotationAngleRadius = source.ReadSingle();
                        obj.RotationAngleRadius = rotationAngleRadius;
                        continue;
                    case 4:
                        if ((obj == null)) {
                            NetRigidBodyStateAccuracy created = new NetRigidBodyStateAccuracy();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2 oldVelocity = obj.Velocity;
                        token = ProtoReader.StartSubItem(source);
                        ProtoVector2 readVelocity = Read(oldVelocity, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2 velocity = readVelocity;
                        if ((velocity != null)) {
                            obj.Velocity = velocity;
                        }
                        continue;
                    case 5:
                        if ((obj == null)) {
                            NetRigidBodyStateAccuracy created = new NetRigidBodyStateAccuracy();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float angularVelocity = source.ReadSingle();
                        obj.AngularVelocity = angularVelocity;
                        continue;
                    default:
                        if ((obj == null)) {
                            NetRigidBodyStateAccuracy created = new NetRigidBodyStateAccuracy();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetRigidBodyStateAccuracy created = new NetRigidBodyStateAccuracy();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes the int-based counterpart of NetRigidBodyStateAccuracy, with the same field
        /// numbers 1 to 5. The int fields use SignedVariant, i.e. zigzag varints, so small
        /// negatives stay short: RotationAngleRadius -1 becomes 1 and -64 becomes 127, each one
        /// byte, where a plain int32 varint would take ten.
        /// </summary>
        private static void Write(NetRigidBodyStateApproximation obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetRigidBodyStateApproximation))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetRigidBodyStateApproximation), obj.GetType());
            }
            uint frameSequence = obj.FrameSequence;
            if ((frameSequence != 0u)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(frameSequence, dest);
            }
            ProtoVector2Approximation position = obj.Position;
            if ((position != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(position, dest);
                Write(position, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            int rotationAngleRadius = obj.RotationAngleRadius;
            if ((rotationAngleRadius != 0)) {
                // The header carries varint wire type 0, since SignedVariant only selects zigzag
                // for the value. The reader therefore has to be told separately to decode it that
                // way.
                ProtoWriter.WriteFieldHeader(3, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(rotationAngleRadius, dest);
            }
            ProtoVector2Approximation velocity = obj.Velocity;
            if ((velocity != null)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(velocity, dest);
                Write(velocity, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            int angularVelocity = obj.AngularVelocity;
            if ((angularVelocity != 0)) {
                ProtoWriter.WriteFieldHeader(5, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(angularVelocity, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads the int-based body state. The int fields must be read with the zigzag hint to
        /// recover the signed values.
        /// </summary>
        private static NetRigidBodyStateApproximation Read(NetRigidBodyStateApproximation obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetRigidBodyStateApproximation created = new NetRigidBodyStateApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint frameSequence = source.ReadUInt32();
                        obj.FrameSequence = frameSequence;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetRigidBodyStateApproximation created = new NetRigidBodyStateApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2Approximation oldPosition = obj.Position;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoVector2Approximation readPosition = Read(oldPosition, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2Approximation position = readPosition;
                        if ((position != null)) {
                            obj.Position = position;
                        }
                        continue;
                    case 3:
                        if ((obj == null)) {
                            NetRigidBodyStateApproximation created = new NetRigidBodyStateApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Hint switches the reader to zigzag decoding for this varint. Without it,
                        // the bytes written for -1 would read back as 1, and those for 1 as 2.
                        source.Hint(WireType.SignedVariant);
                        int rotationAngleRadius = source.ReadInt32();
                        obj.RotationAngleRadius = rotationAngleRadius;
                        continue;
                    case 4:
                        if ((obj == null)) {
                            NetRigidBodyStateApproximation created = new NetRigidBodyStateApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2Approximation oldVelocity = obj.Velocity;
                        token = ProtoReader.StartSubItem(source);
                        ProtoVector2Approximation readVelocity = Read(oldVelocity, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2Approximation velocity = readVelocity;
                        if ((velocity != null)) {
                            obj.Velocity = velocity;
                        }
                        continue;
                    case 5:
                        if ((obj == null)) {
                            NetRigidBodyStateApproximation created = new NetRigidBodyStateApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.Hint(WireType.SignedVariant);
                        int angularVelocity = source.ReadInt32();
                        obj.AngularVelocity = angularVelocity;
                        continue;
                    default:
                        if ((obj == null)) {
                            NetRigidBodyStateApproximation created = new NetRigidBodyStateApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetRigidBodyStateApproximation created = new NetRigidBodyStateApproximation();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetSerializedHandlerInfo, whose only known field is Messages: repeated
        /// NetHandlerMessage records under field number 3.
        /// </summary>
        private static void Write(NetSerializedHandlerInfo obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetSerializedHandlerInfo))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetSerializedHandlerInfo), obj.GetType());
            }
            List<NetHandlerMessage> messages = obj.Messages;
            if ((messages != null)) {
                List<NetHandlerMessage> items = messages;
                foreach (NetHandlerMessage item in items) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetSerializedHandlerInfo. Field 3 is the only case, so fields 1, 2 and any others
        /// go to extension data.
        /// </summary>
        private static NetSerializedHandlerInfo Read(NetSerializedHandlerInfo obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 3:
                        if ((obj == null)) {
                            NetSerializedHandlerInfo created = new NetSerializedHandlerInfo();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        List<NetHandlerMessage> messages = obj.Messages;
                        if ((messages == null)) {
                            messages = new List<NetHandlerMessage>();
                        }
                        int listField = source.FieldNumber;
                        do {
                            List<NetHandlerMessage> target = messages;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            NetHandlerMessage item = Read(((NetHandlerMessage)(null)), source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        }
                        while (source.TryReadFieldHeader(listField));
                        continue;
                    default:
                        if ((obj == null)) {
                            NetSerializedHandlerInfo created = new NetSerializedHandlerInfo();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetSerializedHandlerInfo created = new NetSerializedHandlerInfo();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetSpawnMessage's SpawnList as repeated field-1 NetSpawnObject records.
        /// </summary>
        private static void Write(NetSpawnMessage obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetSpawnMessage))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetSpawnMessage), obj.GetType());
            }
            List<NetSpawnObject> spawnList = obj.SpawnList;
            if ((spawnList != null)) {
                List<NetSpawnObject> items = spawnList;
                foreach (NetSpawnObject item in items) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads SpawnList elements as new NetSpawnObject instances in wire order, added to the
        /// existing list when there is one.
        /// </summary>
        private static NetSpawnMessage Read(NetSpawnMessage obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetSpawnMessage created = new NetSpawnMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        List<NetSpawnObject> spawnList = obj.SpawnList;
                        if ((spawnList == null)) {
                            spawnList = new List<NetSpawnObject>();
                        }
                        int listField = source.FieldNumber;
                        do {
                            List<NetSpawnObject> target = spawnList;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            NetSpawnObject item = Read(((NetSpawnObject)(null)), source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        }
                        while (source.TryReadFieldHeader(listField));
                        continue;
                    default:
                        if ((obj == null)) {
                            NetSpawnMessage created = new NetSpawnMessage();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetSpawnMessage created = new NetSpawnMessage();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes NetSpawnObject fields 1 to 6: NetId, PrefabId, nested Position, nested
        /// SerializedHandlerInfo, IsPlayer and CreateTime.
        /// </summary>
        private static void Write(NetSpawnObject obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(NetSpawnObject))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(NetSpawnObject), obj.GetType());
            }
            uint netId = obj.NetId;
            if ((netId != 0u)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(netId, dest);
            }
            uint prefabId = obj.PrefabId;
            if ((prefabId != 0u)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(prefabId, dest);
            }
            ProtoVector2 position = obj.Position;
            if ((position != null)) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(position, dest);
                Write(position, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            NetSerializedHandlerInfo serializedHandlerInfo = obj.SerializedHandlerInfo;
            if ((serializedHandlerInfo != null)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(serializedHandlerInfo, dest);
                Write(serializedHandlerInfo, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // Booleans are sent only when true, as 28 01 for field 5. False is left out, so a
            // reader merging into an object whose IsPlayer is already true keeps true.
            bool isPlayer = obj.IsPlayer;
            if (isPlayer) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isPlayer, dest);
            }
            float createTime = obj.CreateTime;
            if ((createTime != 0f)) {
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(createTime, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads NetSpawnObject. Position and SerializedHandlerInfo merge into existing instances,
        /// and the scalar fields overwrite.
        /// </summary>
        private static NetSpawnObject Read(NetSpawnObject obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            NetSpawnObject created = new NetSpawnObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint netId = source.ReadUInt32();
                        obj.NetId = netId;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            NetSpawnObject created = new NetSpawnObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint prefabId = source.ReadUInt32();
                        obj.PrefabId = prefabId;
                        continue;
                    case 3:
                        if ((obj == null)) {
                            NetSpawnObject created = new NetSpawnObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2 oldPosition = obj.Position;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoVector2 readPosition = Read(oldPosition, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2 position = readPosition;
                        if ((position != null)) {
                            obj.Position = position;
                        }
                        continue;
                    case 4:
                        if ((obj == null)) {
                            NetSpawnObject created = new NetSpawnObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        NetSerializedHandlerInfo oldHandlerInfo = obj.SerializedHandlerInfo;
                        // token reuses the variable declared in the case 3 section, through the
                        // shared switch scope.
                        token = ProtoReader.StartSubItem(source);
                        NetSerializedHandlerInfo readHandlerInfo = Read(oldHandlerInfo, source);
                        ProtoReader.EndSubItem(token, source);
                        NetSerializedHandlerInfo serializedHandlerInfo = readHandlerInfo;
                        if ((serializedHandlerInfo != null)) {
                            obj.SerializedHandlerInfo = serializedHandlerInfo;
                        }
                        continue;
                    case 5:
                        if ((obj == null)) {
                            NetSpawnObject created = new NetSpawnObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        bool isPlayer = source.ReadBoolean();
                        obj.IsPlayer = isPlayer;
                        continue;
                    case 6:
                        if ((obj == null)) {
                            NetSpawnObject created = new NetSpawnObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float createTime = source.ReadSingle();
                        obj.CreateTime = createTime;
                        continue;
                    default:
                        if ((obj == null)) {
                            NetSpawnObject created = new NetSpawnObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                NetSpawnObject created = new NetSpawnObject();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes ProtoGameObject: NetId as field 1, the nested float ProtoTransform as field 2,
        /// PrefabId as field 3, and the nested int ProtoTransformApproximation as field 4. The two
        /// transforms are written independently, so an object can carry either, both or neither.
        /// </summary>
        private static void Write(ProtoGameObject obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(ProtoGameObject))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(ProtoGameObject), obj.GetType());
            }
            uint netId = obj.NetId;
            if ((netId != 0u)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(netId, dest);
            }
            ProtoTransform transform = obj.Transform;
            if ((transform != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(transform, dest);
                Write(transform, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            uint prefabId = obj.PrefabId;
            if ((prefabId != 0u)) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteUInt32(prefabId, dest);
            }
            ProtoTransformApproximation transformApproximation = obj.TransformApproximation;
            if ((transformApproximation != null)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(transformApproximation, dest);
                Write(transformApproximation, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads ProtoGameObject. Each transform form merges into the matching existing property.
        /// </summary>
        private static ProtoGameObject Read(ProtoGameObject obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            ProtoGameObject created = new ProtoGameObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint netId = source.ReadUInt32();
                        obj.NetId = netId;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            ProtoGameObject created = new ProtoGameObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoTransform oldTransform = obj.Transform;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoTransform readTransform = Read(oldTransform, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoTransform transform = readTransform;
                        if ((transform != null)) {
                            obj.Transform = transform;
                        }
                        continue;
                    case 3:
                        if ((obj == null)) {
                            ProtoGameObject created = new ProtoGameObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        uint prefabId = source.ReadUInt32();
                        obj.PrefabId = prefabId;
                        continue;
                    case 4:
                        if ((obj == null)) {
                            ProtoGameObject created = new ProtoGameObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoTransformApproximation oldApproximation = obj.TransformApproximation;
                        token = ProtoReader.StartSubItem(source);
                        ProtoTransformApproximation readApproximation = Read(oldApproximation, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoTransformApproximation transformApproximation = readApproximation;
                        if ((transformApproximation != null)) {
                            obj.TransformApproximation = transformApproximation;
                        }
                        continue;
                    default:
                        if ((obj == null)) {
                            ProtoGameObject created = new ProtoGameObject();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                ProtoGameObject created = new ProtoGameObject();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes ProtoTransform using field numbers 1, 2, 4 and 5 for Position,
        /// RotationAngleRadius, Velocity and AngularVelocity. Number 3 is not written here.
        /// </summary>
        private static void Write(ProtoTransform obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(ProtoTransform))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(ProtoTransform), obj.GetType());
            }
            ProtoVector2 position = obj.Position;
            if ((position != null)) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(position, dest);
                Write(position, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            float rotationAngleRadius = obj.RotationAngleRadius;
            if ((rotationAngleRadius != 0f)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(rotationAngleRadius, dest);
            }
            ProtoVector2 velocity = obj.Velocity;
            if ((velocity != null)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(velocity, dest);
                Write(velocity, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            float angularVelocity = obj.AngularVelocity;
            if ((angularVelocity != 0f)) {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(angularVelocity, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads ProtoTransform. There is no case 3, so a field 3 from a peer is kept as extension
        /// data and written back by the Write above.
        /// </summary>
        private static ProtoTransform Read(ProtoTransform obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            ProtoTransform created = new ProtoTransform();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2 oldPosition = obj.Position;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoVector2 readPosition = Read(oldPosition, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2 position = readPosition;
                        if ((position != null)) {
                            obj.Position = position;
                        }
                        continue;
                    case 2:
                        if ((obj == null)) {
                            ProtoTransform created = new ProtoTransform();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float rotationAngleRadius = source.ReadSingle();
                        obj.RotationAngleRadius = rotationAngleRadius;
                        continue;
                    case 4:
                        if ((obj == null)) {
                            ProtoTransform created = new ProtoTransform();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2 oldVelocity = obj.Velocity;
                        token = ProtoReader.StartSubItem(source);
                        ProtoVector2 readVelocity = Read(oldVelocity, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2 velocity = readVelocity;
                        if ((velocity != null)) {
                            obj.Velocity = velocity;
                        }
                        continue;
                    case 5:
                        if ((obj == null)) {
                            ProtoTransform created = new ProtoTransform();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float angularVelocity = source.ReadSingle();
                        obj.AngularVelocity = angularVelocity;
                        continue;
                    default:
                        if ((obj == null)) {
                            ProtoTransform created = new ProtoTransform();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                ProtoTransform created = new ProtoTransform();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Int counterpart of ProtoTransform, with the same field numbers 1, 2, 4 and 5. The
        /// rotation and angular velocity use zigzag varints as in NetRigidBodyStateApproximation,
        /// and the vectors are ProtoVector2Approximation.
        /// </summary>
        private static void Write(ProtoTransformApproximation obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(ProtoTransformApproximation))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(ProtoTransformApproximation), obj.GetType());
            }
            ProtoVector2Approximation position = obj.Position;
            if ((position != null)) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(position, dest);
                Write(position, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            int rotationAngleRadius = obj.RotationAngleRadius;
            if ((rotationAngleRadius != 0)) {
                ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(rotationAngleRadius, dest);
            }
            ProtoVector2Approximation velocity = obj.Velocity;
            if ((velocity != null)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(velocity, dest);
                Write(velocity, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            int angularVelocity = obj.AngularVelocity;
            if ((angularVelocity != 0)) {
                ProtoWriter.WriteFieldHeader(5, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(angularVelocity, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads ProtoTransformApproximation. Fields 2 and 5 need the zigzag hint, and the vector
        /// fields merge into existing objects.
        /// </summary>
        private static ProtoTransformApproximation Read(ProtoTransformApproximation obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            ProtoTransformApproximation created = new ProtoTransformApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2Approximation oldPosition = obj.Position;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        ProtoVector2Approximation readPosition = Read(oldPosition, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2Approximation position = readPosition;
                        if ((position != null)) {
                            obj.Position = position;
                        }
                        continue;
                    case 2:
                        if ((obj == null)) {
                            ProtoTransformApproximation created = new ProtoTransformApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.Hint(WireType.SignedVariant);
                        int rotationAngleRadius = source.ReadInt32();
                        obj.RotationAngleRadius = rotationAngleRadius;
                        continue;
                    case 4:
                        if ((obj == null)) {
                            ProtoTransformApproximation created = new ProtoTransformApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        ProtoVector2Approximation oldVelocity = obj.Velocity;
                        token = ProtoReader.StartSubItem(source);
                        ProtoVector2Approximation readVelocity = Read(oldVelocity, source);
                        ProtoReader.EndSubItem(token, source);
                        ProtoVector2Approximation velocity = readVelocity;
                        if ((velocity != null)) {
                            obj.Velocity = velocity;
                        }
                        continue;
                    case 5:
                        if ((obj == null)) {
                            ProtoTransformApproximation created = new ProtoTransformApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.Hint(WireType.SignedVariant);
                        int angularVelocity = source.ReadInt32();
                        obj.AngularVelocity = angularVelocity;
                        continue;
                    default:
                        if ((obj == null)) {
                            ProtoTransformApproximation created = new ProtoTransformApproximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                ProtoTransformApproximation created = new ProtoTransformApproximation();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes a ProtoVector2 as two fixed 4-byte floats, X in field 1 and Y in field 2.
        /// Example: X 1.0 and Y 0 give 0D 00 00 80 3F, five bytes, with Y omitted.
        /// </summary>
        private static void Write(ProtoVector2 obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(ProtoVector2))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(ProtoVector2), obj.GetType());
            }
            float x = obj.X;
            if ((x != 0f)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(x, dest);
            }
            float y = obj.Y;
            if ((y != 0f)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(y, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads a ProtoVector2. A missing component keeps its current value, so merging X-only
        /// bytes into an existing vector leaves Y unchanged.
        /// </summary>
        private static ProtoVector2 Read(ProtoVector2 obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            ProtoVector2 created = new ProtoVector2();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float x = source.ReadSingle();
                        obj.X = x;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            ProtoVector2 created = new ProtoVector2();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        float y = source.ReadSingle();
                        obj.Y = y;
                        continue;
                    default:
                        if ((obj == null)) {
                            ProtoVector2 created = new ProtoVector2();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                ProtoVector2 created = new ProtoVector2();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Writes ProtoVector2Approximation with zigzag varints. X -3 and Y 2 give 08 05 10 04.
        /// </summary>
        private static void Write(ProtoVector2Approximation obj, ProtoWriter dest) {
            if ((obj.GetType() != typeof(ProtoVector2Approximation))) {
                TypeModel.ThrowUnexpectedSubtype(typeof(ProtoVector2Approximation), obj.GetType());
            }
            int x = obj.X;
            if ((x != 0)) {
                ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(x, dest);
            }
            int y = obj.Y;
            if ((y != 0)) {
                ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(y, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }
        
        /// <summary>
        /// Reads both components with the zigzag hint, mirroring the writer. For example, 08 05
        /// yields X -3.
        /// </summary>
        private static ProtoVector2Approximation Read(ProtoVector2Approximation obj, ProtoReader source) {
            int fieldNumber;
            while (((fieldNumber = source.ReadFieldHeader()) > 0)) {
                switch (fieldNumber) {
                    case 1:
                        if ((obj == null)) {
                            ProtoVector2Approximation created = new ProtoVector2Approximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.Hint(WireType.SignedVariant);
                        int x = source.ReadInt32();
                        obj.X = x;
                        continue;
                    case 2:
                        if ((obj == null)) {
                            ProtoVector2Approximation created = new ProtoVector2Approximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.Hint(WireType.SignedVariant);
                        int y = source.ReadInt32();
                        obj.Y = y;
                        continue;
                    default:
                        if ((obj == null)) {
                            ProtoVector2Approximation created = new ProtoVector2Approximation();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if ((obj == null)) {
                ProtoVector2Approximation created = new ProtoVector2Approximation();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }
        
        /// <summary>
        /// Returns the key that Serialize and Deserialize use for a type, or -1 for any type not in
        /// knownTypes. The lookup is by exact Type, so subclasses of listed types also get -1.
        /// </summary>
        protected override int GetKeyImpl(Type type) {
            int key;
            if (knownTypes.TryGetValue(type, out key)) {
                return key;
            }
            return -1;
        }
        
        /// <summary>
        /// Dispatches a value to the Write overload for its key. The cast must match the key: key 5
        /// with a value that is not a NetCommandMessage throws InvalidCastException. A key outside
        /// 0 to 21 writes nothing and raises no error.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoWriter dest) {
            switch (key) {
                case 0:
                    Write(((DebugTime)(value)), dest);
                    break;
                case 1:
                    Write(((MessageHeader)(value)), dest);
                    break;
                case 2:
                    Write(((NetAddPlayerReq)(value)), dest);
                    break;
                case 3:
                    Write(((NetAddPlayerRsp)(value)), dest);
                    break;
                case 4:
                    // Key 4 unboxes the value as NetCommand and writes it as field 1 through the
                    // enum Write.
                    Write(((NetCommand)(value)), dest);
                    break;
                case 5:
                    Write(((NetCommandMessage)(value)), dest);
                    break;
                case 6:
                    Write(((NetDestoryMessage)(value)), dest);
                    break;
                case 7:
                    Write(((NetHandlerMessage)(value)), dest);
                    break;
                case 8:
                    Write(((NetMoveMsg)(value)), dest);
                    break;
                case 9:
                    Write(((NetObjectEnterMsg)(value)), dest);
                    break;
                case 10:
                    Write(((NetObjectLeaveMsg)(value)), dest);
                    break;
                case 11:
                    Write(((NetRigidBodyState)(value)), dest);
                    break;
                case 12:
                    Write(((NetRigidBodyStateAccuracy)(value)), dest);
                    break;
                case 13:
                    Write(((NetRigidBodyStateApproximation)(value)), dest);
                    break;
                case 14:
                    Write(((NetSerializedHandlerInfo)(value)), dest);
                    break;
                case 15:
                    Write(((NetSpawnMessage)(value)), dest);
                    break;
                case 16:
                    Write(((NetSpawnObject)(value)), dest);
                    break;
                case 17:
                    Write(((ProtoGameObject)(value)), dest);
                    break;
                case 18:
                    Write(((ProtoTransform)(value)), dest);
                    break;
                case 19:
                    Write(((ProtoTransformApproximation)(value)), dest);
                    break;
                case 20:
                    Write(((ProtoVector2)(value)), dest);
                    break;
                case 21:
                    Write(((ProtoVector2Approximation)(value)), dest);
                    break;
            }
        }
        
        /// <summary>
        /// Dispatches to the Read overload for the key, passing value as the object to merge into,
        /// or null for a fresh one. A key outside 0 to 21 returns null.
        /// </summary>
        protected override object Deserialize(int key, object value, ProtoReader source) {
            switch (key) {
                case 0:
                    return Read(((DebugTime)(value)), source);
                case 1:
                    return Read(((MessageHeader)(value)), source);
                case 2:
                    return Read(((NetAddPlayerReq)(value)), source);
                case 3:
                    return Read(((NetAddPlayerRsp)(value)), source);
                case 4:
                    // The enum goes through ReadBoxedNetCommand because a null value cannot be
                    // cast to the NetCommand value type.
                    return ReadBoxedNetCommand(value, source);
                case 5:
                    return Read(((NetCommandMessage)(value)), source);
                case 6:
                    return Read(((NetDestoryMessage)(value)), source);
                case 7:
                    return Read(((NetHandlerMessage)(value)), source);
                case 8:
                    return Read(((NetMoveMsg)(value)), source);
                case 9:
                    return Read(((NetObjectEnterMsg)(value)), source);
                case 10:
                    return Read(((NetObjectLeaveMsg)(value)), source);
                case 11:
                    return Read(((NetRigidBodyState)(value)), source);
                case 12:
                    return Read(((NetRigidBodyStateAccuracy)(value)), source);
                case 13:
                    return Read(((NetRigidBodyStateApproximation)(value)), source);
                case 14:
                    return Read(((NetSerializedHandlerInfo)(value)), source);
                case 15:
                    return Read(((NetSpawnMessage)(value)), source);
                case 16:
                    return Read(((NetSpawnObject)(value)), source);
                case 17:
                    return Read(((ProtoGameObject)(value)), source);
                case 18:
                    return Read(((ProtoTransform)(value)), source);
                case 19:
                    return Read(((ProtoTransformApproximation)(value)), source);
                case 20:
                    return Read(((ProtoVector2)(value)), source);
                case 21:
                    return Read(((ProtoVector2Approximation)(value)), source);
            }
            return null;
        }
        
        /// <summary>
        /// Unboxes value when present and otherwise uses the enum's zero value. Either way, Read
        /// ignores that argument and returns the member decoded from the wire, boxed again as
        /// object.
        /// </summary>
        internal static object ReadBoxedNetCommand(object value, ProtoReader source) {
            if ((value != null)) {
                return Read(((NetCommand)(value)), source);
            }
            else {
                return Read(new NetCommand(), source);
            }
        }
        
        /// <summary>
        /// Fills knownTypes once, before the class is first used. Keys 0 to 21 follow the case
        /// labels in Serialize and Deserialize, so adding a type means a new Add here plus matching
        /// cases in both switches and new Write and Read overloads. Dictionary.Add throws on a
        /// duplicate type, which would surface as a TypeInitializationException on first use.
        /// </summary>
        static ServerProtobufSerializer() {
            // Capacity 22 equals the number of entries below, so the table does not resize while
            // it is being filled.
            ServerProtobufSerializer.knownTypes = new Dictionary<Type, int>(22);
            ServerProtobufSerializer.knownTypes.Add(typeof(DebugTime), 0);
            ServerProtobufSerializer.knownTypes.Add(typeof(MessageHeader), 1);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetAddPlayerReq), 2);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetAddPlayerRsp), 3);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetCommand), 4);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetCommandMessage), 5);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetDestoryMessage), 6);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetHandlerMessage), 7);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetMoveMsg), 8);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetObjectEnterMsg), 9);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetObjectLeaveMsg), 10);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetRigidBodyState), 11);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetRigidBodyStateAccuracy), 12);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetRigidBodyStateApproximation), 13);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetSerializedHandlerInfo), 14);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetSpawnMessage), 15);
            ServerProtobufSerializer.knownTypes.Add(typeof(NetSpawnObject), 16);
            ServerProtobufSerializer.knownTypes.Add(typeof(ProtoGameObject), 17);
            ServerProtobufSerializer.knownTypes.Add(typeof(ProtoTransform), 18);
            ServerProtobufSerializer.knownTypes.Add(typeof(ProtoTransformApproximation), 19);
            ServerProtobufSerializer.knownTypes.Add(typeof(ProtoVector2), 20);
            ServerProtobufSerializer.knownTypes.Add(typeof(ProtoVector2Approximation), 21);
        }
    }
}

/*
 * Serializes the ranking messages with protobuf-net: each message or enum type has a static Write
 * that emits its non-default fields as tagged protobuf fields, and a Read that loops over field
 * headers and fills an instance. Nested messages are written and read through the same overloads,
 * wrapped in StartSubItem/EndSubItem so each becomes a length-prefixed block: RankInfo inside
 * RankList, RankList inside RankListUpdateRsp, and PlayerScoreInfo inside RankListRsp. Write skips
 * zero numbers, false, null or empty strings, null lists and the World enum member, so on read
 * those members keep whatever the new or passed-in instance already holds. Read keeps fields it
 * does not recognise as extension data, and Write appends that data after the known fields.
 */
namespace TestGame.Protocol
{
    public sealed partial class MyProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes X as field 1 and Y as field 2, each as a header byte followed by a 4-byte
        /// little-endian float. A zero coordinate writes nothing: the vector (0, 3.5) produces only
        /// the header 0x15 (field 2, fixed32) and four bytes, and (0, 0) produces no bytes at all.
        /// </summary>
        private static void Write(MeltaLin.Protocol.ProtoVector2 item, ProtoBuf.ProtoWriter dest)
        {
            System.Type type;
            // Exact-type check: a subclass instance makes ThrowUnexpectedSubtype raise, because
            // this writer knows only the declared fields. A null item fails earlier, at GetType,
            // with a NullReferenceException, so callers must pass a non-null value.
            if ((item).GetType() != typeof(MeltaLin.Protocol.ProtoVector2))
            {
                type = (item).GetType();
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.ProtoVector2), type);
            }
            {
                float val = (item).X;
                // The comparison is with 0f. Negative zero equals zero and is skipped, so it reads
                // back as whatever the new instance holds. NaN is unequal to everything and is
                // therefore written.
                if (val != (((float)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.Fixed32, dest);
                    ProtoBuf.ProtoWriter.WriteSingle(val, dest);
                }
            }
            {
                float val = (item).Y;
                if (val != (((float)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), ProtoBuf.WireType.Fixed32, dest);
                    ProtoBuf.ProtoWriter.WriteSingle(val, dest);
                }
            }
            // Writes back, after the known fields, any unrecognised fields that an earlier Read
            // stored on this item, so they survive a read-then-write round trip.
            ProtoBuf.ProtoWriter.AppendExtensionData(item, dest);
        }
        /// <summary>
        /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current message
        /// or sub-item. A non-null result passed in is updated in place, so a later occurrence
        /// merges into an earlier one. When result is null, an instance is created on the first
        /// field and registered with NoteObject before any value is stored on it.
        /// </summary>
        private static MeltaLin.Protocol.ProtoVector2 Read(MeltaLin.Protocol.ProtoVector2 result, ProtoBuf.ProtoReader source)
        {
            int num;
            // The header is read only here, so every case must consume its field's payload before
            // the next iteration. Otherwise the next ReadFieldHeader would parse payload bytes as
            // a tag.
            while (((num = (source).ReadFieldHeader())) > (((int)(0))))
            {
                switch (num)
                {
                    case ((int)(1)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.ProtoVector2();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // ReadSingle consumes the four float bytes. If field 1 appears more
                            // than once, the last value wins.
                            float value = (source).ReadSingle();
                            (result).X = value;
                        }
                        continue;
                    case ((int)(2)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.ProtoVector2();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            float value = (source).ReadSingle();
                            (result).Y = value;
                        }
                        continue;
                    // Any field number other than 1 and 2 is copied into the object's extension
                    // data instead of being dropped. That copy also advances the reader past the
                    // field's payload.
                    default:
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.ProtoVector2();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            source.AppendExtensionData(result);
                        }
                        break;
                }
            }
            // A message with no fields still returns a fresh instance rather than null. This is
            // how a (0, 0) vector, which Write emits as zero bytes, comes back as a new default
            // instance.
            if (((result)) == null)
            {
                result = new MeltaLin.Protocol.ProtoVector2();
                ProtoBuf.ProtoReader.NoteObject(result, source);
            }
            return result;
        }
        /// <summary>
        /// PlayerId is field 1, written as length-delimited UTF-8. Score and PlayerIdHash are
        /// varint fields 2 and 3. Example: PlayerId "a", Score 0 and PlayerIdHash 7 give the bytes
        /// 0x0A 0x01 0x61 then 0x18 0x07; Score is absent.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankInfo item, ProtoBuf.ProtoWriter dest)
        {
            System.Type type;
            if ((item).GetType() != typeof(MeltaLin.Protocol.RankInfo))
            {
                type = (item).GetType();
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RankInfo), type);
            }
            {
                string val = (item).PlayerId;
                // The casts to object make this a reference test for null, with no string operator
                // involved. Empty strings are skipped as well, so null and "" look the same on the
                // wire.
                if (((((object)(val)) != ((object)(null)))) && (!(val == "")))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
            {
                int val = (item).Score;
                // Zero is skipped. Under the protobuf int32 encoding, a negative value is written
                // as a sign-extended varint ten bytes long.
                if (val != (((int)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                int val = (item).PlayerIdHash;
                if (val != (((int)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(3)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(item, dest);
        }
        /// <summary>
        /// Follows the same loop as the ProtoVector2 reader. Fields absent from the stream leave
        /// the matching properties as they were on the passed-in or newly created instance.
        /// </summary>
        private static MeltaLin.Protocol.RankInfo Read(MeltaLin.Protocol.RankInfo result, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = (source).ReadFieldHeader())) > (((int)(0))))
            {
                switch (num)
                {
                    case ((int)(1)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // A null from ReadString leaves the existing PlayerId untouched.
                            // Otherwise the last occurrence of field 1 wins.
                            string value = (source).ReadString();
                            if (((object)(value)) != ((object)(null)))
                            {
                                (result).PlayerId = value;
                            }
                        }
                        continue;
                    case ((int)(2)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // ReadInt32 decodes the varint, and the value is stored as-is with no
                            // range check. A later field 2 replaces an earlier one.
                            int value = (source).ReadInt32();
                            (result).Score = value;
                        }
                        continue;
                    case ((int)(3)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            int value = (source).ReadInt32();
                            (result).PlayerIdHash = value;
                        }
                        continue;
                    default:
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            source.AppendExtensionData(result);
                        }
                        break;
                }
            }
            if (((result)) == null)
            {
                result = new MeltaLin.Protocol.RankInfo();
                ProtoBuf.ProtoReader.NoteObject(result, source);
            }
            return result;
        }
        /// <summary>
        /// Writes Type as field 1, then each RankInfo in RankItems as its own field 2 entry, in
        /// list order.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankList item, ProtoBuf.ProtoWriter dest)
        {
            System.Type type;
            if ((item).GetType() != typeof(MeltaLin.Protocol.RankList))
            {
                type = (item).GetType();
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RankList), type);
            }
            {
                MeltaLin.Protocol.RankList.RankType val = (item).Type;
                // World is treated as the default and omitted. Friend reaches the switch and is
                // written as wire value 2, and any value outside the two named members throws
                // through ThrowEnumException.
                if (val != MeltaLin.Protocol.RankList.RankType.World)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case MeltaLin.Protocol.RankList.RankType.World:
                            ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                            break;
                        case MeltaLin.Protocol.RankList.RankType.Friend:
                            ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }
            {
                System.Collections.Generic.List<MeltaLin.Protocol.RankInfo> val = (item).RankItems;
                // A null list writes nothing, and an empty list also writes nothing, so a reader
                // cannot tell the two apart.
                if (val != null)
                {
                    System.Collections.Generic.List<MeltaLin.Protocol.RankInfo> arr = val;
                    {
                        // Iterates with the List<T> struct enumerator. If RankItems is modified
                        // during the write, MoveNext throws InvalidOperationException.
                        System.Collections.Generic.List<MeltaLin.Protocol.RankInfo>.Enumerator enumerator = arr.GetEnumerator();
                        for (; enumerator.MoveNext();)
                        {
                            MeltaLin.Protocol.RankInfo val0 = enumerator.Current;
                            // Each item is a separate field 2 with the length-delimited wire type,
                            // so the list is not packed. StartSubItem opens the length-prefixed
                            // block and EndSubItem closes it with the returned token once the
                            // nested Write has produced the item's bytes. These three calls must
                            // stay paired and in this order.
                            ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), ProtoBuf.WireType.String, dest);
                            ProtoBuf.SubItemToken key = ProtoBuf.ProtoWriter.StartSubItem(val0, dest);
                            // Resolves to the RankInfo overload, which repeats the exact-type
                            // check for every element.
                            Write(val0, dest);
                            ProtoBuf.ProtoWriter.EndSubItem(key, dest);
                        }
                    }
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(item, dest);
        }
        /// <summary>
        /// Reads Type from field 1 and the RankInfo entries from field 2. The local val holds the
        /// decoded enum between the switch that maps it and the store into Type.
        /// </summary>
        private static MeltaLin.Protocol.RankList Read(MeltaLin.Protocol.RankList result, ProtoBuf.ProtoReader source)
        {
            MeltaLin.Protocol.RankList.RankType val = default(MeltaLin.Protocol.RankList.RankType);
            int num;
            while (((num = (source).ReadFieldHeader())) > (((int)(0))))
            {
                switch (num)
                {
                    case ((int)(1)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankList();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // Wire value 1 maps to World and 2 maps to Friend. Any other number, 0
                            // included, makes ThrowEnumException raise, so the assignment to Type
                            // is reached only for the two known values.
                            int value = (source).ReadInt32();
                            switch (value)
                            {
                                case ((int)(1)):
                                    val = MeltaLin.Protocol.RankList.RankType.World;
                                    break;
                                case ((int)(2)):
                                    val = MeltaLin.Protocol.RankList.RankType.Friend;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(MeltaLin.Protocol.RankList.RankType), value);
                                    break;
                            }
                            (result).Type = val;
                        }
                        continue;
                    case ((int)(2)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankList();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // Starts from the list already on the instance when there is one, so a
                            // later run of field 2 entries adds after the earlier ones instead of
                            // replacing them. When the property is null, a new local list is
                            // created.
                            System.Collections.Generic.List<MeltaLin.Protocol.RankInfo> val0 = (result).RankItems;
                            if (val0 == null)
                            {
                                val0 = new System.Collections.Generic.List<MeltaLin.Protocol.RankInfo>();
                            }
                            // FieldNumber is the number of the header just read.
                            // TryReadFieldHeader consumes the next header only if it carries that
                            // same number, so a run of adjacent entries is read in this inner
                            // loop. Any other field falls back to the outer switch.
                            int num0 = (source).FieldNumber;
                            do
                            {
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // default(RankInfo) is null, so the nested Read creates a
                                // brand-new instance for each element, and elements never merge
                                // with one another.
                                MeltaLin.Protocol.RankInfo val1 = Read(default(MeltaLin.Protocol.RankInfo), source);
                                // EndSubItem takes the token from StartSubItem and returns the
                                // reader to the enclosing message's bounds, so it must follow the
                                // nested Read and come before the next header is tried.
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                val0.Add(val1);
                            }
                            while (((source).TryReadFieldHeader(num0)));
                        }
                        continue;
                    default:
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankList();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            source.AppendExtensionData(result);
                        }
                        break;
                }
            }
            if (((result)) == null)
            {
                result = new MeltaLin.Protocol.RankList();
                ProtoBuf.ProtoReader.NoteObject(result, source);
            }
            return result;
        }
        /// <summary>
        /// Writes the enum as a complete one-field message: a field 1 varint header, then 1 for
        /// World or 2 for Friend. Unlike the member writer inside RankList, this writer does not
        /// skip World. Undefined values throw.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankList.RankType item, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.Variant, dest);
            switch (item)
            {
                case MeltaLin.Protocol.RankList.RankType.World:
                    ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                    break;
                case MeltaLin.Protocol.RankList.RankType.Friend:
                    ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, item);
                    break;
            }
        }
        /// <summary>
        /// Reads no field header itself, so the caller must already have consumed the header for
        /// field 1. The incoming result is never consulted; the value comes entirely from the next
        /// varint.
        /// </summary>
        private static MeltaLin.Protocol.RankList.RankType Read(MeltaLin.Protocol.RankList.RankType result, ProtoBuf.ProtoReader source)
        {
            int value = (source).ReadInt32();
            switch (value)
            {
                case ((int)(1)):
                    return MeltaLin.Protocol.RankList.RankType.World;
                case ((int)(2)):
                    return MeltaLin.Protocol.RankList.RankType.Friend;
                default:
                    source.ThrowEnumException(typeof(MeltaLin.Protocol.RankList.RankType), value);
                    break;
            }
            // C# requires a value on the path that follows ThrowEnumException, and this return
            // supplies it.
            return default(MeltaLin.Protocol.RankList.RankType);
        }
        /// <summary>
        /// Has a single field: the nested RankList as length-delimited field 1, omitted when null.
        /// A non-null RankList whose members are all at their defaults still writes the header and
        /// a zero-length block, and that reads back as a new RankList rather than null.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankListUpdateRsp item, ProtoBuf.ProtoWriter dest)
        {
            System.Type type;
            if ((item).GetType() != typeof(MeltaLin.Protocol.RankListUpdateRsp))
            {
                type = (item).GetType();
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RankListUpdateRsp), type);
            }
            {
                MeltaLin.Protocol.RankList val = (item).RankList;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken key = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(key, dest);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(item, dest);
        }
        /// <summary>
        /// Reads field 1 into the RankList and keeps every other field as extension data. An empty
        /// message yields a new instance whose RankList stays as the constructor left it.
        /// </summary>
        private static MeltaLin.Protocol.RankListUpdateRsp Read(MeltaLin.Protocol.RankListUpdateRsp result, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = (source).ReadFieldHeader())) > (((int)(0))))
            {
                switch (num)
                {
                    case ((int)(1)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankListUpdateRsp();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // Passes the current RankList into the nested Read. A second field 1
                            // therefore updates the same object, and its scalar Type is
                            // overwritten by the later value.
                            MeltaLin.Protocol.RankList val = (result).RankList;
                            {
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                val = Read(val, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            // The nested Read creates an instance whenever it is given null, so
                            // val is non-null here and the property is always set.
                            if (((object)(val)) != null)
                            {
                                (result).RankList = val;
                            }
                        }
                        continue;
                    default:
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankListUpdateRsp();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            source.AppendExtensionData(result);
                        }
                        break;
                }
            }
            if (((result)) == null)
            {
                result = new MeltaLin.Protocol.RankListUpdateRsp();
                ProtoBuf.ProtoReader.NoteObject(result, source);
            }
            return result;
        }
        /// <summary>
        /// Has four fields: 1 Type, with World omitted; 2 StartIndex; 3 Num; and 4 PlayerId, each
        /// left out at its zero or empty value. Example: Friend, StartIndex 0, Num 20 and PlayerId
        /// null write 0x08 0x02 then 0x18 0x14, and nothing else.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankServer.GetRankListReq item, ProtoBuf.ProtoWriter dest)
        {
            System.Type type;
            if ((item).GetType() != typeof(MeltaLin.Protocol.RankServer.GetRankListReq))
            {
                type = (item).GetType();
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RankServer.GetRankListReq), type);
            }
            {
                MeltaLin.Protocol.RankServer.RankListType val = (item).Type;
                // Uses the same enum rule as RankList: World is not written, Friend goes out as 2,
                // and any other value throws.
                if (val != MeltaLin.Protocol.RankServer.RankListType.World)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case MeltaLin.Protocol.RankServer.RankListType.World:
                            ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                            break;
                        case MeltaLin.Protocol.RankServer.RankListType.Friend:
                            ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }
            {
                int val = (item).StartIndex;
                if (val != (((int)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                int val = (item).Num;
                if (val != (((int)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(3)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                string val = (item).PlayerId;
                if (((((object)(val)) != ((object)(null)))) && (!(val == "")))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(4)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(item, dest);
        }
        /// <summary>
        /// Reads Type, StartIndex, Num and PlayerId from fields 1 to 4. Fields absent from the
        /// stream keep the values on the passed-in or newly created instance, so World, 0 and null
        /// travel as absence.
        /// </summary>
        private static MeltaLin.Protocol.RankServer.GetRankListReq Read(MeltaLin.Protocol.RankServer.GetRankListReq result, ProtoBuf.ProtoReader source)
        {
            // Starts at the enum's default value. Because unknown wire values throw, val has
            // always been set from the switch before it is stored.
            MeltaLin.Protocol.RankServer.RankListType val = default(MeltaLin.Protocol.RankServer.RankListType);
            int num;
            while (((num = (source).ReadFieldHeader())) > (((int)(0))))
            {
                switch (num)
                {
                    case ((int)(1)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.GetRankListReq();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            int value = (source).ReadInt32();
                            switch (value)
                            {
                                case ((int)(1)):
                                    val = MeltaLin.Protocol.RankServer.RankListType.World;
                                    break;
                                case ((int)(2)):
                                    val = MeltaLin.Protocol.RankServer.RankListType.Friend;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(MeltaLin.Protocol.RankServer.RankListType), value);
                                    break;
                            }
                            (result).Type = val;
                        }
                        continue;
                    case ((int)(2)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.GetRankListReq();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // StartIndex and Num arrive as plain varints with no bounds check, so
                            // negative or zero values are stored as given.
                            int value = (source).ReadInt32();
                            (result).StartIndex = value;
                        }
                        continue;
                    case ((int)(3)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.GetRankListReq();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            int value = (source).ReadInt32();
                            (result).Num = value;
                        }
                        continue;
                    case ((int)(4)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.GetRankListReq();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // As with RankInfo, a null string does not overwrite PlayerId, and the
                            // last field 4 wins.
                            string value = (source).ReadString();
                            if (((object)(value)) != ((object)(null)))
                            {
                                (result).PlayerId = value;
                            }
                        }
                        continue;
                    default:
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.GetRankListReq();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            source.AppendExtensionData(result);
                        }
                        break;
                }
            }
            if (((result)) == null)
            {
                result = new MeltaLin.Protocol.RankServer.GetRankListReq();
                ProtoBuf.ProtoReader.NoteObject(result, source);
            }
            return result;
        }
        /// <summary>
        /// Writes five fields in number order: PlayerId, Score, IsRobot, PlayerName and Rank.
        /// Example: PlayerId "x", Score 10, IsRobot false, PlayerName "" and Rank 3 write only
        /// fields 1, 2 and 5, as 0x0A 0x01 0x78, 0x10 0x0A and 0x28 0x03.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankServer.PlayerScoreInfo item, ProtoBuf.ProtoWriter dest)
        {
            System.Type type;
            if ((item).GetType() != typeof(MeltaLin.Protocol.RankServer.PlayerScoreInfo))
            {
                type = (item).GetType();
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RankServer.PlayerScoreInfo), type);
            }
            {
                string val = (item).PlayerId;
                if (((((object)(val)) != ((object)(null)))) && (!(val == "")))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
            {
                int val = (item).Score;
                if (val != (((int)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                bool val = (item).IsRobot;
                // The bool is written only when true, as varint 1, so false and absent look the
                // same on the wire.
                if (val)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(3)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
                }
            }
            {
                string val = (item).PlayerName;
                if (((((object)(val)) != ((object)(null)))) && (!(val == "")))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(4)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
            {
                int val = (item).Rank;
                if (val != (((int)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(5)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(item, dest);
        }
        /// <summary>
        /// Same loop as the other readers, covering fields 1 to 5. Each scalar is overwritten by
        /// its last occurrence, and the strings skip a null read.
        /// </summary>
        private static MeltaLin.Protocol.RankServer.PlayerScoreInfo Read(MeltaLin.Protocol.RankServer.PlayerScoreInfo result, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = (source).ReadFieldHeader())) > (((int)(0))))
            {
                switch (num)
                {
                    case ((int)(1)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.PlayerScoreInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            string value = (source).ReadString();
                            if (((object)(value)) != ((object)(null)))
                            {
                                (result).PlayerId = value;
                            }
                        }
                        continue;
                    case ((int)(2)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.PlayerScoreInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            int value = (source).ReadInt32();
                            (result).Score = value;
                        }
                        continue;
                    case ((int)(3)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.PlayerScoreInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // An explicit false, which this Write never emits but another writer
                            // might, still overwrites an earlier true.
                            bool value = (source).ReadBoolean();
                            (result).IsRobot = value;
                        }
                        continue;
                    case ((int)(4)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.PlayerScoreInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            string value = (source).ReadString();
                            if (((object)(value)) != ((object)(null)))
                            {
                                (result).PlayerName = value;
                            }
                        }
                        continue;
                    case ((int)(5)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.PlayerScoreInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            int value = (source).ReadInt32();
                            (result).Rank = value;
                        }
                        continue;
                    default:
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.PlayerScoreInfo();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            source.AppendExtensionData(result);
                        }
                        break;
                }
            }
            if (((result)) == null)
            {
                result = new MeltaLin.Protocol.RankServer.PlayerScoreInfo();
                ProtoBuf.ProtoReader.NoteObject(result, source);
            }
            return result;
        }
        /// <summary>
        /// Field 1 repeats once for each PlayerScoreInfo in ScoreInfoList, field 2 is PlayerCount,
        /// and field 3 is MyScoreInfo as a single nested message. The same PlayerScoreInfo overload
        /// writes both the list entries and MyScoreInfo.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankServer.RankListRsp item, ProtoBuf.ProtoWriter dest)
        {
            System.Type type;
            if ((item).GetType() != typeof(MeltaLin.Protocol.RankServer.RankListRsp))
            {
                type = (item).GetType();
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MeltaLin.Protocol.RankServer.RankListRsp), type);
            }
            {
                System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo> val = (item).ScoreInfoList;
                if (val != null)
                {
                    System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo> arr = val;
                    {
                        System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo>.Enumerator enumerator = arr.GetEnumerator();
                        for (; enumerator.MoveNext();)
                        {
                            MeltaLin.Protocol.RankServer.PlayerScoreInfo val0 = enumerator.Current;
                            // Each entry gets the header byte 0x0A (field 1, length-delimited),
                            // followed by its own length-prefixed block.
                            ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.String, dest);
                            ProtoBuf.SubItemToken key = ProtoBuf.ProtoWriter.StartSubItem(val0, dest);
                            Write(val0, dest);
                            ProtoBuf.ProtoWriter.EndSubItem(key, dest);
                        }
                    }
                }
            }
            {
                int val = (item).PlayerCount;
                // PlayerCount is written independently of the list above; nothing here ties it to
                // the number of entries.
                if (val != (((int)(0))))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                MeltaLin.Protocol.RankServer.PlayerScoreInfo val = (item).MyScoreInfo;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(3)), ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken key = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(key, dest);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(item, dest);
        }
        /// <summary>
        /// Reads the list, the count and the caller's own entry. The list entries and MyScoreInfo
        /// go through the same PlayerScoreInfo reader but are handled differently: list entries are
        /// always fresh objects, while MyScoreInfo merges.
        /// </summary>
        private static MeltaLin.Protocol.RankServer.RankListRsp Read(MeltaLin.Protocol.RankServer.RankListRsp result, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = (source).ReadFieldHeader())) > (((int)(0))))
            {
                switch (num)
                {
                    case ((int)(1)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.RankListRsp();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo> val = (result).ScoreInfoList;
                            if (val == null)
                            {
                                val = new System.Collections.Generic.List<MeltaLin.Protocol.RankServer.PlayerScoreInfo>();
                            }
                            // Reads runs the same way as RankList: adjacent field 1 entries are
                            // read in the inner loop, each into a fresh PlayerScoreInfo, and added
                            // to the list taken from ScoreInfoList or newly created.
                            int num0 = (source).FieldNumber;
                            do
                            {
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                MeltaLin.Protocol.RankServer.PlayerScoreInfo val0 = Read(default(MeltaLin.Protocol.RankServer.PlayerScoreInfo), source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                val.Add(val0);
                            }
                            while (((source).TryReadFieldHeader(num0)));
                        }
                        continue;
                    case ((int)(2)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.RankListRsp();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            int value = (source).ReadInt32();
                            (result).PlayerCount = value;
                        }
                        continue;
                    case ((int)(3)):
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.RankListRsp();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            // MyScoreInfo is passed in, so repeated field 3 blocks merge field by
                            // field into one object instead of the last block replacing it. For
                            // example, a block with Score 5 followed by a block with Rank 2 gives
                            // one object holding both values.
                            MeltaLin.Protocol.RankServer.PlayerScoreInfo val = (result).MyScoreInfo;
                            {
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                val = Read(val, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            // Always true, because the nested Read returns an instance even for a
                            // zero-length block.
                            if (((object)(val)) != null)
                            {
                                (result).MyScoreInfo = val;
                            }
                        }
                        continue;
                    default:
                        {
                            if (((result)) == null)
                            {
                                result = new MeltaLin.Protocol.RankServer.RankListRsp();
                                ProtoBuf.ProtoReader.NoteObject(result, source);
                            }
                            source.AppendExtensionData(result);
                        }
                        break;
                }
            }
            if (((result)) == null)
            {
                result = new MeltaLin.Protocol.RankServer.RankListRsp();
                ProtoBuf.ProtoReader.NoteObject(result, source);
            }
            return result;
        }
        /// <summary>
        /// Writes the enum as a whole one-field message, like the RankType writer: a field 1 varint
        /// header, then 1 for World or 2 for Friend. World is written here, and undefined members
        /// throw.
        /// </summary>
        private static void Write(MeltaLin.Protocol.RankServer.RankListType item, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), ProtoBuf.WireType.Variant, dest);
            switch (item)
            {
                case MeltaLin.Protocol.RankServer.RankListType.World:
                    ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                    break;
                case MeltaLin.Protocol.RankServer.RankListType.Friend:
                    ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, item);
                    break;
            }
        }
        /// <summary>
        /// The caller must already have read the field header. The result argument is ignored, wire
        /// values 1 and 2 map back to World and Friend, and anything else goes to
        /// ThrowEnumException.
        /// </summary>
        private static MeltaLin.Protocol.RankServer.RankListType Read(MeltaLin.Protocol.RankServer.RankListType result, ProtoBuf.ProtoReader source)
        {
            int value = (source).ReadInt32();
            switch (value)
            {
                case ((int)(1)):
                    return MeltaLin.Protocol.RankServer.RankListType.World;
                case ((int)(2)):
                    return MeltaLin.Protocol.RankServer.RankListType.Friend;
                default:
                    source.ThrowEnumException(typeof(MeltaLin.Protocol.RankServer.RankListType), value);
                    break;
            }
            // Supplies the value that C# requires on the path after ThrowEnumException.
            return default(MeltaLin.Protocol.RankServer.RankListType);
        }
    }
}

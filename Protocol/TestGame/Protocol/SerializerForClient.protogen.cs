/*
 * Converts a set of protocol messages, and the Command enum, to and from the protobuf wire format
 * through static Write and Read overloads on a custom protobuf-net TypeModel. Each Write emits
 * fields in ascending field-number order and skips any scalar that still holds its default value,
 * then appends any unknown fields kept on the object. Each Read loops over field headers until the
 * reader reports the end of the message, creates the target object the first time it needs one,
 * and stores unknown fields on it. Nested messages and list items are framed with
 * StartSubItem/EndSubItem and handed to the matching overload for their type, so the overloads
 * call one another by type.
 */
namespace TestGame.Protocol
{
    public sealed partial class MyProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Static, so one dictionary keyed by System.Type with int values is shared by every
        /// instance of this model; it is only declared in this file.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;
        /// <summary>
        /// Writes field 1 (Type), field 2 (TrapLifeTime) and field 3 (TrapEffectValue), then the
        /// stored unknown fields. For example, Type 0, TrapLifeTime 1.5 and TrapEffectValue 0
        /// produce only field 2, because fields that hold their default are left out.
        /// </summary>
        static void Write(MeltaLin.Protocol.AddTrapRsp obj, ProtoBuf.ProtoWriter writer)
        {
            // The check is exact type equality, so an instance of a derived type is rejected
            // through ThrowUnexpectedSubtype rather than written as the base. A null obj fails
            // here already, because GetType is called on it.
            if (((object) obj).GetType() != typeof (MeltaLin.Protocol.AddTrapRsp))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (MeltaLin.Protocol.AddTrapRsp), ((object) obj).GetType());
            int type = obj.Type;
            // A zero Type is not written at all; a reader that finds the field missing leaves the
            // property as it is, which is 0 on a freshly created object.
            if (type != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(type, writer);
            }
            float lifeTime = obj.TrapLifeTime;
            // Float comparison: -0f equals 0f and is skipped like 0, while NaN compares unequal to
            // 0f and is therefore written.
            if (lifeTime != 0f)
            {
                // Floats travel as Fixed32, a fixed four bytes, so the field header must name
                // Fixed32 to match WriteSingle.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(lifeTime, writer);
            }
            float effectValue = obj.TrapEffectValue;
            if (effectValue != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(effectValue, writer);
            }
            // Writes back the fields this object received but could not map, so a message read and
            // written again keeps data from newer field numbers; the cast requires the type to
            // implement IExtensible.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible) obj, writer);
        }

        /// <summary>
        /// Reads fields into obj, or into a new AddTrapRsp if obj is null, and returns whichever
        /// instance was filled. The caller must position the reader at the start of this message's
        /// fields.
        /// </summary>
        static MeltaLin.Protocol.AddTrapRsp Read(MeltaLin.Protocol.AddTrapRsp obj, ProtoBuf.ProtoReader reader)
        {
            int field;
            // ReadFieldHeader yields 0 at the end of the current message or sub-item, which ends
            // the loop; every case uses continue to read the next header.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        // The object is created on the first field that arrives, in each case, so
                        // a non-null obj passed in is filled in place and never replaced.
                        if (obj == null)
                        {
                            MeltaLin.Protocol.AddTrapRsp addTrapRsp = new MeltaLin.Protocol.AddTrapRsp();
                            // The new instance is registered with the reader before any field is
                            // assigned to it.
                            ProtoBuf.ProtoReader.NoteObject(addTrapRsp, reader);
                            obj = addTrapRsp;
                        }
                        // If field 1 appears more than once, each occurrence overwrites the
                        // previous one, so the last value read wins.
                        int type = reader.ReadInt32();
                        obj.Type = type;
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.AddTrapRsp addTrapRsp = new MeltaLin.Protocol.AddTrapRsp();
                            ProtoBuf.ProtoReader.NoteObject(addTrapRsp, reader);
                            obj = addTrapRsp;
                        }
                        float lifeTime = reader.ReadSingle();
                        obj.TrapLifeTime = lifeTime;
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.AddTrapRsp addTrapRsp = new MeltaLin.Protocol.AddTrapRsp();
                            ProtoBuf.ProtoReader.NoteObject(addTrapRsp, reader);
                            obj = addTrapRsp;
                        }
                        float effectValue = reader.ReadSingle();
                        obj.TrapEffectValue = effectValue;
                        continue;
                    // Field numbers this overload does not know are kept on the object as
                    // extension data instead of being dropped, and Write later appends them again.
                    default:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.AddTrapRsp addTrapRsp = new MeltaLin.Protocol.AddTrapRsp();
                            ProtoBuf.ProtoReader.NoteObject(addTrapRsp, reader);
                            obj = addTrapRsp;
                        }
                        reader.AppendExtensionData((ProtoBuf.IExtensible) obj);
                        continue;
                }
            }
            // Reached when the message had no fields at all and no object was passed in; an empty
            // message still returns a new instance with default values rather than null.
            if (obj == null)
            {
                MeltaLin.Protocol.AddTrapRsp addTrapRsp = new MeltaLin.Protocol.AddTrapRsp();
                ProtoBuf.ProtoReader.NoteObject(addTrapRsp, reader);
                obj = addTrapRsp;
            }
            return obj;
        }

        /// <summary>
        /// Writes up to five fields in order 1 to 5: Type, BuffLifeTime, BuffValue, Id and
        /// HasDuration. For example, Type 3, BuffLifeTime 2.5, BuffValue 0, Id 0 and HasDuration
        /// false write only field 1 as a varint and field 2 as four bytes.
        /// </summary>
        static void Write(MeltaLin.Protocol.BuffObjectProto obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object) obj).GetType() != typeof (MeltaLin.Protocol.BuffObjectProto))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (MeltaLin.Protocol.BuffObjectProto), ((object) obj).GetType());
            int type = obj.Type;
            if (type != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(type, writer);
            }
            float lifeTime = obj.BuffLifeTime;
            if (lifeTime != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(lifeTime, writer);
            }
            float buffValue = obj.BuffValue;
            if (buffValue != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(buffValue, writer);
            }
            // Id is field 4 and is a varint like Type; a zero Id is omitted, so a receiver cannot
            // tell Id 0 from an Id that was never set.
            int id = obj.Id;
            if (id != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            }
            bool hasDuration = obj.HasDuration;
            // Only true is written; false is the default and produces no bytes, which a reader
            // treats the same as an absent field.
            if (hasDuration)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(hasDuration, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible) obj, writer);
        }

        /// <summary>
        /// Mirrors the Write overload above field by field: 1 and 4 are read as Int32, 2 and 3 as
        /// Single and 5 as Boolean, with the same lazy creation and unknown-field handling as the
        /// AddTrapRsp reader.
        /// </summary>
        static MeltaLin.Protocol.BuffObjectProto Read(MeltaLin.Protocol.BuffObjectProto obj, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.BuffObjectProto buffObjectProto = new MeltaLin.Protocol.BuffObjectProto();
                            ProtoBuf.ProtoReader.NoteObject(buffObjectProto, reader);
                            obj = buffObjectProto;
                        }
                        int type = reader.ReadInt32();
                        obj.Type = type;
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.BuffObjectProto buffObjectProto = new MeltaLin.Protocol.BuffObjectProto();
                            ProtoBuf.ProtoReader.NoteObject(buffObjectProto, reader);
                            obj = buffObjectProto;
                        }
                        float lifeTime = reader.ReadSingle();
                        obj.BuffLifeTime = lifeTime;
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.BuffObjectProto buffObjectProto = new MeltaLin.Protocol.BuffObjectProto();
                            ProtoBuf.ProtoReader.NoteObject(buffObjectProto, reader);
                            obj = buffObjectProto;
                        }
                        float buffValue = reader.ReadSingle();
                        obj.BuffValue = buffValue;
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.BuffObjectProto buffObjectProto = new MeltaLin.Protocol.BuffObjectProto();
                            ProtoBuf.ProtoReader.NoteObject(buffObjectProto, reader);
                            obj = buffObjectProto;
                        }
                        int id = reader.ReadInt32();
                        obj.Id = id;
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.BuffObjectProto buffObjectProto = new MeltaLin.Protocol.BuffObjectProto();
                            ProtoBuf.ProtoReader.NoteObject(buffObjectProto, reader);
                            obj = buffObjectProto;
                        }
                        // Field 5 is read as a boolean, matching the varint written for
                        // HasDuration; on a message without field 5 the property keeps its
                        // existing value.
                        bool hasDuration = reader.ReadBoolean();
                        obj.HasDuration = hasDuration;
                        continue;
                    // Any field number other than 1 to 5 lands here and is kept as extension data
                    // on the object.
                    default:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.BuffObjectProto buffObjectProto = new MeltaLin.Protocol.BuffObjectProto();
                            ProtoBuf.ProtoReader.NoteObject(buffObjectProto, reader);
                            obj = buffObjectProto;
                        }
                        reader.AppendExtensionData((ProtoBuf.IExtensible) obj);
                        continue;
                }
            }
            if (obj == null)
            {
                MeltaLin.Protocol.BuffObjectProto buffObjectProto = new MeltaLin.Protocol.BuffObjectProto();
                ProtoBuf.ProtoReader.NoteObject(buffObjectProto, reader);
                obj = buffObjectProto;
            }
            return obj;
        }

        /// <summary>
        /// Writes only UpgradeId as field 1 when it is non-zero, then the stored unknown fields, so
        /// a message whose UpgradeId is 0 with no extension data writes no bytes.
        /// </summary>
        static void Write(MeltaLin.Protocol.ChooseUpgradeInfo obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object) obj).GetType() != typeof (MeltaLin.Protocol.ChooseUpgradeInfo))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (MeltaLin.Protocol.ChooseUpgradeInfo), ((object) obj).GetType());
            int upgradeId = obj.UpgradeId;
            if (upgradeId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(upgradeId, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible) obj, writer);
        }

        /// <summary>
        /// Reads field 1 into UpgradeId; everything else becomes extension data. With no fields and
        /// a null obj, a new ChooseUpgradeInfo with UpgradeId 0 is returned.
        /// </summary>
        static MeltaLin.Protocol.ChooseUpgradeInfo Read(MeltaLin.Protocol.ChooseUpgradeInfo obj, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.ChooseUpgradeInfo chooseUpgradeInfo = new MeltaLin.Protocol.ChooseUpgradeInfo();
                            ProtoBuf.ProtoReader.NoteObject(chooseUpgradeInfo, reader);
                            obj = chooseUpgradeInfo;
                        }
                        int upgradeId = reader.ReadInt32();
                        obj.UpgradeId = upgradeId;
                        continue;
                    default:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.ChooseUpgradeInfo chooseUpgradeInfo = new MeltaLin.Protocol.ChooseUpgradeInfo();
                            ProtoBuf.ProtoReader.NoteObject(chooseUpgradeInfo, reader);
                            obj = chooseUpgradeInfo;
                        }
                        reader.AppendExtensionData((ProtoBuf.IExtensible) obj);
                        continue;
                }
            }
            if (obj == null)
            {
                MeltaLin.Protocol.ChooseUpgradeInfo chooseUpgradeInfo = new MeltaLin.Protocol.ChooseUpgradeInfo();
                ProtoBuf.ProtoReader.NoteObject(chooseUpgradeInfo, reader);
                obj = chooseUpgradeInfo;
            }
            return obj;
        }

        /// <summary>
        /// Writes an enum value as field 1 followed by its wire number. There is no subtype check
        /// here, since obj is an enum value rather than an object.
        /// </summary>
        static void Write(MeltaLin.Protocol.Command obj, ProtoBuf.ProtoWriter writer)
        {
            // The header is written before the value is looked up, so an unmapped value fails only
            // after field 1's header is already in the output.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // Each named value maps to a fixed wire number that the Read overload below maps back;
            // a value added to the enum needs a case here and a matching case there. For example,
            // PlayerSpawnTrapReq is written as 4610 and read back as PlayerSpawnTrapReq.
            switch (obj)
            {
                case MeltaLin.Protocol.Command.PlayerBaseinfoReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4096, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerUpgradesReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4097, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerConfigBuffsReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4352, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerTimerBuffsReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4353, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerTimerDebuffsReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4354, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerDebugInfoReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4609, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerSpawnTrapReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4610, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerSwitchSkillReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4611, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerProduceExpReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4612, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerChooseUpgradeReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4613, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerCommonFoodReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4614, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerMonsterFoodReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4615, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerDropItemReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4616, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerTeleportReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4617, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerBackDashReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4618, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerStaticAreaReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4619, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerMeteorWarningReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4620, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerMeteorHitDamageReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4621, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerShotgunBulletAssemblyReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4622, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerSkillDecreaseCostReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4865, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerSkillReducedCDReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4866, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerSkillMulShotReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4867, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerSkillTryExplodeReq:
                    ProtoBuf.ProtoWriter.WriteInt32(4868, writer);
                    break;
                case MeltaLin.Protocol.Command.MonsterBaseinfoRsp:
                    ProtoBuf.ProtoWriter.WriteInt32(5121, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerInfoRsp:
                    ProtoBuf.ProtoWriter.WriteInt32(5377, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerMonFollowInfoRsp:
                    ProtoBuf.ProtoWriter.WriteInt32(5633, writer);
                    break;
                case MeltaLin.Protocol.Command.PlayerMonFollowAddExpRsp:
                    ProtoBuf.ProtoWriter.WriteInt32(5634, writer);
                    break;
                case MeltaLin.Protocol.Command.DirJoystickChangeReq:
                    ProtoBuf.ProtoWriter.WriteInt32(16384, writer);
                    break;
                case MeltaLin.Protocol.Command.GameUpdateValueMsg:
                    ProtoBuf.ProtoWriter.WriteInt32(16385, writer);
                    break;
                case MeltaLin.Protocol.Command.GameFinishRsp:
                    ProtoBuf.ProtoWriter.WriteInt32(16386, writer);
                    break;
                // Any Command value without a case, including a plain integer cast to the enum,
                // raises an enum exception instead of writing a number.
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) obj);
                    break;
            }
        }

        /// <summary>
        /// Reads one Int32 and maps it to a Command; the obj parameter is not consulted, so the
        /// result depends only on the number read. Unlike the message readers, no field header is
        /// read here.
        /// </summary>
        static MeltaLin.Protocol.Command Read(MeltaLin.Protocol.Command obj, ProtoBuf.ProtoReader reader)
        {
            // new Command() is the enum's zero value; it is returned only if the exception below
            // does not stop the method.
            MeltaLin.Protocol.Command command = new MeltaLin.Protocol.Command();
            int number = reader.ReadInt32();
            // For example, reading 16386 selects GameFinishRsp and 4097 selects PlayerUpgradesReq;
            // numbers between the listed ones, such as 4098, fall to the default case.
            switch (number)
            {
                case 4096:
                    command = MeltaLin.Protocol.Command.PlayerBaseinfoReq;
                    break;
                case 4097:
                    command = MeltaLin.Protocol.Command.PlayerUpgradesReq;
                    break;
                case 4352:
                    command = MeltaLin.Protocol.Command.PlayerConfigBuffsReq;
                    break;
                case 4353:
                    command = MeltaLin.Protocol.Command.PlayerTimerBuffsReq;
                    break;
                case 4354:
                    command = MeltaLin.Protocol.Command.PlayerTimerDebuffsReq;
                    break;
                case 4609:
                    command = MeltaLin.Protocol.Command.PlayerDebugInfoReq;
                    break;
                case 4610:
                    command = MeltaLin.Protocol.Command.PlayerSpawnTrapReq;
                    break;
                case 4611:
                    command = MeltaLin.Protocol.Command.PlayerSwitchSkillReq;
                    break;
                case 4612:
                    command = MeltaLin.Protocol.Command.PlayerProduceExpReq;
                    break;
                case 4613:
                    command = MeltaLin.Protocol.Command.PlayerChooseUpgradeReq;
                    break;
                case 4614:
                    command = MeltaLin.Protocol.Command.PlayerCommonFoodReq;
                    break;
                case 4615:
                    command = MeltaLin.Protocol.Command.PlayerMonsterFoodReq;
                    break;
                case 4616:
                    command = MeltaLin.Protocol.Command.PlayerDropItemReq;
                    break;
                case 4617:
                    command = MeltaLin.Protocol.Command.PlayerTeleportReq;
                    break;
                case 4618:
                    command = MeltaLin.Protocol.Command.PlayerBackDashReq;
                    break;
                case 4619:
                    command = MeltaLin.Protocol.Command.PlayerStaticAreaReq;
                    break;
                case 4620:
                    command = MeltaLin.Protocol.Command.PlayerMeteorWarningReq;
                    break;
                case 4621:
                    command = MeltaLin.Protocol.Command.PlayerMeteorHitDamageReq;
                    break;
                case 4622:
                    command = MeltaLin.Protocol.Command.PlayerShotgunBulletAssemblyReq;
                    break;
                case 4865:
                    command = MeltaLin.Protocol.Command.PlayerSkillDecreaseCostReq;
                    break;
                case 4866:
                    command = MeltaLin.Protocol.Command.PlayerSkillReducedCDReq;
                    break;
                case 4867:
                    command = MeltaLin.Protocol.Command.PlayerSkillMulShotReq;
                    break;
                case 4868:
                    command = MeltaLin.Protocol.Command.PlayerSkillTryExplodeReq;
                    break;
                case 5121:
                    command = MeltaLin.Protocol.Command.MonsterBaseinfoRsp;
                    break;
                case 5377:
                    command = MeltaLin.Protocol.Command.PlayerInfoRsp;
                    break;
                case 5633:
                    command = MeltaLin.Protocol.Command.PlayerMonFollowInfoRsp;
                    break;
                case 5634:
                    command = MeltaLin.Protocol.Command.PlayerMonFollowAddExpRsp;
                    break;
                case 16384:
                    command = MeltaLin.Protocol.Command.DirJoystickChangeReq;
                    break;
                case 16385:
                    command = MeltaLin.Protocol.Command.GameUpdateValueMsg;
                    break;
                case 16386:
                    command = MeltaLin.Protocol.Command.GameFinishRsp;
                    break;
                // A number with no matching case raises an enum exception naming the Command type
                // and the number read.
                default:
                    reader.ThrowEnumException(typeof (MeltaLin.Protocol.Command), number);
                    break;
            }
            return command;
        }

        /// <summary>
        /// Writes Direction as a nested message in field 1 and CmdSeq as a varint in field 2, then
        /// the stored unknown fields.
        /// </summary>
        static void Write(MeltaLin.Protocol.DirJoystickChangeReq obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object) obj).GetType() != typeof (MeltaLin.Protocol.DirJoystickChangeReq))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (MeltaLin.Protocol.DirJoystickChangeReq), ((object) obj).GetType());
            MeltaLin.Protocol.ProtoVector2 protoVector2;
            // A null Direction writes nothing for field 1, so the receiver keeps whatever
            // Direction its object already has.
            if ((protoVector2 = obj.Direction) != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                // Field 1 uses the String wire type, which is length-delimited; StartSubItem and
                // EndSubItem frame the nested bytes so the writer can place the length before
                // them.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(protoVector2, writer);
                Write(protoVector2, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            int cmdSeq = obj.CmdSeq;
            if (cmdSeq != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(cmdSeq, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible) obj, writer);
        }

        /// <summary>
        /// Reads Direction as a nested message and CmdSeq as an Int32; all other fields become
        /// extension data.
        /// </summary>
        static MeltaLin.Protocol.DirJoystickChangeReq Read(MeltaLin.Protocol.DirJoystickChangeReq obj, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.DirJoystickChangeReq joystickChangeReq = new MeltaLin.Protocol.DirJoystickChangeReq();
                            ProtoBuf.ProtoReader.NoteObject(joystickChangeReq, reader);
                            obj = joystickChangeReq;
                        }
                        // The current Direction is handed to the nested Read as its target, and
                        // the sub-item token limits that read to the nested message's own bytes.
                        MeltaLin.Protocol.ProtoVector2 direction = obj.Direction;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        MeltaLin.Protocol.ProtoVector2 readDirection = Read(direction, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        MeltaLin.Protocol.ProtoVector2 newDirection = readDirection;
                        // Direction is replaced only when the nested Read returns an instance; a
                        // null result leaves the existing Direction unchanged.
                        if (newDirection != null)
                        {
                            obj.Direction = newDirection;
                            continue;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.DirJoystickChangeReq joystickChangeReq = new MeltaLin.Protocol.DirJoystickChangeReq();
                            ProtoBuf.ProtoReader.NoteObject(joystickChangeReq, reader);
                            obj = joystickChangeReq;
                        }
                        int cmdSeq = reader.ReadInt32();
                        obj.CmdSeq = cmdSeq;
                        continue;
                    default:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.DirJoystickChangeReq joystickChangeReq = new MeltaLin.Protocol.DirJoystickChangeReq();
                            ProtoBuf.ProtoReader.NoteObject(joystickChangeReq, reader);
                            obj = joystickChangeReq;
                        }
                        reader.AppendExtensionData((ProtoBuf.IExtensible) obj);
                        continue;
                }
            }
            if (obj == null)
            {
                MeltaLin.Protocol.DirJoystickChangeReq joystickChangeReq = new MeltaLin.Protocol.DirJoystickChangeReq();
                ProtoBuf.ProtoReader.NoteObject(joystickChangeReq, reader);
                obj = joystickChangeReq;
            }
            return obj;
        }

        /// <summary>
        /// Writes every entry of InfoList as its own field 1 nested message, in list order, then
        /// the stored unknown fields.
        /// </summary>
        static void Write(MeltaLin.Protocol.GameFinishRsp obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object) obj).GetType() != typeof (MeltaLin.Protocol.GameFinishRsp))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (MeltaLin.Protocol.GameFinishRsp), ((object) obj).GetType());
            System.Collections.Generic.List<MeltaLin.Protocol.PlayerFinishInfo> infoList;
            // A null list and an empty list produce the same output: no field 1 at all, so the
            // receiver cannot tell them apart.
            if ((infoList = obj.InfoList) != null)
            {
                System.Collections.Generic.List<MeltaLin.Protocol.PlayerFinishInfo>.Enumerator enumerator = infoList.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        MeltaLin.Protocol.PlayerFinishInfo current = enumerator.Current;
                        // Each item gets its own header and length frame, which is how a repeated
                        // message field is laid out. For example, a list of three entries writes
                        // field 1 three times.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, writer);
                        Write(current, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
                finally
                {
                    (enumerator as System.IDisposable)?.Dispose();
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible) obj, writer);
        }

        /// <summary>
        /// Collects the repeated field 1 into a list of PlayerFinishInfo; any other field becomes
        /// extension data on the object.
        /// </summary>
        static MeltaLin.Protocol.GameFinishRsp Read(MeltaLin.Protocol.GameFinishRsp obj, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.GameFinishRsp gameFinishRsp = new MeltaLin.Protocol.GameFinishRsp();
                            ProtoBuf.ProtoReader.NoteObject(gameFinishRsp, reader);
                            obj = gameFinishRsp;
                        }
                        // Items are added to the list taken from InfoList, so entries already on
                        // an object passed in come before the ones read here.
                        System.Collections.Generic.List<MeltaLin.Protocol.PlayerFinishInfo> infoList = obj.InfoList;
                        if (infoList == null)
                            infoList = new System.Collections.Generic.List<MeltaLin.Protocol.PlayerFinishInfo>();
                        // FieldNumber still holds the number from the header just read (1), and
                        // the loop below uses it to recognize further items of the same field.
                        int fieldNumber = reader.FieldNumber;
                        // The first item is read unconditionally because its header was already
                        // consumed by the outer loop. TryReadFieldHeader consumes the next header
                        // only if it carries the same field number, so consecutive items are read
                        // here in one pass; a later, non-adjacent field 1 comes back through the
                        // outer switch.
                        do
                        {
                            System.Collections.Generic.List<MeltaLin.Protocol.PlayerFinishInfo> playerFinishInfoList = infoList;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Passing null makes each item a new instance, so items never share an
                            // object.
                            MeltaLin.Protocol.PlayerFinishInfo playerFinishInfo = Read((MeltaLin.Protocol.PlayerFinishInfo) null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            playerFinishInfoList.Add(playerFinishInfo);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        continue;
                    default:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.GameFinishRsp gameFinishRsp = new MeltaLin.Protocol.GameFinishRsp();
                            ProtoBuf.ProtoReader.NoteObject(gameFinishRsp, reader);
                            obj = gameFinishRsp;
                        }
                        reader.AppendExtensionData((ProtoBuf.IExtensible) obj);
                        continue;
                }
            }
            if (obj == null)
            {
                MeltaLin.Protocol.GameFinishRsp gameFinishRsp = new MeltaLin.Protocol.GameFinishRsp();
                ProtoBuf.ProtoReader.NoteObject(gameFinishRsp, reader);
                obj = gameFinishRsp;
            }
            return obj;
        }

        /// <summary>
        /// Writes LeftTime as field 1 only when it is non-zero; a LeftTime of 0 is omitted, and a
        /// reader leaves the property at its existing value.
        /// </summary>
        static void Write(MeltaLin.Protocol.GameInfoRsp obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object) obj).GetType() != typeof (MeltaLin.Protocol.GameInfoRsp))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (MeltaLin.Protocol.GameInfoRsp), ((object) obj).GetType());
            int leftTime = obj.LeftTime;
            if (leftTime != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(leftTime, writer);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible) obj, writer);
        }

        /// <summary>
        /// Reads field 1 into LeftTime; when the field appears more than once the last value wins,
        /// and other fields are kept as extension data.
        /// </summary>
        static MeltaLin.Protocol.GameInfoRsp Read(MeltaLin.Protocol.GameInfoRsp obj, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.GameInfoRsp gameInfoRsp = new MeltaLin.Protocol.GameInfoRsp();
                            ProtoBuf.ProtoReader.NoteObject(gameInfoRsp, reader);
                            obj = gameInfoRsp;
                        }
                        int leftTime = reader.ReadInt32();
                        obj.LeftTime = leftTime;
                        continue;
                    default:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.GameInfoRsp gameInfoRsp = new MeltaLin.Protocol.GameInfoRsp();
                            ProtoBuf.ProtoReader.NoteObject(gameInfoRsp, reader);
                            obj = gameInfoRsp;
                        }
                        reader.AppendExtensionData((ProtoBuf.IExtensible) obj);
                        continue;
                }
            }
            if (obj == null)
            {
                MeltaLin.Protocol.GameInfoRsp gameInfoRsp = new MeltaLin.Protocol.GameInfoRsp();
                ProtoBuf.ProtoReader.NoteObject(gameInfoRsp, reader);
                obj = gameInfoRsp;
            }
            return obj;
        }

        /// <summary>
        /// Writes every ProtoKeyValue in KVList as a separate length-delimited field 1, then the
        /// stored unknown fields. For example, two entries write field 1 twice, each with its own
        /// length frame.
        /// </summary>
        static void Write(MeltaLin.Protocol.GameUpdateValueMsg obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object) obj).GetType() != typeof (MeltaLin.Protocol.GameUpdateValueMsg))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (MeltaLin.Protocol.GameUpdateValueMsg), ((object) obj).GetType());
            System.Collections.Generic.List<MeltaLin.Protocol.ProtoKeyValue> kvList;
            // Writing is skipped when KVList is null; an empty list writes nothing either.
            if ((kvList = obj.KVList) != null)
            {
                System.Collections.Generic.List<MeltaLin.Protocol.ProtoKeyValue>.Enumerator enumerator = kvList.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        MeltaLin.Protocol.ProtoKeyValue current = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, writer);
                        Write(current, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
                finally
                {
                    (enumerator as System.IDisposable)?.Dispose();
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible) obj, writer);
        }

        /// <summary>
        /// Collects the repeated field 1 into ProtoKeyValue entries; unknown fields become
        /// extension data and the object is created lazily as in the other readers.
        /// </summary>
        static MeltaLin.Protocol.GameUpdateValueMsg Read(MeltaLin.Protocol.GameUpdateValueMsg obj, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.GameUpdateValueMsg updateValueMsg = new MeltaLin.Protocol.GameUpdateValueMsg();
                            ProtoBuf.ProtoReader.NoteObject(updateValueMsg, reader);
                            obj = updateValueMsg;
                        }
                        System.Collections.Generic.List<MeltaLin.Protocol.ProtoKeyValue> kvList = obj.KVList;
                        if (kvList == null)
                            kvList = new System.Collections.Generic.List<MeltaLin.Protocol.ProtoKeyValue>();
                        // The field number just read is remembered so that TryReadFieldHeader can
                        // continue with adjacent entries of the same field without returning to
                        // the switch.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            System.Collections.Generic.List<MeltaLin.Protocol.ProtoKeyValue> protoKeyValueList = kvList;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Each entry is read into a new ProtoKeyValue inside its own sub-item
                            // frame, and is added in the order it appears in the stream.
                            MeltaLin.Protocol.ProtoKeyValue protoKeyValue = Read((MeltaLin.Protocol.ProtoKeyValue) null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            protoKeyValueList.Add(protoKeyValue);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        continue;
                    default:
                        if (obj == null)
                        {
                            MeltaLin.Protocol.GameUpdateValueMsg updateValueMsg = new MeltaLin.Protocol.GameUpdateValueMsg();
                            ProtoBuf.ProtoReader.NoteObject(updateValueMsg, reader);
                            obj = updateValueMsg;
                        }
                        reader.AppendExtensionData((ProtoBuf.IExtensible) obj);
                        continue;
                }
            }
            // An empty message with no object passed in still returns a new GameUpdateValueMsg
            // rather than null.
            if (obj == null)
            {
                MeltaLin.Protocol.GameUpdateValueMsg updateValueMsg = new MeltaLin.Protocol.GameUpdateValueMsg();
                ProtoBuf.ProtoReader.NoteObject(updateValueMsg, reader);
                obj = updateValueMsg;
            }
            return obj;
        }
    }
}

/*
 * Converts two player records between plain public fields and their protobuf message types,
 * reading and writing them through StaticBuffer's length-prefixed format. PlayerStateSyncInfo
 * copies every scalar field both ways and builds a fresh message on each write, converting its
 * buff list through BaseBuffObject's proto helpers. PlayerCreateInfo instead keeps one message
 * instance for its whole life. Its skill list lives only inside that message, so AddSkillList,
 * FromPlayerSetting and OnDeserialize all feed what OnSerialize writes. FromPlayerSetting fills
 * the record from local settings before a write.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Code.Settings;
using MeltaLin.Protocol;
using ProtoBuf;

namespace Assets.Code.Control
{
    // To be most 10 size
    // __________________________
    // sync info
    // __________________________
    // |1[int32]| current state |
    // |2[int32]| leftCount     | -- heart left
    // |3[int32]| heartMaxCount |
    // |4[int32]| carryCount    | -- current carry firewood
    // |5[int32]| carryMaxCount |
    // |6[flt ]| comboMaxTime  |
    // |7[int32]| comboCount    |
    // |8[flt ]| comboLeftTime |
    // ·········
    // |9[int32]| curExp |
    // |10[int32]| maxExp |

    public class PlayerStateSyncInfo
    {
        public int CurrentState;
        public int HeartLeftCount;
        public int HeartMaxCount;

        public int CarryCount;
        public int CarryMaxCount;

        public float ComboMaxTime;
        public int ComboCount;
        public float ComboLeftTime;

        public int CurExp;
        public int MaxExp;
        public int Level;

        public int StarNum;
        public int ViewSizeScale;

        /// <summary>
        /// Holds network ids copied element by element from the message; OnDeserialize appends them
        /// after any ids the list already holds.
        /// </summary>
        public List<int> ThrowingObjectNetIdList = new List<int>();
        /// <summary>
        /// Each entry is rebuilt with BaseBuffObject.FromProto on read and turned back into a
        /// message with ToProto on write.
        /// </summary>
        public List<BaseBuffObject> BuffObjectList = new List<BaseBuffObject>();
        public void OnDeserialize(BinaryReader reader)
        {
            // Reads one length-prefixed protobuf message; the field copies below follow the same
            // order as OnSerialize.
            var proto = StaticBuffer.FromBuffer<PlayerStateSyncProto>(reader);

            this.CurrentState = proto.CurrentState;
            this.HeartLeftCount = proto.HeartLeftCount;
            this.HeartMaxCount = proto.HeartMaxCount;
            this.CarryCount = proto.CarryCount;
            this.CarryMaxCount = proto.CarryMaxCount;
            this.ComboMaxTime = proto.ComboMaxTime;
            this.ComboCount = proto.ComboCount;
            this.ComboLeftTime = proto.ComboLeftTime;
            this.CurExp = proto.CurExp;
            this.MaxExp = proto.MaxExp;
            this.Level = proto.Level;
            this.StarNum = proto.StarNum;
            this.ViewSizeScale = proto.ViewSizeScale;

            for (int i = 0; i < proto.ThrowingObjectNetIdList.Count; ++i)
            {
                this.ThrowingObjectNetIdList.Add(proto.ThrowingObjectNetIdList[i]);
            }

            // Buffs are appended in message order, after any already in BuffObjectList.
            for (int i = 0; i < proto.BuffObjectList.Count; i++)
            {
                var buff = BaseBuffObject.FromProto(proto.BuffObjectList[i]);
                BuffObjectList.Add(buff);
            }
        }

        public void OnSerialize(BinaryWriter writer)
        {
            // A new message is built on every call, so nothing from an earlier write leaks into
            // this one.
            var proto = new PlayerStateSyncProto();

            proto.CurrentState = this.CurrentState;
            proto.HeartLeftCount = this.HeartLeftCount;
            proto.HeartMaxCount = this.HeartMaxCount;
            proto.CarryCount = this.CarryCount;
            proto.CarryMaxCount = this.CarryMaxCount;
            proto.ComboMaxTime = this.ComboMaxTime;
            proto.ComboCount = this.ComboCount;
            proto.ComboLeftTime = this.ComboLeftTime;
            proto.CurExp = this.CurExp;
            proto.MaxExp = this.MaxExp;
            proto.Level = this.Level;
            proto.StarNum = this.StarNum;
            proto.ViewSizeScale = this.ViewSizeScale;

            if (this.ThrowingObjectNetIdList.Count > 0)
            {
                foreach (var netId in this.ThrowingObjectNetIdList)
                {
                    proto.ThrowingObjectNetIdList.Add(netId);
                }
            }

            if (BuffObjectList.Count > 0)
            {
                foreach (var buff in BuffObjectList)
                {
                    proto.BuffObjectList.Add(buff.ToProto());
                }
            }

            StaticBuffer.ToBuffer(writer, proto);
        }
    }

    public class PlayerCreateInfo
    {
        /// <summary>
        /// Kept across calls and never rebuilt by OnSerialize, so its SkillList survives between
        /// writes and is what GetSkillList hands out.
        /// </summary>
        private MeltaLin.Protocol.PlayerCreateInfo _proto = new MeltaLin.Protocol.PlayerCreateInfo();
        public int ShapeId;
        public string Name = string.Empty;
        public string Location = string.Empty;
        public int FaceId;
        public int HatId;
        public int GlassId;
        public int Gold;
        public int ShapeLevel;

        public void OnDeserialize(BinaryReader reader)
        {
            // Replaces the whole message, so skills added through AddSkillList before this call
            // are dropped and the read skill list takes their place.
            this._proto = StaticBuffer.FromBuffer<MeltaLin.Protocol.PlayerCreateInfo>(reader);

            this.ShapeId = this._proto.ShapeId;
            this.FaceId = this._proto.FaceId;
            this.HatId = this._proto.HatId;
            this.GlassId = this._proto.GlassId;
            this.Name = this._proto.Name;
            this.Location = this._proto.Location;
            this.Gold = this._proto.Gold;
            this.ShapeLevel = this._proto.ShapeLevel;
        }

        public void OnSerialize(BinaryWriter writer)
        {
            this._proto.ShapeId = this.ShapeId;
            this._proto.FaceId = this.FaceId;
            this._proto.HatId = this.HatId;
            this._proto.GlassId = this.GlassId;
            this._proto.Name = this.Name;
            this._proto.Location = this.Location;
            this._proto.Gold = this.Gold;
            this._proto.ShapeLevel = this.ShapeLevel;

            // The skill list goes out with the message as it stands; OnSerialize itself never
            // touches it.
            StaticBuffer.ToBuffer(writer, this._proto);
        }

        /// <summary>
        /// No duplicate check: adding the same id twice gives two entries in the written list.
        /// </summary>
        public void AddSkillList(int skillId, int level)
        {
            this._proto.SkillList.Add(new SkillItemInfo() { Id = skillId, Level = level });
        }

        public List<SkillItemInfo> GetSkillList()
        {
            // Returns the live list inside the message, not a copy, so changes made by a caller
            // are written by the next OnSerialize.
            return this._proto.SkillList;
        }

        public override string ToString()
        {
            return string.Format("shape id={0}, name={1}", ShapeId, Name);
        }

        /// <summary>
        /// ShapeLevel falls back to 0 when the product lookup finds nothing. The skill list is
        /// rebuilt from scratch, keeping only slots whose key is above 10, each with its item's
        /// level; for example slots 3 and 12 give a single entry for 12.
        /// </summary>
        public void FromPlayerSetting(PlayerSettings settings)
        {
            ShapeId = settings.ShapeId;
            FaceId = settings.FaceId;
            HatId = settings.HatId;
            GlassId = settings.GlassId;
            Name = settings.Name;
            Location = settings.Location;
            Gold = settings.Gold;
            var product = ProductSetting.Instance.GetProduct(1, ShapeId);
            ShapeLevel = 0;

            if (product != null)
            {
                ShapeLevel = product.Level;
            }

            // Clearing first keeps repeated calls from piling up copies of the same skills.
            _proto.SkillList.Clear();
            foreach (var kv in SkillItemManager.Instance.SkillItemSlots)
            {
                var skillSlot = kv.Value;
                if (kv.Key > 10)
                {
                    this.AddSkillList(kv.Key, skillSlot.ItemInfo.Level);
                }
                else
                {
                    // default do not need to save 
                }
            }
        }
    }
}

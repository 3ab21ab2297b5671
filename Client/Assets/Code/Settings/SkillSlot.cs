/*
 * With opt-in JSON, only SlotId, SlotType and ItemId are saved, so ItemInfo must be looked up
 * again after loading.
 */
using System;
using Assets.Code.Settings.TemplateData;
using Newtonsoft.Json;

namespace Assets.Code.Settings
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SkillSlot
    {
        [JsonProperty]
        public int SlotId;

        [JsonProperty]
        public SkillSlotType SlotType;

        [JsonProperty]
        public int ItemId;

        [NonSerialized] 
        public SkillItemInfoTemplate ItemInfo;
    }
}

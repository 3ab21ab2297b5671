/*
 * Tracks the skills the player owns and lays them out in skill slots for the current master level.
 * Owned skills sit in SkillItemDictionary keyed by skill Id, and AddSkill keeps only the highest
 * level per Id. GenerateRandomSkillItem rebuilds SkillItemSlots with owned slots up to
 * OwnedSlotCounter, then lock slots up to index 2. It also fills random offer slots 3 to 5 from
 * leftover owned skills plus unowned level-1 skills. UpdateSlot later swaps an owned skill into a
 * given slot id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Utils;
using UnityEngine;

namespace Assets.Code.Settings
{
    public class SkillItemManager
    {
        public Dictionary<int, SkillItemInfoTemplate> SkillItemDictionary = new Dictionary<int, SkillItemInfoTemplate>();

        /// <summary>
        /// Owned and random slots are keyed by skill Id, but lock slots are keyed by slot index;
        /// every slot also carries its own SlotId.
        /// </summary>
        public Dictionary<int, SkillSlot> SkillItemSlots = new Dictionary<int, SkillSlot>();

        /// <summary>
        /// Keyed by ItemId and filled by FillLevel1Skill.
        /// </summary>
        public Dictionary<int, SkillItemInfoTemplate> Level1SkillItemDict = new Dictionary<int, SkillItemInfoTemplate>();

        /// <summary>
        /// Master levels that unlock owned slots, in ascending order; OwnedSlotCounter stops at the
        /// first level not reached.
        /// </summary>
        public static readonly List<int> UnlockLevels = new List<int>() { 1, 3, 7 };

        private static SkillItemManager _instance = new SkillItemManager();

        public static SkillItemManager Instance
        {
            get { return _instance; }
        }

        public event System.Action<SkillItemManager, SkillItemInfoTemplate> OnNewSkillItemEvent;

        /// <summary>
        /// Only holds the last count computed by OwnedSlotCounter.
        /// </summary>
        private int _ownedSlotCount;

        public int OwnedSlotCounter
        {
            get
            {
                //根据等级为准
                _ownedSlotCount = 0;
                // Example: master level 5 passes 1 and 3 and stops at 7, giving 2 slots; master
                // level 0 gives 0.
                foreach (var unlockLevel in UnlockLevels)
                {
                    if (MasterLevelInfo.Instance.Level >= unlockLevel)
                    {
                        _ownedSlotCount++;
                    }
                    else
                    {
                        break;
                    }
                }

                return _ownedSlotCount;
            }
        }

        public static int ToSkillId(int itemId)
        {
            // Integer division truncates: item id 1000305 gives 305 / 100 = 3.
            return (itemId - 1000000)/100;
        }

        public void AddSkillByItemId(int itemId)
        {
            // The template manager's item-id index only holds ItemType 4 rows; other ids are
            // logged and ignored.
            var skillItem = TemplateData.TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(itemId);
            if (skillItem == null)
            {
                Logger.LogWarningFormat("skill id not found by item id, id={0}", itemId);
                return;
            }

            AddSkill(skillItem);
        }

        public void AddSkill(SkillItemInfoTemplate data)
        {
            SkillItemInfoTemplate item;
            SkillItemDictionary.TryGetValue(data.Id, out item);

            // Keeps the higher level: an equal or lower level for the same Id is ignored and
            // raises no event.
            if (item != null && item.Level >= data.Level)
                return;

            SkillItemDictionary[data.Id] = data;

            if (OnNewSkillItemEvent != null)
            {
                OnNewSkillItemEvent(this, data);
            }
        }

        public void FillLevel1Skill()
        {
            // Entries use Dictionary.Add, so each ItemId can be entered only once, and Clear does
            // not empty this dictionary.
            foreach (var pair in TemplateDataManager.ItemTemplateManager.ItemDictionary)
            {
                var item = pair.Value;
                if (item.Type == ItemType.SkillItem)
                {
                    var skill = TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(item.ItemId);
                    if (skill.Level == 1)
                    {
                        Level1SkillItemDict.Add(skill.ItemId, skill);
                    }
                }
            }
        }

        public void Clear()
        {
            // Only owned skills are cleared; the slots and the level-1 table stay.
            SkillItemDictionary.Clear();
        }

        #region 老式随机方案保留

        /// <summary>
        /// Takes owned skills in dictionary order, not shuffled, and slots the first one not
        /// already in SkillItemSlots. Returns null when every owned skill is already slotted.
        /// </summary>
        public SkillSlot GenerateRandomSkillAt(int slotId)
        {
            var allSkills = SkillItemDictionary.Values.ToList();
            while (true)
            {
                if (allSkills.Count == 0)
                {
                    break;
                }
                var pick = allSkills[0];
                SkillSlot otherSlot = null;
                allSkills.RemoveAt(0);
                if (SkillItemSlots.TryGetValue(pick.Id, out otherSlot))
                {
                    continue;
                }

                var newSlot = new SkillSlot()
                {
                    SlotId = slotId,
                    SlotType = SkillSlotType.OwnedType,
                    ItemInfo = pick,
                    ItemId = pick.ItemId,
                };
                SkillItemSlots.Add(pick.Id, newSlot);
                return newSlot;
            }

            return null;
        }

        public void UpgradeCheck()
        {
            var ownedCounter = OwnedSlotCounter;

            // Counts slots below the unlocked count that hold a skill, then fills slot ids from
            // that count upward. Example: with 2 unlocked and only slot 0 filled, filled is 1, so
            // slot 1 is generated.
            int filled = 0;
            for (int i = 0; i < ownedCounter; i++)
            {
                foreach (var value in SkillItemSlots.Values)
                {
                    if (value.SlotId == i && value.ItemInfo != null)
                    {
                        ++filled;
                    }
                }
            }


            for (int i = filled; i < ownedCounter; ++i)
            {
                GenerateRandomSkillAt(i);
            }



        }
        #endregion



        public void GenerateRandomSkillItem(bool needLockOwned = false)
        {
            // Without needLockOwned, every slot is dropped; with it, owned slots stay and only
            // random and lock slots are removed.
            if (!needLockOwned)
            {
                SkillItemSlots.Clear();
            }
            else
            {
                var keyToRemove = new List<int>();

                foreach (var kv in SkillItemSlots)
                {
                    if (kv.Value.SlotType == SkillSlotType.RandomType ||
                        kv.Value.SlotType == SkillSlotType.LockType)
                    {
                        keyToRemove.Add(kv.Key);
                    }
                }

                for (int idx = 0; idx < keyToRemove.Count; ++idx)
                {
                    SkillItemSlots.Remove(keyToRemove[idx]);
                }
            }
            var ownedCounter = OwnedSlotCounter;

            var allSkills = SkillItemDictionary.Values.ToList();

            allSkills.Shuffle();

            // Skills already in a kept slot are taken out of the pool and counted, so new owned
            // slots start after them.
            int nFilled = 0;
            foreach (var skillId in SkillItemSlots.Keys)
            {
                for (int i = 0; i < allSkills.Count; i++)
                {
                    if (allSkills[i].Id == skillId)
                    {
                        allSkills.RemoveAt(i);
                        nFilled++;
                        break;
                    }
                }
            }

            int newSlotId = nFilled;
            // Each unlocked slot id gets the first pooled skill not yet slotted. newSlotId still
            // advances when the pool is empty, which leaves that id unfilled.
            for (var i = newSlotId; i < ownedCounter; ++i)
            {
                while (true)
                {
                    if (allSkills.Count == 0)
                    {
                        break;
                    }
                    var pick = allSkills[0];
                    SkillSlot otherSlot = null;
                    allSkills.RemoveAt(0);
                    if (SkillItemSlots.TryGetValue(pick.Id, out otherSlot))
                    {
                        continue;
                    }

                    var newSlot = new SkillSlot()
                    {
                        SlotId = newSlotId,
                        SlotType = SkillSlotType.OwnedType,
                        ItemInfo = pick,
                        ItemId = pick.ItemId,
                    };
                    SkillItemSlots.Add(pick.Id, newSlot);
                    break;
                }

                newSlotId++;
            }

            // After the owned slots are placed, the pool holds the leftover owned skills plus
            // every level-1 skill item whose ToSkillId is not owned. These are the candidates for
            // the random slots.
            foreach (var kv in TemplateData.TemplateDataManager.ItemTemplateManager.ItemDictionary)
            {
                ItemInfoTemplate item = kv.Value;
                if (item.Type == ItemType.SkillItem)
                {
                    SkillItemInfoTemplate skill = null;
                    if (!SkillItemDictionary.TryGetValue(ToSkillId(item.ItemId), out skill))
                    {
                        var s = TemplateData.TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(item.ItemId);
                        if (s.Level == 1)
                        {
                            allSkills.Add(s);
                        }
                    }
                }
            }

            // Slot ids from the unlocked count up to 2 become empty lock slots keyed by slot
            // index. Example: master level 3 unlocks 2 slots, so only slot 2 is locked.
            for (int i = ownedCounter; i < 3; ++i)
            {
                var newSlot = new SkillSlot()
                {
                    SlotId = i,
                    SlotType = SkillSlotType.LockType,
                    ItemInfo = null,
                    ItemId = i,

                };
                SkillItemSlots.Add(i, newSlot);
            }

            allSkills.Shuffle();

            // Slot ids 3 to 5 are random offers, each taking the next shuffled candidate not
            // already in a slot. Fewer are made when candidates run out.
            for (int i = 3; i < 6; ++i)
            {
                while (true)
                {
                    if (allSkills.Count == 0)
                    {
                        break;
                    }
                    var pick = allSkills[0];
                    SkillSlot otherSlot = null;
                    allSkills.RemoveAt(0);
                    if (SkillItemSlots.TryGetValue(pick.Id, out otherSlot))
                    {
                        continue;
                    }

                    var newSlot = new SkillSlot()
                    {
                        SlotId = i,
                        SlotType = SkillSlotType.RandomType,
                        ItemInfo = pick,
                        ItemId = pick.ItemId,
                    };
                    SkillItemSlots.Add(pick.Id, newSlot);
                    break;
                }
            }

        }

        public SkillItemInfoTemplate UpdateSlot(int slotId, int itemId)
        {
            SkillItemInfoTemplate pick = null;
            // Only the first slot with this SlotId is considered, and the loop breaks right after
            // the removal, so the dictionary is not enumerated after it changes.
            foreach (var kv in SkillItemSlots)
            {
                if (kv.Value.SlotId == slotId)
                {
                    // Succeeds only for an owned skill; otherwise the slot is left as it was and
                    // null is returned.
                    if (SkillItemDictionary.TryGetValue(ToSkillId(itemId), out pick))
                    {
                        SkillItemSlots.Remove(kv.Key);
                        var newSlot = new SkillSlot()
                        {
                            SlotId = slotId,
                            SlotType = SkillSlotType.OwnedType,
                            ItemInfo = pick,
                            ItemId = pick.ItemId,
                        };
                        // The replacement is keyed by the new skill's Id and keeps the same slot
                        // id.
                        SkillItemSlots.Add(pick.Id, newSlot);
                    }
                    break;
                }
            }

            return pick;
        }
    }
}

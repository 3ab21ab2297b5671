/*
 * Tracks the player's master level and experience, grants each level's prize on level-up, and
 * saves its state, including the skill-slot layout, to MasterLevelInfo.json.
 * PlayerSettings.LoadSettings calls Load after the player save is ready. Load fills the shared
 * instance from JSON, keeps the level at 1 or above, and resolves the current and next level
 * templates. It then rebuilds owned skills from the prizes of lower levels, restores or randomizes
 * the skill slots, and hooks a daily skill reroll into PlayerSettings' refresh dates. AddExp
 * drives progression and ends with a full PlayerSettings save, which writes this object too. A
 * null next template marks the top level.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Assets.Code.Settings.TemplateData;
using Assets.Core;

namespace Assets.Code.Settings
{
    #region 大师等级配置类

    public class MasterLevelInfo
    {
        private static string SaveFileName = "MasterLevelInfo.json";
        /// <summary>
        /// Created eagerly; Load fills this same object in place with PopulateObject, so references
        /// already taken from Instance stay valid.
        /// </summary>
        private static MasterLevelInfo _instance = new MasterLevelInfo();

        public int Level;
        public int Exp;
        public MasterLevelTemplate CurrentTemplate;
        public event Action<MasterLevelInfo, int, int> OnLevelUpEvent;
        
        /// <summary>
        /// Null at the top level; AddExp and Load treat that null as the signal to stop levelling
        /// and pin Exp at 0.
        /// </summary>
        private MasterLevelTemplate? _nextTemplate;
        public MasterLevelTemplate? NextTemplate { get { return _nextTemplate; } }

        /// <summary>
        /// Saved skill-slot layout, keyed like SkillItemManager.SkillItemSlots; an empty dictionary
        /// after Load means nothing was saved and triggers a random roll.
        /// </summary>
        [JsonProperty]
        public Dictionary<int, SkillSlot> SkillSlot = new Dictionary<int, SkillSlot>();

        public void AddExp(int exp)
        {
            // Zero or negative gains are ignored, and at the top level any gain just leaves Exp at
            // 0.
            if (exp <= 0)
                return;

            if(_nextTemplate == null)
            {
                Exp = 0;
                return;
            }

            // realExp is only the part that fits in the current bar and is used for the animation.
            // For example, Exp 80, UpgradeExp 100 and exp 50 give realExp 20, while TrueValue
            // carries the full 50.
            int realExp = Mathf.Clamp(exp, 0, CurrentTemplate.UpgradeExp - Exp);
            
            AnimationEventManager.Instance.AddAnimateEvent(new AnimateEvent()
            {
                Type = AnimateEventType.MasterExpChange,
                PrevValue = Exp,
                PrevMaxValue = CurrentTemplate.UpgradeExp,
                ChangedValue = realExp,
                TrueValue = exp,
            });
            
            // The full amount is added and the loop rolls the overflow across levels: continuing
            // the example, Exp 130 becomes 30 at the next level.
            Exp += exp;
            int prevLevel = Level;
            int newLevel = prevLevel;
            while (Exp >= CurrentTemplate.UpgradeExp)
            {
                // 发奖
                Exp -= CurrentTemplate.UpgradeExp;
                ++newLevel;

                // With no next template the increment is undone and the remainder dropped, so the
                // level never passes the last template.
                if (_nextTemplate == null)
                {
                    --newLevel;
                    Exp = 0;
                    break;
                }

                AnimationEventManager.Instance.AddAnimateEvent(new AnimateEvent()
                {
                    Type = AnimateEventType.MasterLevelChange,
                    ChangedValue = newLevel,
                    PrevValue = Exp,
                    PrevMaxValue = _nextTemplate.Value.UpgradeExp
                });

                // The prize of the level being left is granted before CurrentTemplate advances.
                SendPrize(CurrentTemplate.Prize);
                CurrentTemplate = _nextTemplate.Value;
                // Level takes the template's own Level field, while newLevel counts increments;
                // the next lookup uses newLevel + 1.
                Level = CurrentTemplate.Level;
                _nextTemplate = TemplateDataManager.MasterLevelTemplateManager.Get(newLevel + 1);

                // prevLevel stays the level from before this call, so after several level-ups each
                // handler call reports the same start with a growing newLevel.
                if (OnLevelUpEvent != null)
                    OnLevelUpEvent(this, prevLevel, newLevel);
            }

            if (_nextTemplate == null)
            {
                Exp = 0;
            }
            PlayerSettings.Instance.SaveSettings();
        }

        public static MasterLevelInfo Instance
        {
            get
            {
                return _instance;
            }
        }

        public void Load()
        {
            // The returned string is parsed as JSON text; null leaves the defaults in place.
            string saveFilePath = GameSettings.ReadFileInPersistentOrDefault(SaveFileName);
            if (saveFilePath != null)
            {
                JsonConvert.PopulateObject(saveFilePath, this);
            }

            // A missing or zero level starts a fresh player at level 1 with no experience.
            if (Level < 1)
            {
                Level = 1;
                Exp = 0;
            }

            {
                // If the level has no template, CurrentTemplate and _nextTemplate keep their
                // previous values.
                var template = TemplateDataManager.MasterLevelTemplateManager.Get(Level);
                if (template != null)
                {
                    CurrentTemplate = template.Value;
                    _nextTemplate = TemplateDataManager.MasterLevelTemplateManager.Get(Level + 1);
                }
            }

            {
                // Owned skills are rebuilt on every load rather than saved. Each skill item in the
                // prize lists of templates 0 to Level - 1 is re-added, skipping missing templates,
                // and then FillLevel1Skill runs.
                SkillItemManager.Instance.Clear();

                for (int i = 0; i < Level; ++i)
                {
                    var template = TemplateDataManager.MasterLevelTemplateManager.Get(i);
                    if (template == null)
                        continue;
                    foreach (var simpleItemNum in template.Value.Prize)
                    {
                        var item = TemplateDataManager.ItemTemplateManager.Get(simpleItemNum.ItemId);
                        if (item == null)
                        {
                            Logger.LogWarningFormat("item not found in item.csv, id={0}", simpleItemNum.ItemId);
                            continue;
                        }

                        if (item.Type == ItemType.SkillItem)
                        {
                            SkillItemManager.Instance.AddSkillByItemId(simpleItemNum.ItemId);
                        }
                    }
                }
                SkillItemManager.Instance.FillLevel1Skill();
            }

            {
                if (SkillSlot.Count == 0)
                {
                    // 首次，随机一次技能
                    OnRandomSkill();
                }
                else
                {
                    // Restores the saved layout into SkillItemManager, resolving each skill's info
                    // again from its item id.
                    SkillItemManager.Instance.SkillItemSlots.Clear();
                    foreach (var item in SkillSlot.Values)
                    {
                        var skillInfo = TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(item.ItemId);
                        SkillSlot data = new SkillSlot()
                        {
                            SlotId = item.SlotId,
                            SlotType = item.SlotType,
                            ItemInfo = skillInfo,
                            ItemId = item.ItemId,
                        };
                        // Entries whose item id maps to no positive skill id are keyed by their
                        // slot id instead.
                        int skillId = (int)SkillItemManager.ToSkillId(item.ItemId);
                        if (skillId <= 0)
                        {
                            skillId = item.SlotId;
                        }

                        SkillItemManager.Instance.SkillItemSlots.Add(skillId, data);
                    }
                }
            }

            // 如果日期改变，会刷新技能
            PlayerSettings.Instance.AccessDateDict[RefreshDateType.RandomSkillDateType].RefreshAction = () =>
            {
                // The daily reroll passes true and resets the per-day random count; this callback
                // is runtime-only and is set again on each Load.
                OnRandomSkill(true);
                PlayerSettings.Instance.SkillRandomCount = 0;
            };
            // Runs the reroll now if the stored date is not today.
            PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.RandomSkillDateType);
        }

        public void OnRandomSkill(bool needLockOwned = false)
        {
            SkillItemManager.Instance.GenerateRandomSkillItem(needLockOwned);
            UpdateSkillSlots();
        }

        public void UpdateSkillSlots()
        {
            // Replaces the saved layout wholesale with SkillItemManager's current slots so both
            // dictionaries stay in step.
            SkillSlot.Clear();
            foreach (var item in SkillItemManager.Instance.SkillItemSlots)
            {
                SkillSlot.Add(item.Key, item.Value);
            }
            Save();
        }

        public void Save()
        {
            string json = JsonConvert.SerializeObject(this);
            GameSettings.WriteFileInPersistent(SaveFileName, json);
        }

        void SendPrize(List<SimpleItemNum> prizelist)
        {
            // A null prize list grants nothing; each entry goes through PlayerSettings.AddItem.
            if (prizelist == null)
                return;
            foreach (var item in prizelist)
            {
                PlayerSettings.Instance.AddItem(item.ItemId, item.Num);
            }
        }
    }

    #endregion
}

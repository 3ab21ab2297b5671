/*
 * Test MonoBehaviour that loads game and player settings on Start, subscribes logging handlers to
 * level-up, new-skill and product-upgrade events, and grants 20000 gold. Its public methods read
 * an id from the SkillItemId field and drive experience, skills, products and the lottery, with
 * results reported through the subscribed handlers or logged directly.
 */
using System.Collections.Generic;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Test
{
    class TestMasterLevel: MonoBehaviour
    {
        public InputField SkillItemId;
        public InputField InputField2;

        void Start()
        {
            // Settings are loaded before any Instance below is touched or given gold.
            GameSettings.Load();
            PlayerSettings.LoadSettings();
            MasterLevelInfo.Instance.OnLevelUpEvent += OnLevelUp;
            SkillItemManager.Instance.OnNewSkillItemEvent += OnSkillAdd;
            ProductSetting.Instance.OnProductUpgradeEvent += OnShapeUpgraded;
            PlayerSettings.Instance.Gold += 20000;
        }

        private void OnLevelUp(MasterLevelInfo info, int old, int newLevel)
        {
            Logger.LogFormat("master level up, {0}->{1}, leftexp={2}, current level={3}", old, newLevel, info.Exp, info.Level);
        }

        private void OnSkillAdd(SkillItemManager manager, SkillItemInfoTemplate skillItem)
        {
            Logger.LogFormat("new skill added, skill id={0}, level={1}, total skill num={2}", skillItem.Id, skillItem.Level, manager.SkillItemDictionary.Count);
        }

        public void OnAddExp()
        {
            Logger.LogFormat("Add exp");
            MasterLevelInfo.Instance.AddExp(10);
        }

        public void AddSkill()
        {
            // int.Parse throws if the field is empty or not a whole number.
            int id = int.Parse(SkillItemId.text);
            SkillItemManager.Instance.AddSkillByItemId(id);
        }

        private void OnShapeUpgraded(ProductItem item)
        {
            Logger.LogFormat("shape is upgraded, shape id={0}, new level={1}", item.Id, item.Level);
        }

        public void AddProductItem()
        {
            // Reads the same SkillItemId field as AddSkill, not InputField2, so one typed id
            // serves both actions.
            int id = int.Parse(SkillItemId.text);
            ProductSetting.Instance.AddShapeByItemId(id, 1);
        }

        public void Lottery()
        {
            int lotteryId = int.Parse(SkillItemId.text);
            // Lottery must assign reward before returning, as every out parameter must, so this
            // initial list is always replaced.
            List<SimpleItemNum> reward = new List<SimpleItemNum>();
            PlayerSettings.Instance.Lottery(lotteryId, out reward);
            foreach (SimpleItemNum simpleItemNum in reward)
            {
                Logger.LogFormat("lottery result:{0}:{1}", simpleItemNum.ItemId, simpleItemNum.Num);
            }
            // Logged after the draw, so it shows gold after any lottery cost has been taken.
            Logger.LogFormat("left gold={0}", PlayerSettings.Instance.Gold);
        }
    }
}

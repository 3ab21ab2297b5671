/*
 * Player special skill that raises attack for an item skill: GetValue reports the Attack bonus,
 * and GetDescription names the item skill found by ItemSkillId.
 */
using Assets.Code.Settings.TemplateData;
using UnityEngine;

namespace Assets.Code.Models.PlayerSpecialSkill
{
    public class AddItemAttackSkill : PlayerSpecialSkillBase
    {
        public int ItemSkillId;
        public int Attack;

        /// <summary>
        /// 示例: 专题球的技能道具对玩家的攻击力+10（攻击力涨到1500）
        /// </summary>
        /// <returns></returns>
        public override int GetValue()
        {
            return Attack;
        }

        public override string GetDescription(string format)
        {
            // Looks up the item skill template by ItemSkillId and puts its Name into placeholder
            // {0} of format.
            Assets.Code.Settings.TemplateData.SkillItemInfoTemplate skillItemInfo =
                Assets.Code.Settings.TemplateData.TemplateDataManager.SkillItemInfoTemplateManager
                    .GetBySkillId(ItemSkillId);

            var description = string.Format(format, skillItemInfo.Name);
            return description;
        }
    }
}

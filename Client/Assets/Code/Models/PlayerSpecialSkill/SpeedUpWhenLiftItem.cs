/*
 * Speed-up-while-carrying skill: GetValue returns SpeedUpFactor as a multiplier, and the
 * description has no values to fill.
 */
using Assets.Code.Settings.TemplateData;

namespace Assets.Code.Models.PlayerSpecialSkill
{
    /// <summary>
    /// 拿起道具时移动速度提升(参见载入动画300%)
    /// </summary>
    public class SpeedUpWhenLiftItem : PlayerSpecialSkillBase
    {
        public int ItemSkillId;
        public int SpeedUpFactor;

        /// <summary>
        /// LV10解锁，获得新形状，携带载入动画的炸弹时移动速度变为原来的3倍。
        /// 
        /// SpeedUpFactor = 3
        /// </summary>
        /// <returns></returns>
        public override int GetValue()
        {
            return SpeedUpFactor;
        }

        public override string GetDescription(string format)
        {
            // The format is returned as is, so any placeholders in it stay unfilled.
            return format;
        }
    }
}

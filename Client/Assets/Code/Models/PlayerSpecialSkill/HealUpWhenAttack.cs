/*
 * Heal-on-attack skill whose GetValue gives the trigger chance while GetDescription fills in the
 * heal amount.
 */
using Assets.Code.Settings.TemplateData;

namespace Assets.Code.Models.PlayerSpecialSkill
{
	public class HealUpWhenAttack : PlayerSpecialSkillBase
	{
		public int HealNum;
		public int Probability;

		/// <summary>
		/// 示例: LV6,获得的新形状,攻击时有70%的概率恢复40点血。
		///  Probability = 70; HealNum = 40
		/// </summary>
		/// <returns></returns>
		public override int GetValue()
		{
			return (Probability);
		}

	    public override string GetDescription(string format)
	    {
	        // Only HealNum reaches {0}; Probability is not passed to the format.
	        return string.Format(format,  HealNum);
	    }
    }
}

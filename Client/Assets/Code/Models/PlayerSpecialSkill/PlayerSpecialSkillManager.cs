/*
 * Keeps a private list of player special skills and stores a clone of each one added, so later
 * changes to the caller's object don't reach the list.
 */
using System.Collections.Generic;

namespace Assets.Code.Models.PlayerSpecialSkill
{
	/// <summary>
	/// 玩家专属特技管理
	/// 接收专题球道那里来的特技表
	/// </summary>
	public class PlayerSpecialSkillManager
	{
		private List<PlayerSpecialSkillBase> _specialSkillList = new List<PlayerSpecialSkillBase>();

		public void AddSkill(PlayerSpecialSkillBase skill)
		{
			_specialSkillList.Add(skill.Clone());
		}

		public void AddSkillRange(IEnumerable<PlayerSpecialSkillBase> enumerable)
		{
		    // A null sequence is logged and ignored rather than throwing.
		    if (enumerable == null)
		    {
		        Logger.LogError("want add null special skill list");
                return;
		    }
			foreach (var skill in enumerable)
			{
				AddSkill(skill);
			}
		}
	}
}

/*
 * Turns raw skill entries, a type name plus string parameters, into typed skill objects and
 * defines the shared value, description and copy hooks. Parse picks the subclass from the type,
 * and subclasses override GetValue and GetDescription.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assets.Code.Models.PlayerSpecialSkill
{
	public class SpecialSkillBaseRaw
	{
		public string Type;
		public Dictionary<string, string> Param;
	}

    /// <summary>
    /// 玩家专属特技
    /// </summary>
    public abstract class PlayerSpecialSkillBase
	{
		public int RequireLevel;
		
		public PlayerSpecialSkillType Type;

		public static PlayerSpecialSkillBase Parse(SpecialSkillBaseRaw dict)
		{
			var typeStr = dict.Type;
			// Enum.Parse is case-sensitive here and throws ArgumentException for an unknown type
			// name.
			PlayerSpecialSkillType type = (PlayerSpecialSkillType) Enum.Parse(typeof(PlayerSpecialSkillType), typeStr);

			// Param is re-serialized to JSON and read back into the chosen subclass, so each key
			// must match a public field name such as HealNum, and Json.NET converts string values
			// like "40" to int.
			var jsonStr = JsonConvert.SerializeObject(dict.Param);
			PlayerSpecialSkillBase skill = null;

			switch (type)
			{
				case PlayerSpecialSkillType.AddItemAttack:
					skill =  JsonConvert.DeserializeObject<AddItemAttackSkill>(jsonStr);
					break;

				case PlayerSpecialSkillType.HealUpWhenAttack:
					skill = JsonConvert.DeserializeObject<HealUpWhenAttack>(jsonStr);
					break;

                case PlayerSpecialSkillType.SpeedUpWhenLiftItem:
                    skill = JsonConvert.DeserializeObject<SpeedUpWhenLiftItem>(jsonStr);
			        break;
			}

			skill.Type = type;
			return skill;
		}

	    /// <summary>
	    /// 技能参数接口
	    /// </summary>
	    /// <returns></returns>
		public virtual int GetValue()
		{
			return 0;
		}

	    /// <summary>
	    /// 便于方便获得技能描述
	    /// </summary>
	    /// <param name="format"></param>
	    /// <returns></returns>
		public virtual string GetDescription(string format)
		{
			return string.Empty;
		}

	    public virtual PlayerSpecialSkillBase Clone()
	    {
            
	        // Shallow copy; all fields shown in these skill classes are value types, so the copy
	        // is independent of the source.
	        return (PlayerSpecialSkillBase)MemberwiseClone();
	    }
    }
}

/*
 * Loads a shape's per-level attribute values and special skills from a JSON file and answers
 * queries for one level or for all levels up to a given one. Load reads the file, and Parse
 * rebuilds Attributes keyed by level number. GetCurrentLevelInfo and GetSumLevelInfo read from
 * that dictionary, so they find nothing until a load succeeds.
 */
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Models.PlayerSpecialSkill;
using Assets.Code.Settings;

namespace Assets.Code.Models
{
	public class ShapeLevelInfoRaw
	{
		public int Level;
		public Dictionary<string, int> AttributeValue;
		public List<SpecialSkillBaseRaw> SpecialSkill;
	}

	public class ShapeLevelInfo
	{
		public Dictionary<ShapeAttributeType, int> LevelProperties;

		public List<PlayerSpecialSkillBase> SpecialSkillList;
	}

	public class ShapeInfoConfig
	{
		public Dictionary<int, ShapeLevelInfo> Attributes = new Dictionary<int, ShapeLevelInfo>();

	    public static readonly List<ShapeAttributeType> SpecialAttributeList = new List<ShapeAttributeType>()
	    {
	        ShapeAttributeType.HP_RECOVER,
	        ShapeAttributeType.MISSILE_EXTRA_DAMAGE,
	        ShapeAttributeType.COIN_EXTRA_PERCENT,
			ShapeAttributeType.BOMB_EXTRA_DAMAGE,
			ShapeAttributeType.SHIELD_EXTRA_TIME_PERCENT,
			ShapeAttributeType.VIEW_SIZE_SCALE,
			ShapeAttributeType.BLACKHOLE_EXTRA_FORCE_PERCENT,
	        ShapeAttributeType.FIREBALL_EXTRA_TIME_PERCENT,
	        ShapeAttributeType.ICEBLOCK_EXTRA_TIME_PERCENT,
	        ShapeAttributeType.IMMUNE_TO_ICEBLOCK,
	        ShapeAttributeType.IMMUNE_TO_FIREBALL,
	        ShapeAttributeType.IMMUNE_TO_LOCKSKILL,
	        ShapeAttributeType.IMMUNE_TO_BLACKHOLE,
	    };

		public void Load(string configFileName)
		{
			var content = GameSettings.ReadFileInPersistentOrDefault("skill/" + configFileName);

		    // A missing file leaves Attributes as it was, including the results of any earlier
		    // load.
		    if (content == null)
		    {
		        return;
		    }

			var levelInfoList =
				Newtonsoft.Json.JsonConvert.DeserializeObject<List<ShapeLevelInfoRaw>>(content);
			Parse(levelInfoList);
		}

		public ShapeLevelInfo GetCurrentLevelInfo(int level)
		{
		    ShapeLevelInfo info = null;
			// Returns null when the level has no entry.
			Attributes.TryGetValue(level, out info);
		    return info;
		}

		public ShapeLevelInfo GetSumLevelInfo(int levelId)
		{
			var sumLevelInfo = new ShapeLevelInfo()
			{
				LevelProperties = new Dictionary<ShapeAttributeType, int>(),
				SpecialSkillList = new List<PlayerSpecialSkillBase>()
			};

			// Levels 0 through levelId inclusive are summed; absent levels are skipped, and a
			// negative levelId gives empty results. Example: HP_RECOVER 5 at level 0 and 3 at
			// level 2 sums to 8 for levelId 2.
			for (var i = 0; i <= levelId; i++)
			{
				ShapeLevelInfo levelInfo = null;
				if (Attributes.TryGetValue(i, out levelInfo))
				{
					foreach (var property in levelInfo.LevelProperties)
					{
						var value = 0;
						var level = sumLevelInfo.LevelProperties.TryGetValue(property.Key, out value);
						if (level)
						{
							sumLevelInfo.LevelProperties[property.Key] += property.Value;
						}
						else
						{
							sumLevelInfo.LevelProperties[property.Key] = property.Value;
						}
					}

                    // Skills are appended in level order and are the same instances held in
                    // Attributes, not clones.
                    foreach (var skill in levelInfo.SpecialSkillList)
                    {
                        sumLevelInfo.SpecialSkillList.Add(skill);
                    }
				}
			}

			return sumLevelInfo;
		}

		private void Parse(List<ShapeLevelInfoRaw> levelInfoList)
		{
			// Clearing first makes each Parse a full replacement of the previous levels.
			Attributes.Clear();

			foreach (var levelInfo in levelInfoList)
			{
				var info = new ShapeLevelInfo();
				info.LevelProperties = new Dictionary<ShapeAttributeType, int>();
				info.SpecialSkillList = new List<PlayerSpecialSkillBase>();
				foreach (var attribute in levelInfo.AttributeValue)
				{
					// Keys must be exact ShapeAttributeType names; Enum.Parse throws on unknown
					// names.
					info.LevelProperties.Add((ShapeAttributeType) System.Enum.Parse(typeof (ShapeAttributeType), attribute.Key), attribute.Value);
				}

				if (levelInfo.SpecialSkill != null && levelInfo.SpecialSkill.Count > 0)
				{
				    // A level without skills may leave the field out or give an empty list.
				    Logger.Log("Parse:" + levelInfo.SpecialSkill[0]);
					foreach (var specialSkill in levelInfo.SpecialSkill)
					{
						var skill = PlayerSpecialSkillBase.Parse(specialSkill);
						// RequireLevel records the level that grants the skill.
						skill.RequireLevel = levelInfo.Level;
						info.SpecialSkillList.Add(skill);
                    }
				}

				// Dictionary.Add throws ArgumentException if two entries share a Level.
				Attributes.Add(levelInfo.Level, info);
			}
		}
	}
}

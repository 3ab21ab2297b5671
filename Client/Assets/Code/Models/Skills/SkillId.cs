/*
 * Enumerates skill identifiers, numbered one to four starting with SkillFaster.
 */
namespace Assets.Code.Models.Skills
{
    /// <summary>
    /// 技能ID
    /// </summary>
    public enum SkillId
    {
        SkillFaster = 1,
        SkillBigger = 2,
        SkillThrowing = 3,
        SkillEating = 4
    }
}

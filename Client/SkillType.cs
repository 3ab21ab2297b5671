/// <summary>
/// 特殊技能能拥有的技能类型
/// </summary>
public enum SkillType
{
    /// <summary>
    /// No member is zero, so default(SkillType) names no skill.
    /// </summary>
    FasterType=1,
    BiggerType = 2,
    CatchType = 3,
    ThrowType = 4
}

/*
 * Holds one player special skill entry with its icon name, description, current value and next
 * value, laid out like HeroDetailElementInfo.
 */
using Assets.Code.Models;
using Assets.Code.Models.PlayerSpecialSkill;

public struct HeroDetailElementInfo2
{
    public Assets.Code.Models.PlayerSpecialSkill.PlayerSpecialSkillType Type;

    public string IconName;

    public string Description;

    public int CurrentValue;

    public int NextValue;
}

/*
 * Enumerates the three player special skill types, numbered from zero.
 */
namespace Assets.Code.Models.PlayerSpecialSkill
{
    public enum PlayerSpecialSkillType
    {
        AddItemAttack = 0,
        HealUpWhenAttack = 1,
        SpeedUpWhenLiftItem = 2
    }
}

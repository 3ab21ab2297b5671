namespace Assets.Code.Settings
{
    /// <summary>
    /// Owned slots hold the player's skills, random slots the daily picks, locked slots wait for a
    /// master level.
    /// </summary>
    public enum SkillSlotType
    {
        OwnedType,
        RandomType,
        LockType,
        Random = RandomType,
    }
}

namespace Code.Control.ItemControllers
{
    /// <summary>
    /// Skill ids of the special throwing items (ThrowingObjectController.SkillId, the middle part
    /// of the item id 1000000 + skill * 100 + level). They lie above 109, the last normal item, so
    /// these items play their own disappear effect.
    /// </summary>
    public enum ItemSkillId
    {
        Octopus = 110,
        BombSlippery = 111,
        BombSlow = 112,
        GiftBoxA1 = 113,
        GiftBoxA2 = 114
    }
}

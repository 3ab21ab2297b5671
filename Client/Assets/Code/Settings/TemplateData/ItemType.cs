namespace Assets.Code.Settings.TemplateData
{
    /// <summary>
    /// Type column of Item.csv. Items 1, 2 and 3 are gold, gems and master experience.
    /// </summary>
    public enum ItemType
    {
        Coin = 1,
        Gem = 2,
        Normal = 3,
        SkillItem = 4,
        Skin = 5,
    }
}

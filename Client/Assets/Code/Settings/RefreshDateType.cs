namespace Assets.Code.Settings
{
    /// <summary>
    /// Each type has its own daily refresh record in PlayerSettings.AccessDateDict.
    /// </summary>
    public enum RefreshDateType
    {
        DailyTaskDateType,
        FreeGiftDateType,
        RandomSkillDateType,
        ShowAdsDateType,
    }
}

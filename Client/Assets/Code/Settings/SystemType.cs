namespace Assets.Code.Settings
{
    /// <summary>
    /// Game systems with a guide flag and a notice badge; SystemStateChecker handles every member.
    /// </summary>
    public enum SystemType
    {
        HelpSystem,
        WatchAdSystem,
        ClothesSystem,
        FaceSystem,
        ShapeSystem,
        GlassesSystem,
        HatSystem,
        ChatSystem,
        DailyTaskSystem,
        RandomBoxSystem,
        LotterySystem,
    }
}

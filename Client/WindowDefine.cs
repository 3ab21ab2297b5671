/// <summary>
/// Collects the string identifiers of the client's windows as constants. Each value matches its
/// constant name without the Id suffix, except BattleNet1WindowId, whose value is BattleNet. The
/// game UI constants below carry no suffix and equal their own names.
/// </summary>
public static class WindowDefine
{
    public const string FirstLoadingWindowId = "FirstLoadingWindow";

    public const string LoginWindowId = "LoginWindow";

    public const string SettingsWindowId = "SettingsWindow";

    public const string CharactorSelectWindowId = "CharactorSelectWindow";

    public const string PurchaseWindowId = "PurchaseWindow";

    public const string FloatingWindowId = "FloatingWindow";

    public const string QuitFloatingWindowId = "QuitFloatingWindow";

    public const string WaitingWindowId = "WaitingWindow";

    public const string GuideWindowId = "GuideWindow";

    public const string BattleNetDieWindowId = "BattleNetDieWindow";

    public const string BattleNetEndWindowId = "BattleNetEndWindow";

    public const string ShowAdsWindowId = "ShowAdsWindow";

    /// <summary>
    /// The value drops both the 1 and the Window suffix, so any lookup must use BattleNet.
    /// </summary>
    public const string BattleNet1WindowId = "BattleNet";

    //------ Game Ui -----
    public const string MasterLevelWindow = "MasterLevelWindow";

    public const string LotteryWindow = "LotteryWindow";

    public const string EveryDayTaskWindow = "EveryDayTaskWindow";

    public const string TopBarWindow = "TopBarWindow";

    public const string HeroConfigWindow = "HeroConfigWindow";

    public const string DecorationWindow = "DecorationWindow";

    public const string HeroDetailWindow = "HeroDetailWindow";

    public const string EquipWindow = "EquipWindow";

    public const string RankWindow = "RankWindow";

    public const string PurchaseGemWindow = "PurchaseGemWindow";

    public const string PurchaseGoldWindow = "PurchaseGoldWindow";
}

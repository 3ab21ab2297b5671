/// <summary>
/// Window ids used by name (ToString()); WindowDefine holds the same ids as constants.
/// </summary>
public enum Windows
{
    LoginWindow,
    HeroConfigWindow,
    HeroDetailWindow,
    DecorationWindow,
    LotteryWindow
}

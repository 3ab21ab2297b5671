/// <summary>
/// Enumerates UI page kinds, with None as the zero default.
/// </summary>
public enum PageType
{
    None=0,
    HomePage = 1,
    HeroPage = 2,
    LotteryPage = 3
}

/// <summary>
/// Level is a string, so comparing levels is textual unless parsed.
/// </summary>
public struct GainHeroInfo
{
    public string HeroName;

    public string Level;

    /// <summary>
    /// 品质值
    /// </summary>
    public int Quality;
    /// <summary>
    /// 当前拥有碎片
    /// </summary>
    public int CurShapeCount;

    /// <summary>
    /// 升级所需碎片
    /// </summary>
    public int MaxShapeCount;
}

namespace Assets.Code.Control
{
    /// <summary>
    /// Values 0 to 4 are fixed explicitly; internal, so visible only in this assembly.
    /// </summary>
    internal enum DataType
    {
        /// <summary>
        /// 分数
        /// </summary>
        Score = 0,
        Rank = 1,
        /// <summary>
        /// 击杀次数
        /// </summary>
        Kill = 2,

        /// <summary>
        /// 连击次数
        /// </summary>
        Combo = 3,
        /// <summary>
        /// 累计伤害
        /// </summary>
        Damage = 4,
    }
}

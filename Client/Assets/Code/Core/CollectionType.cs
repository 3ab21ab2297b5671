namespace Assets.Code.Core
{
    /// <summary>
    /// 收集品类型
    /// </summary>
    public enum CollectionType
    {
        /// <summary>
        /// 金币
        /// </summary>
        Coin = 0,
        /// <summary>
        /// 钻石
        /// </summary>
        Gem = 1,
        /// <summary>
        /// 经验
        /// </summary>
        Exp = 2
    }
}

namespace Assets.Code.Core
{
    /// <summary>
    /// 支付方式
    /// </summary>
    public enum PurchaseMethod
    {
        /// <summary>
        /// 免费商品
        /// </summary>
        None = 0,
        /// <summary>
        /// 微信
        /// </summary>
        Wechat = 1,
        /// <summary>
        /// 支付宝
        /// </summary>
        Alipay = 2,
        /// <summary>
        /// AppStore内支付
        /// </summary>
        AppStore = 3
    }
}

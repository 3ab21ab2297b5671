namespace Assets.Code.Core
{
    /// <summary>
    /// 安装平台
    /// </summary>
    public enum StoreType
    {
        /// <summary>
        /// Android is zero, so an unset store type reads as Android.
        /// </summary>
        Android = 0,
        Ios = 1
    }
}

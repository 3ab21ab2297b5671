/*
 * Enumerates window lifecycle states in ascending order, from Init to Closed.
 */
namespace Assets.Code.Core.Window
{
    /// <summary>
    /// 窗口的状态
    /// </summary>
    public enum WindowStatus
    {
        Init = 0,
        Loading = 1,
        Loaded = 2,
        Closing = 3,
        Closed = 4
    }
}

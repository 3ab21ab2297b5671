namespace Assets.Code.Core.Window
{
    /// <summary>
    /// Close result of a window; 0 is left to the success result (BuyItemError.Success) that the
    /// purchase window closes with.
    /// </summary>
    public enum WindowCloseResult
    {
        Cancel = 1
    }
}

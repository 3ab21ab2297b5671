namespace Assets.Code.Views.FloatingWindow
{
    /// <summary>
    /// Background of a floating message: green for success, red for failure, gray for prompts.
    /// </summary>
    public enum FloatingWindowType
    {
        Green,
        Red,
        Gray
    }
}

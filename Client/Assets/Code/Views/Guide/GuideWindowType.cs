namespace Assets.Code.Views.Guide
{
    /// <summary>
    /// The two guides the guide window switches between.
    /// </summary>
    public enum GuideWindowType
    {
        AdvanceGuide,
        BasicGuide
    }
}

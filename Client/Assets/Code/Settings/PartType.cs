namespace Assets.Code.Settings
{
    /// <summary>
    /// Product types of ProductList.json; shape to glass are also indexed as (int)type - 1.
    /// </summary>
    public enum PartType
    {
        ShapeType = 1,
        FaceType = 2,
        HatType = 3,
        GlassType = 4,
        ChatType = 500,
    }
}

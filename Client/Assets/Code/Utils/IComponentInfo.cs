namespace Assets.Code.Utils
{
    /// <summary>
    /// A component exported by ServerObjectSerializer; GenerateData fills its fields from the
    /// scene before it is written.
    /// </summary>
    public interface IComponentInfo
    {
        void GenerateData();
    }
}

namespace MeltaLinServer.GameLogic.Settings.DropBag
{
    /// <summary>
    /// A drop table entry: the group it belongs to and what it drops.
    /// </summary>
    public interface IDropInfo
    {
        int GetId();

        int GetDropItemId();
    }
}

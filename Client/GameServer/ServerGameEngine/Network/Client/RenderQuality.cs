namespace GameServer.ServerGameEngine.Network.Client
{
    /// <summary>
    /// Low jumps straight to the newest snapshot; High interpolates between snapshots.
    /// </summary>
    public enum RenderQuality
    {
        Low,
        High,
    }
}

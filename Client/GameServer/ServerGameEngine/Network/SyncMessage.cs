using MeltaLin.Protocol;

namespace GameServer.ServerGameEngine.Network
{
    /// <summary>
    /// Commands any handler may get to update synced values.
    /// </summary>
    public enum SyncMessage
    {
        EGameMessageUpdateValue = (int)Command.GameUpdateValue,
    }
}

using MeltaLin.Protocol;

namespace GameServer.ServerGameEngine.Network
{
    /// <summary>
    /// Commands of the HandlerItemPhysic handlers.
    /// </summary>
    public enum ItemPhysicsMessageId
    {
        ERankListUpdate = (int)Command.RankListUpdate,
        EBounce = (int)Command.BounceObjectBounce,
    }
}

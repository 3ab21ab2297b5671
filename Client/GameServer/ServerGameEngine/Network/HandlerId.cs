namespace GameServer.ServerGameEngine.Network
{
    /// <summary>
    /// Handler ids of the level objects' behaviours. They go on the wire in one byte, and the
    /// behaviours of one object must have different ids.
    /// </summary>
    public enum HandlerId
    {
        HandlerControll = 2,
        HandlerItemPhysic = 3,
    }
}

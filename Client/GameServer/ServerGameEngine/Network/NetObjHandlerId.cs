namespace GameServer.ServerGameEngine.Network
{
    /// <summary>
    /// Handler id of a net object's transform sync (one byte on the wire).
    /// </summary>
    public enum NetObjHandlerId
    {
        Transform = 1,
    }
}

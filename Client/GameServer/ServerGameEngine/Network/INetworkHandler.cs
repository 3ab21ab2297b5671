namespace GameServer.ServerGameEngine.Network
{
    /// <summary>
    /// Marks a component that handles the messages of a net object.
    /// </summary>
    public interface INetworkHandler
    {
    }
}

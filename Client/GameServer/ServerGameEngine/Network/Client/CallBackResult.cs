namespace GameServer.ServerGameEngine.Network.Client
{
    /// <summary>
    /// Why a LidgrenCallbackClient callback runs.
    /// </summary>
    public enum CallBackResult
    {
        Reply,
    }
}

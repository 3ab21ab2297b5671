namespace MeltaLinServer.Protocol
{
    /// <summary>
    /// Error codes of JoinGameRsp.ErrorCode, shown through ErrorCodeUtil ("ErrorCode_{n}").
    /// </summary>
    public enum NetworkError
    {
        Success = 0,
        WrongServerIP = 1,
    }
}

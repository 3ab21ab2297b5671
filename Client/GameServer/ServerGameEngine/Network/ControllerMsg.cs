using MeltaLin.Protocol;

namespace GameServer.ServerGameEngine.Network
{
    /// <summary>
    /// Commands of the HandlerControll handler.
    /// </summary>
    public enum ControllerMsg
    {
        EGameFinishRsp = (int)Command.GameFinish,
    }
}

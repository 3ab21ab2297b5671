using MeltaLin.Protocol;

namespace Assets.Code.Control
{
    /// <summary>
    /// Ids of the throwing object: its handler id (one byte, beside the hero's 65, the trap's 66
    /// and the rune's 68) and the commands of that handler.
    /// </summary>
    public enum MessageId
    {
        THROWING_OBJECT = 67,
        THROWING_OBJECT_CHANGE_RSP = (int)Command.ThrowingObjectChange,
        GAME_UPDATE_VALUE_MSG = (int)Command.GameUpdateValue,
    }
}

/*
 * Carries the game-finish response message between callers as one object.
 */
using MeltaLin.Protocol;

namespace Assets.Code.Control
{
    public class GameFinishContext
    {
        public GameFinishRsp Message;
    }
}

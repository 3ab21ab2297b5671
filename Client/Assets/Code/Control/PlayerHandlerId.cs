/*
 * Holds the fixed integer identifier 65 for the player message handler.
 */
namespace Assets.Code.Control
{
    public enum PlayerHandlerId : int
    {
        PlayerMessageHandlerId = 65,
    }
}

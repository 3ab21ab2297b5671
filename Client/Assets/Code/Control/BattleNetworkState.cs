/*
 * Enumerates battle network states, with NaN as the zero default.
 */
namespace Assets.Code.Control
{
    public enum BattleNetworkState
    {
        NaN = 0,
        Init,
        LostConnection,

    }
}

/// <summary>
/// Enumerates scoring event kinds: a direct kill, an assist and a death.
/// </summary>
public enum ScoreType
{
    KillDirect = 0,
    Assist = 1,
    Die = 2
}

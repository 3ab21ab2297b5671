/// <summary>
/// Enumerates throwing object triggers, with Reset as the highest value, eight.
/// </summary>
public enum ThrowingObjectTrigger
{
    Unknown = 0,
    Born = 1,
    Land = 2,
    Catch = 3,
    Drop = 4,
    Throw = 5,
    Die = 6,
    AnimationEnd = 7,
    Reset = 8
}

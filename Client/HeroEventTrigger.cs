/// <summary>
/// Enumerates hero event triggers, from Unknown at zero to DieEnd at eleven.
/// </summary>
public enum HeroEventTrigger
{
    Unknown = 0,
    Born = 1,
    Move = 2,
    Catch = 3,
    Drop = 4,
    MoveWithThing = 5,
    Throw = 6,
    Rush = 7,
    Die = 8,
    Fall = 9,
    AnimationEnd=10,
    DieEnd=11
}

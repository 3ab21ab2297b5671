/// <summary>
/// Enumerates hero states, from UnknownState at zero to FallState at nine.
/// </summary>
public enum HeroState
{
    UnknownState = 0,
    BornState = 1,
    MoveState = 2,
    MoveWithThingState = 3,
    CatchState = 4,
    ThrowState = 5,
    RushState = 6,
    DieState = 7,
    DeadState = 8,
    FallState = 9
}

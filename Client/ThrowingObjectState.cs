/// <summary>
/// Enumerates throwing object states, numbered implicitly from zero in the order declared.
/// </summary>
public enum ThrowingObjectState
{
    UnknownState,
    OnBornState,
    OnLandState,
    OnCatchState,
    OnAirState,
    OnHandState,
    OnDeadState
}

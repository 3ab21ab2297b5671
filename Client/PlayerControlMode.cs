/// <summary>
/// Selects whether player movement is driven by force or by velocity.
/// </summary>
public enum PlayerControlMode
{
    ByForce = 0,
    ByVelocity = 1
}

/// <summary>
/// What a hero's body is touching; a wall's separation sets it back to None.
/// </summary>
public enum TouchFlag
{
    None = 0
}

/// <summary>
/// Enumerates gift states, with Unknown as the zero default value.
/// </summary>
public enum GiftState
{
    Unknown = 0,
    Running = 1,
    Ready = 2,
    Open = 3,
}

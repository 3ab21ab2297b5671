/// <summary>
/// Enumerates whether shape points come from a Vector2 list or from transforms.
/// </summary>
public enum FSShapePointInput
{
    Vector2List = 0,
    Transform = 1
}

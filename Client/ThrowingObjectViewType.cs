/// <summary>
/// How a throwing object is drawn: a Spine skeleton (the default) or a single sprite.
/// </summary>
public enum ThrowingObjectViewType
{
    Spine = 0,
    Sprite = 1
}

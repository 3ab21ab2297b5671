/*
 * Holds one shape attribute entry with its icon name, description, current value and next value.
 */
using Assets.Code.Models;
public struct HeroDetailElementInfo
{
    public Assets.Code.Models.ShapeAttributeType Type;

    public string IconName;

    public string Description;

    public int CurrentValue;

    public int NextValue;
}

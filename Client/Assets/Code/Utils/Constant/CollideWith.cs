using System;

namespace Assets.Code.Utils.Constant
{
    /// <summary>
    /// Collision groups an exported collider collides with, as flags like Farseer's Category.
    /// </summary>
    [Flags]
    public enum CollideWith
    {
        All = int.MaxValue,
    }
}

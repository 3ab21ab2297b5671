namespace Assets.Code.Core
{
    /// <summary>
    /// Argument of a GlobalEvent: Arg0 is the rune or item skill id for CollectRune and ThrowItem,
    /// the damage for MakeDamage.
    /// </summary>
    public class GlobalEventArgs
    {
        public int Arg0;
    }
}

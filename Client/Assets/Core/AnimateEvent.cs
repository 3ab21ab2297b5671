namespace Assets.Core
{
    public enum AnimateEventType
    {
        CoinChange,
        GemChange,
        MasterExpChange,
        MasterLevelChange,
        HeroCountChange,
    }

    /// <summary>
    /// A change to show: the value before it, the amount changed and, for bars, the bar's maximum.
    /// For a level change ChangedValue is the new level and PrevValue the experience left over.
    /// </summary>
    public class AnimateEvent
    {
        public AnimateEventType Type;
        public int PrevValue;
        public int PrevMaxValue;
        public int ChangedValue;
        /// <summary>
        /// The full experience gained, when ChangedValue only fills the current bar.
        /// </summary>
        public int TrueValue;
    }

    /// <summary>
    /// Fragments gained for a hero: ItemId and ItemType are the product id and type.
    /// </summary>
    public class HeroCountAnimateEvent : AnimateEvent
    {
        public int ItemId;
        public int ItemType;
    }
}

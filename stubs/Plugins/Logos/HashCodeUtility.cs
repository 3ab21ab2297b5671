// Small working replacement for Logos.Utility.HashCodeUtility: a string hash that is the same in every process and run (FNV-1a over the UTF-16 code units).
namespace Logos.Utility
{
    public static class HashCodeUtility
    {
        /// <summary>0 for null; the server stand-in uses the same hash for PlayerIdHash.</summary>
        public static int GetPersistentHashCode(string value)
        {
            if (value == null)
            {
                return 0;
            }
            uint hash = 2166136261;
            foreach (char c in value)
            {
                hash = (hash ^ c) * 16777619;
            }
            return (int)hash;
        }
    }
}

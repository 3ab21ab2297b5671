using System.Collections.Generic;

namespace Code.Settings.TemplateData
{
    /// <summary>
    /// Two-level map: this[k1] gives the inner map for k1, created empty on first use, so lookups
    /// of an unknown first key find nothing instead of throwing.
    /// </summary>
    public class MultiKeyDictionary<K1, K2, V>
    {
        private readonly Dictionary<K1, Dictionary<K2, V>> _dictionary = new Dictionary<K1, Dictionary<K2, V>>();

        public Dictionary<K2, V> this[K1 key]
        {
            get
            {
                Dictionary<K2, V> inner;
                if (!_dictionary.TryGetValue(key, out inner))
                {
                    inner = new Dictionary<K2, V>();
                    _dictionary.Add(key, inner);
                }
                return inner;
            }
        }
    }
}

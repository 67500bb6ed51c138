using System.Collections;
using System.Collections.Generic;

namespace Talretec.Base.Type
{
    /// <summary>
    /// A key and its value, as a Map enumerates them.
    /// </summary>
    public sealed class MapPair<TKey, TValue>
    {
        public TKey Key { get; private set; }

        public TValue Value { get; private set; }

        private MapPair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public static MapPair<TKey, TValue> Create(TKey key, TValue value)
        {
            return new MapPair<TKey, TValue>(key, value);
        }
    }

    /// <summary>
    /// A map from keys to values that keeps the order in which keys were first added; setting an
    /// existing key replaces its value in place.
    /// </summary>
    public sealed class Map<TKey, TValue> : IEnumerable<MapPair<TKey, TValue>>
    {
        private readonly System.Collections.Generic.List<TKey> keys = new System.Collections.Generic.List<TKey>();
        private readonly Dictionary<TKey, TValue> values = new Dictionary<TKey, TValue>();

        private Map() { }

        public static Map<TKey, TValue> Create()
        {
            return new Map<TKey, TValue>();
        }

        public int Count
        {
            get { return keys.Count; }
        }

        /// <summary>
        /// Reading a missing key throws KeyNotFoundException.
        /// </summary>
        public TValue this[TKey key]
        {
            get { return values[key]; }
            set
            {
                if (!values.ContainsKey(key))
                    keys.Add(key);

                values[key] = value;
            }
        }

        public bool ContainsKey(TKey key)
        {
            return values.ContainsKey(key);
        }

        public void Add(TKey key, TValue value)
        {
            values.Add(key, value);
            keys.Add(key);
        }

        public bool Remove(TKey key)
        {
            keys.Remove(key);
            return values.Remove(key);
        }

        public IEnumerator<MapPair<TKey, TValue>> GetEnumerator()
        {
            foreach (TKey key in keys)
                yield return MapPair<TKey, TValue>.Create(key, values[key]);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

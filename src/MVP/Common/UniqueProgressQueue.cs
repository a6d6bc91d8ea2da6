using System.Collections.Generic;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// Queue keyed by a unique key: GetFirstAvailable hands out the oldest waiting value and keeps it
    /// as in progress until FinalizeProgress(key). A key stays known, waiting or in progress, until
    /// it is finalized.
    /// </summary>
    public class UniqueProgressQueue<K, V>
    {
        private readonly LinkedList<K> _waiting = new LinkedList<K>();
        private readonly Dictionary<K, V> _values = new Dictionary<K, V>();

        public int WaitingCount
        {
            get { return _waiting.Count; }
        }

        public V this[K key]
        {
            get { return _values[key]; }
        }

        public bool Contains(K key)
        {
            return _values.ContainsKey(key);
        }

        /// <summary>
        /// A key already known keeps its first value.
        /// </summary>
        public void Enqueue(K key, V value)
        {
            if (_values.ContainsKey(key))
            {
                return;
            }
            _values.Add(key, value);
            _waiting.AddLast(key);
        }

        public V GetFirstAvailable()
        {
            if (_waiting.Count <= 0)
            {
                return default(V);
            }
            K key = _waiting.First.Value;
            _waiting.RemoveFirst();
            return _values[key];
        }

        /// <summary>
        /// Forgets the key; an unknown key is ignored.
        /// </summary>
        public void FinalizeProgress(K key)
        {
            _waiting.Remove(key);
            _values.Remove(key);
        }
    }
}

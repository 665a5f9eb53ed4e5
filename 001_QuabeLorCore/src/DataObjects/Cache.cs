using System;
using System.Collections.Concurrent;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Thread-safe cache: each key's value is built once, by the builder given to the constructor or to Get.
    /// </summary>
    public class Cache<K, V>
    {
        private readonly ConcurrentDictionary<K, Lazy<V>> items = new ConcurrentDictionary<K, Lazy<V>>();
        private readonly Func<K, V> builder;

        public Cache(Func<K, V> builder)
        {
            this.builder = builder;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public V Get(K key)
        {
            return Get(key, builder);
        }

        public V Get(K key, Func<K, V> builder)
        {
            return items.GetOrAdd(key, k => new Lazy<V>(() => builder(k))).Value;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.Extensions
{
    public static class DictionaryExtensions
    {
        public static T MergeLeft<T, K, V>(this T me, params IDictionary<K, V>[] others)
    where T : IDictionary<K, V>, new()
        {
            // A new map is built and me is left unchanged; later dictionaries win on repeated
            // keys.
            T newMap = new T();
            foreach (IDictionary<K, V> src in
                (new List<IDictionary<K, V>> { me }).Concat(others))
            {
                // Null dictionaries, me included, are skipped.
                if (src == null)
                    continue;

                foreach (KeyValuePair<K, V> p in src)
                {
                    newMap[p.Key] = p.Value;
                }
            }
            return newMap;
        }


        public static IDictionary<string, object> DictionaryFromAnonymousObject(this object o)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>();

            if (o == null) return dictionary;

            // A map, such as the one HtmlAttribute markers leave in the metadata, gives its own
            // entries.
            if (o is System.Collections.IDictionary map)
            {
                foreach (System.Collections.DictionaryEntry entry in map)
                    dictionary.Add(entry.Key.ToString(), entry.Value);
                return dictionary;
            }

            var runtimePropertyInfo = o.GetType().GetProperties();

            foreach (var info in runtimePropertyInfo)
            {
                // Underscores in property names become hyphens; values that are not strings become
                // null.
                dictionary.Add(info.Name.Replace("_","-"), info.GetValue(o, null) as string);
            }

            return dictionary;
        }

        public static void TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dc, TKey key, TValue value)
        {
            // An existing key is kept; the new value is dropped.
            if (dc.ContainsKey(key)) return;

            dc.Add(key, value);
        }

        /// <summary>
        /// Appends value to the key's value, after the separator; adds the key when it is missing.
        /// </summary>
        public static void AppendInValue(this IDictionary<string, object> dc, string key, string separator, object value)
        {
            object current;
            if (dc.TryGetValue(key, out current) && current != null && current.ToString() != "")
                dc[key] = current + separator + value;
            else
                dc[key] = value;
        }

        /// <summary>
        /// Sets the properties of an anonymous object as keys (existing keys are overwritten).
        /// </summary>
        public static void Merge(this IDictionary<string, object> dc, object values)
        {
            foreach (var item in values.DictionaryFromAnonymousObject())
                dc[item.Key] = item.Value;
        }

    }


}

/*
 * Mutable generic key and value pair; the parameterless constructor leaves both at their type
 * defaults.
 */
namespace QuabeLor.Core.Types
{
    public class CKeyValue<K, V>
    {
        public K Key { get; set; }

        public V Value { get; set; }

        public CKeyValue()
        {
        }

        public CKeyValue(K key, V value)
        {
            Key = key;
            Value = value;
        }
    }
}

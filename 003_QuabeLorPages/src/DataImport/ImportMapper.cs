/*
 * Maps destination property names to source column names, which the CSV and Excel readers use to
 * find each property's column.
 */
using System.Collections.Generic;

namespace QuabeLor.Pages.DataImport
{
    public class ImportMapper
    {
        private Dictionary<string, string> map = null;

        public ImportMapper(List<string> keys, List<string> values)
        {
            map = new Dictionary<string, string>();

            // Keys and values pair up by index, so keys ["Nome"] with values ["Name"] map Nome to
            // Name; a duplicate key throws ArgumentException.
            for (int i = 0; i < keys.Count; i++)
            {
                map.Add(keys[i], values[i]);
            }
        }

        public void Add(string destinationProperty, string sourceProperty)
        {
            map.Add(destinationProperty, sourceProperty);
        }

        public string GetSourceProperty(string destinationProperty)
        {
            string value = null;

            // An unmapped name returns null instead of throwing.
            if (map.TryGetValue(destinationProperty, out value))
                return value;
            return null;
        }
    }
}

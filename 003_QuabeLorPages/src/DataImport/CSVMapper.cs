/*
 * Builds a CsvHelper class map for T that binds each property the ImportMapper maps to that source
 * column header.
 */
using CsvHelper.Configuration;
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Pages.DataImport
{
    public class CSVMapper<T> : ClassMap<T>
    {
        public CSVMapper(ImportMapper mapper)
        {
            ReflectionCacheType<T> reflection = ReflectionCache.Get<T>();

            foreach (var p in reflection.Properties)
            {
                string name = mapper.GetSourceProperty(p.Name);

                // Properties with no mapping are left out of the class map.
                if (name != null)
                {
                    Map(typeof(T), p, false).Name(name);
                }
            }
        }
    }
}

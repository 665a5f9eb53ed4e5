/*
 * Base class for import records that can find their own database row by key. The key is the first
 * property of the concrete type for which Key.Exists holds. GetByKey queries by that column's name
 * and the value from GetKeyValue, and GetFromDBOrNew falls back to a new T. Subclasses supply Save
 * and Validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using QuabeLor.Core;

namespace QuabeLor.Pages.DataImport
{
    public abstract class DataImporter<T> : IDataImporter where T : class, new()
    {
        /// <summary>
        /// Cached reflection data and key property, shared by GetByKey and GetKeyValue; GetKeyValue
        /// fills them lazily if GetByKey has not run.
        /// </summary>
        private IReflectionCacheType reflection = null;
        private PropertyInfo KeyProperty = null;

        public abstract Result Save();
        public abstract Result<List<string>> Validate();

        public virtual T GetByKey()
        {
            // Uses the runtime type, so key properties declared on the subclass are found.
            reflection = ReflectionCache.Get(this.GetType());

            KeyProperty = reflection.Properties
                .FirstOrDefault((e) => Key.Exists(e));

            string keyName = ColumnAttribute.GetName(KeyProperty);

            // The column name goes into the query text while the value is bound as @KeyValue;
            // Top(1) keeps at most one row, and FirstOrDefault gives null when nothing matches.
            return CommonServices.GetObjectContext.Invoke()
                .CreateQuery<T>(CommonServices.GetObjectContext.Invoke())
                .Where(keyName + "=@KeyValue")
                .Parameters(new { KeyValue = GetKeyValue() })
                .Top(1)
                .AsEnumerable()
                .ToList()
                .FirstOrDefault();
        }

        public virtual T GetFromDBOrNew()
        {
            T item = GetByKey();

            if (item == null)
            {
                item = new T();
            }

            return item;
        }

        public long GetKeyValue()
        {
            if (reflection == null)
            {
                reflection = ReflectionCache.Get(GetType());
                KeyProperty = reflection.Properties.FirstOrDefault((p) => Key.Exists(p));
            }

            var i = reflection.Get(this,KeyProperty.Name);

            if (KeyProperty.ReflectedType == typeof(int) || KeyProperty.ReflectedType == typeof(long))
                return (long)i;
            else
                return Parser.Parse<long>(i.ToString());
        }

        /// <summary>
        /// Parsing ignores case, so "aprovada" matches a member named Aprovada; Enum.Parse throws
        /// on names it does not know.
        /// </summary>
        public J GetEnumByName<J>(string value)
        {
            return (J)Enum.Parse(typeof(J), value, true);
        }
    }
}

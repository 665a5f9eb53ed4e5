using System;
using System.Linq;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Tabelas sem o IDentificativo automatico
    /// </summary>
    public class NoAutoIDAttribute:System.Attribute
    {
        public static bool Exists(Type type)
        {
            // Inherited attributes count, as in InsertKeyAttribute.Exists.
            return type.GetCustomAttributes(typeof(NoAutoIDAttribute), true).Any();
        }
    }
}

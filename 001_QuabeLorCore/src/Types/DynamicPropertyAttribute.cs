using System;
using System.Reflection;

namespace QuabeLor.Core.Types
{
    /// <summary>
    /// Marks the property that holds an entity's dynamic (unmapped) values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DynamicPropertyAttribute : Attribute
    {
        public static bool Exists(PropertyInfo property)
        {
            return property.GetCustomAttribute<DynamicPropertyAttribute>(true) != null;
        }
    }
}

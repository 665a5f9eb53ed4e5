/*
 * Marker attribute for properties; Exists reports, by reflection lookup, whether a property
 * carries it.
 */
using System;
using System.Reflection;


namespace QuabeLor.Core.DataObjects
{
    public class ReadOnlyAttribute : Attribute
    {
        public static bool Exists(PropertyInfo prp)
        {
            return Attribute.GetCustomAttribute(prp, typeof(ReadOnlyAttribute)) != null;
        }
    }
}

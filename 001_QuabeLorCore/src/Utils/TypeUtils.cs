/*
 * Reflection helpers: nullability tests, interface checks, and turning enum values into ID and
 * name items.
 */
using QuabeLor.Core.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.Utils
{
    public static class TypeUtils
    {
        public static bool IsNullable(Type type)
        {
            // True for any reference type and for Nullable<T>; false for plain value types such as
            // int or DateTime.
            return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
        }

        public static bool TypeHaveInterface<I>(this Type type)
        {
            return typeof(I).IsAssignableFrom(type);
        }

        /// <summary>
        /// The enum's values as named items, their names from CommonServices.EnumTranslator.
        /// </summary>
        public static List<NamedItem> EnumToNamedItemList(Type enumType, bool orderByName, bool ignoreNegative)
        {
            // Each value becomes its Int64 number and its translated name; with ignoreNegative,
            // IDs below zero are dropped before the optional sort by name.
            var items = Enum.GetValues(enumType).Cast<object>()
                .Select(v => new NamedItem(Convert.ToInt64(v), CommonServices.EnumTranslator(enumType, v)))
                .Where(i => !ignoreNegative || i.ID >= 0);
            return (orderByName ? items.OrderBy(i => i.Name) : items).ToList();
        }
    }
}

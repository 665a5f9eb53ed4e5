/*
 * Null-tolerant helpers: a null entity gives ID 0, or true from IsNull. TryParseLongNullable
 * parses a value's text into a long and returns null for null or unparseable input, e.g. "42"
 * gives 42 and "4.2" gives null.
 */
using System;

namespace QuabeLor.Core.Extensions
{
    public static class MioExtensions
    {
        public static Int64 IDOrDefault(this Interfaces.IEntitySige i)
        {
            return i == null ? 0 : i.ID;
        }

        public static bool IsNull(this Interfaces.IEntitySige i)
        {
            return i == null;
        }

        public static long? TryParseLongNullable(this object value)
        {
            long result;
            return value != null && long.TryParse(value.ToString(), out result) ? result : (long?)null;
        }


    }
}

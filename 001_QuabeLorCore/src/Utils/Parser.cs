using System;
using System.ComponentModel;
using System.Globalization;

namespace QuabeLor.Core.Utils
{
    public static class Parser
    {
        /// <summary>
        /// Converts text to T (invariant culture; nullable and enum aware).
        /// </summary>
        public static T Parse<T>(string value)
        {
            return (T)Parse(typeof(T), value);
        }

        public static object Parse(Type type, string value)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (string.IsNullOrWhiteSpace(value))
                    return null;
                type = underlying;
            }

            if (type == typeof(string))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value.Trim(), true);
            if (type == typeof(Guid))
                return Guid.Parse(value);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(DateTime))
                return DateTime.Parse(value, CultureInfo.InvariantCulture);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value.Trim(), type, CultureInfo.InvariantCulture);

            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }

        /// <summary>
        /// Takes the first complete frame out of data: the text strictly between the first SOF and the next EOF.
        /// data loses everything through the EOF (with dropBefore) or just the frame (without: the text before
        /// the SOF stays). With no complete frame, returns "" and leaves data as it is.
        /// </summary>
        public static string Frame(char sof, char eof, ref string data, bool dropBefore = false)
        {
            return Frame(sof.ToString(), eof.ToString(), ref data, dropBefore);
        }

        public static string Frame(string sof, string eof, ref string data)
        {
            return Frame(sof, eof, ref data, true);
        }

        private static string Frame(string sof, string eof, ref string data, bool dropBefore)
        {
            if (string.IsNullOrEmpty(data))
                return "";

            int start = data.IndexOf(sof, StringComparison.Ordinal);
            if (start < 0)
                return "";

            int end = data.IndexOf(eof, start + sof.Length, StringComparison.Ordinal);
            if (end < 0)
                return "";

            var frame = data.Substring(start + sof.Length, end - start - sof.Length);
            data = (dropBefore ? "" : data.Substring(0, start)) + data.Substring(end + eof.Length);
            return frame;
        }
    }
}

using QuabeLor.Core.Extensions;

namespace QuabeLor.Core.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// At most the first length characters.
        /// </summary>
        public static string SafeLeft(string value, int length)
        {
            return value.SafeSubstring(length);
        }

        /// <summary>
        /// The text strictly between the indexes a and b.
        /// </summary>
        public static string BetweenIndexes(this string value, int a, int b)
        {
            return value.Substring(a + 1, b - a - 1);
        }
    }
}

/*
 * Shared format strings: composite "{0:...}" patterns for grid columns and bare p2 and p0 for
 * percentages. Date and Time format day-month-year and 24-hour hours:minutes.
 */
using System;

namespace QuabeLor.Core.Utils
{
    public static class FormatUtils
    {
        /// <summary>
        /// Percent formats multiply by 100: 0.1234 gives 12.34 with the culture's percent sign.
        /// </summary>
        public const string PercentageFormat = "p2";
        public const string PercentageIntFormat = "p0";
        public const string DecimalNumberFormatGrid = "{0:n2}";
        public const string DateFormatGrid = "{0:dd-MM-yyyy}";
        public const string DateTimeFormatGrid = "{0:dd-MM-yyyy HH:mm}";
        public const string DateTimeSecondsFormatGrid = "{0:dd-MM-yyyy HH:mm:ss}";
        public const string TimeFormatGrid = "{0:HH:mm}";
        public const string TimeSecondsFormatGrid = "{0:HH:mm:ss}";

        public static string Date(DateTime value)
        {
            return value.ToString("dd-MM-yyyy");
        }

        public static string Time(DateTime value)
        {
            return value.ToString("HH:mm");
        }
    }
}

/*
 * Builds fragments of SQL Server T-SQL as strings: date truncation, date and time comparisons,
 * ranges, inline sequence tables, CASE translations of months and enum values, and geography
 * points and distances. Every method returns text for a caller to splice into a larger query, and
 * none of them runs SQL. Most helpers are built on Data, Time and DateAndTime. Date-only
 * comparisons truncate both sides to midnight, while DateTime arguments become quoted literals.
 * Where a string argument defaults to empty, the empty string stands for getdate(), the server's
 * current time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Core.DataObjects
{
    public static class DbFunctions
    {
        /// <summary>
        /// Built lazily on the first read of FormatProvider and reused for every later read.
        /// </summary>
        static CultureInfo _FormatProvider;
        /// <summary>
        /// Number formatting for SQL literals: pt-PT with the decimal separator forced to '.' and
        /// no group separator, so a double such as 1234.5678 formatted with "n3" becomes 1234.568.
        /// </summary>
        public static CultureInfo FormatProvider
        {
            get
            {
                if (_FormatProvider == null)
                {
                    _FormatProvider = new System.Globalization.CultureInfo("pt-PT");
                    _FormatProvider.NumberFormat.NumberDecimalSeparator = ".";
                    _FormatProvider.NumberFormat.NumberGroupSeparator = "";
                }
                return _FormatProvider;
            }
        }
        /// <summary>
        /// Truncates an expression to midnight of its day: DATEDIFF counts whole days from day 0
        /// and DATEADD adds them back, so a value at 14:35 becomes 00:00 of the same day. Only the
        /// empty string selects getdate(); null does not.
        /// </summary>
        public static string Data(string str = "")
        {
            if (str == "")
                str = " getdate() ";
            return string.Format(" DATEADD(dd, 0, DATEDIFF(dd, 0, {0})) ", str);
        }

        /// <summary>
        /// Applies the same truncation and adds one day, giving midnight of the following day;
        /// DataEntre uses it as an exclusive upper bound.
        /// </summary>
        public static string DataNextDay(string str = "")
        {
            if (str == "")
                str = " getdate() ";
            return string.Format(" DATEADD(dd, 1, DATEDIFF(dd, 0, {0})) ", str);
        }

        /// <summary>
        /// Builds an inline table with one integer column, Valor, from one SELECT per value joined
        /// by UNION ALL; inicio 1 and fim 3 give three SELECTs and two UNION ALLs. If inicio
        /// exceeds fim the loop never runs, and the result is empty, or "() as name" when a name is
        /// given.
        /// </summary>
        public static string RangeSequenceTable(int inicio, int fim, string name = "")
        {
            var ret = "";
            for (var i = inicio; i <= fim; i++)
            {
                ret += "SELECT CAST(" + i + " AS INTEGER)  as Valor ";
                if (i < fim)
                    ret += " UNION ALL ";
            }
            if (name == "")
                return ret;
            return "(" + ret + ") as " + name;
        }

        /// <summary>
        /// Emits a CASE that maps month numbers 1 to 12 in colName to month names of the current
        /// culture, resolved when the string is built rather than on the server. The short form
        /// comes from parsing the full name with "MMMM" and reformatting it with "MMM", so January
        /// becomes Jan under an English culture.
        /// </summary>
        public static string GetMonthTranslationCase<T>(string colName, string outputName, bool longName = false)
        {
            var Resourc = "CASE " + Environment.NewLine;
            for (int Counter = 1; Counter <= 12; Counter++)
                if (longName)
                    Resourc += " WHEN " + colName + "=" + Counter + " THEN '" + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Counter) + "'" + Environment.NewLine;
                else Resourc += " WHEN " + colName + "=" + Counter + " THEN '" + DateTime.ParseExact(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Counter), "MMMM", CultureInfo.CurrentCulture).ToString("MMM", CultureInfo.CurrentCulture) + "'" + Environment.NewLine;
            // An empty or null outputName leaves the CASE without an alias.
            Resourc += " END " + ((string.IsNullOrEmpty(outputName)) ? "" : "AS " + outputName);
            return Resourc;
        }

        /// <summary>
        /// Creates temp table #IDS and fills it with a single multi-row INSERT; ids 5 and 7 give
        /// "INSERT INTO #IDS values(5),(7);".
        /// </summary>
        public static string CreateTempWidthIDs(List<long> ids)
        {
            var str = "CREATE table #IDS(ID bigint);";
            str += "INSERT INTO #IDS values" + string.Join(",", ids.Select(p => "(" + p + ")").ToArray()) + ";";
            return str;
        }

        public static string Day(string col)
        {
            return "DAY(" + col + ")";
        }

        /// <summary>
        /// DATEPART wk depends on the server's DATEFIRST setting; IsSameWeek pairs it with Year so
        /// that equal week numbers in different years don't match.
        /// </summary>
        public static string Week(string str = "")
        {
            if (str == "")
                str = " getdate() ";
            return string.Format(" DATEPART( wk, {0}) ", str);
        }

        /// <summary>
        /// The weekday number also follows the server's DATEFIRST setting.
        /// </summary>
        public static string WeekDay(string str = "")
        {
            if (str == "")
                str = " getdate() ";
            return string.Format(" DATEPART( WEEKDAY, {0}) ", str);
        }

        public static string Month(string str = "")
        {
            if (str == "")
                str = " getdate() ";
            return string.Format(" DATEPART( month, {0}) ", str);
        }

        public static string Year(string str = "")
        {
            if (str == "")
                str = " getdate() ";
            return string.Format(" DATEPART( year, {0}) ", str);
        }

        public static string Hour(string str = "")
        {
            if (str == "")
                str = " getdate() ";
            return string.Format(" DATEPART( hour, {0}) ", str);
        }

        /// <summary>
        /// Compares dates only, after truncating both sides; an empty str2 means today, so any time
        /// on today's date passes.
        /// </summary>
        public static string DataMenorOuIgual(string str1, string str2 = "")
        {
            return Data(str1) + " <= " + Data(str2);
        }

        /// <summary>
        /// Compares full date-time values without truncation; an empty str2 means the current
        /// server time.
        /// </summary>
        public static string DataTimeMenorOuIgual(string str1, string str2 = "")
        {
            if (str2 == "") str2 = "getdate()";
            return str1 + " <= " + str2;
        }

        /// <summary>
        /// DateTime arguments become 'yyyyMMdd HH:mm:ss' literals, and fractional seconds are
        /// dropped, so 10:15:30.750 is written as 10:15:30.
        /// </summary>
        public static string DataTimeMenorOuIgual(string str1, DateTime data)
        {
            return str1 + " <= '" + data.ToString("yyyyMMdd HH:mm:ss") + "'";
        }

        public static string DataTimeMenorOuIgual(DateTime data, string str1)
        {
            return "'" + data.ToString("yyyyMMdd HH:mm:ss") + "' <= " + str1;
        }

        public static string DataTimeMaiorOuIgual(string str1, DateTime data)
        {
            return str1 + " >= '" + data.ToString("yyyyMMdd HH:mm:ss") + "'";
        }

        public static string DataTimeMaiorOuIgual(string str1, string str2)
        {
            return str1 + " >= " + str2;
        }

        public static string DataTimeMenor(string str1, DateTime data)
        {
            return str1 + " < '" + data.ToString("yyyyMMdd HH:mm:ss") + "'";
        }

        public static string DataTimeMaior(string str1, DateTime data)
        {
            return str1 + " > '" + data.ToString("yyyyMMdd HH:mm:ss") + "'";
        }

        public static string DataMaiorOuIgual(string str1, string str2 = "")
        {
            return Data(str1) + " >= " + Data(str2);
        }

        /// <summary>
        /// The DateTime side is truncated in C# to a 'yyyyMMdd' literal, so the comparison is
        /// against midnight of that date.
        /// </summary>
        public static string DataMaiorOuIgual(string str1, DateTime data)
        {
            return Data(str1) + " >= '" + data.Date.ToString("yyyyMMdd") + "' ";
        }

        public static string DataMaiorOuIgual(DateTime data, string str2)
        {
            return Data(data) + " >= " + Data(str2);
        }

        public static string DataMenorOuIgual(string str1, DateTime data)
        {
            return Data(str1) + " <= '" + data.Date.ToString("yyyyMMdd") + "' ";
        }

        /// <summary>
        /// Subtracting a value's own midnight leaves its time of day as an offset from day 0, so
        /// times from different days can be compared; 14:35 on any date yields the same result.
        /// </summary>
        public static string Time(string date)
        {
            return date + " - DATEADD(dd, 0, DATEDIFF(dd, 0, " + date + ")) ";
        }

        /// <summary>
        /// Produces a literal time only; HoraMaior and HoraMenor pass the column through
        /// Time(string), so both sides are times of day.
        /// </summary>
        public static string Time(DateTime date)
        {
            return " '" + date.ToString("HH:mm:ss") + "' ";
        }

        public static string DateAndTime(DateTime date)
        {
            return " '" + date.ToString("yyyyMMdd HH:mm:ss") + "' ";
        }

        /// <summary>
        /// Produces a literal date only, used wherever a DateTime must be compared against a
        /// truncated expression.
        /// </summary>
        public static string Data(DateTime date)
        {
            return " '" + date.Date.ToString("yyyyMMdd") + "' ";
        }

        public static string DataMenorOuIgual(DateTime data, string str2)
        {
            return Data(data) + " <= " + Data(str2);
        }

        public static string DataMenor(DateTime data, string str2)
        {
            return Data(data) + " < " + Data(str2);
        }

        public static string DataMenor(string str1, string str2)
        {
            return Data(str1) + " < " + Data(str2);
        }

        public static string DataMaior(DateTime data, string str2)
        {
            return Data(data) + " > " + Data(str2);
        }

        public static string DataMaior(string data, string str2)
        {
            return Data(data) + " > " + Data(str2);
        }

        /// <summary>
        /// Produces one row per calendar day from inicio to fim inclusive. Only the dates are
        /// counted, e.g. 1 Mar 10:00 to 3 Mar 09:00 gives three rows.
        /// </summary>
        public static string DateSequenceTable(DateTime inicio, DateTime fim, string name = "")
        {
            var ret = "";
            // Counts whole days between the dates. When fim's date is before inicio's, the count
            // is negative, the loop does not run and the result is empty.
            var difDays = (fim.Date - inicio.Date).Days;
            for (var i = 0; i <= difDays; i++)
            {
                // Data emits a quoted 'yyyyMMdd' literal, which the CAST turns into a datetime at
                // midnight.
                ret += "SELECT CAST(" + Data(inicio.AddDays(i)) + " as DateTime)  as Data ";
                if (i < difDays)
                    ret += " UNION ALL ";
            }
            if (name == "")
                return ret;
            return "(" + ret + ") as " + name;
        }

        public static string HoraMaior(DateTime hora, string coluna)
        {
            return Time(hora) + " > " + Time(coluna);
        }

        public static string HoraMenor(DateTime hora, string coluna)
        {
            return Time(hora) + " < " + Time(coluna);
        }

        public static string BetweenTime(string data, string inicio, string fim)
        {
            return Time(data) + " BETWEEN " + Time(inicio) + " AND " + Time(fim);
        }

        /// <summary>
        /// The literal is wrapped by DateAndTime and then by Time(string), so the same subtraction
        /// reduces it to a time of day before it is compared with the two bounds.
        /// </summary>
        public static string BetweenTime(DateTime data, string inicio, string fim)
        {
            return Time(DateAndTime(data)) + " BETWEEN " + Time(inicio) + " AND " + Time(fim);
        }

        /// <summary>
        /// BetweenDate compares truncated dates and includes both end days.
        /// </summary>
        public static string BetweenDate(DateTime data, DateTime inicio, DateTime fim)
        {
            return Data(data) + " BETWEEN " + Data(inicio) + " AND " + Data(fim);
        }

        public static string BetweenDate(DateTime data, string inicio, string fim)
        {
            return Data(data) + " BETWEEN " + Data(inicio) + " AND " + Data(fim);
        }

        public static string BetweenDate(string data, string inicio, string fim)
        {
            return Data(data) + " BETWEEN " + Data(inicio) + " AND " + Data(fim) + " ";
        }

        public static string BetweenDate(string data, DateTime inicio, DateTime fim)
        {
            return Data(data) + " BETWEEN " + Data(inicio) + " AND " + Data(fim);
        }

        /// <summary>
        /// Between keeps full date-time values; string arguments are inserted unchanged and are not
        /// truncated.
        /// </summary>
        public static string Between(DateTime data, DateTime inicio, DateTime fim)
        {
            return DateAndTime(data) + " BETWEEN " + DateAndTime(inicio) + " AND " + DateAndTime(fim);
        }

        public static string Between(DateTime data, string inicio, string fim)
        {
            return DateAndTime(data) + " BETWEEN " + inicio + " AND " + fim;
        }

        public static string Between(string data, string inicio, string fim)
        {
            return data + " BETWEEN " + inicio + " AND " + fim + " ";
        }

        public static string Between(string data, DateTime inicio, DateTime fim)
        {
            return data + " BETWEEN " + DateAndTime(inicio) + " AND " + DateAndTime(fim);
        }

        /// <summary>
        /// Half-open range: data runs from midnight of inicio up to, but not including, midnight
        /// after fim. With fim at 09:00, a row at 23:59 on fim's day still matches, which a plain
        /// data &lt;= fim would miss.
        /// </summary>
        public static string DataEntre(string data, string inicio, string fim)
        {
            return Data(data) + " >= " + Data(inicio) + " AND " + Data(data) + " < " + DataNextDay(fim) + " ";
        }

        public static string IsSameDate(string p1, string p2)
        {
            return Data(p1) + " =  " + Data(p2);
        }

        public static string IsSameDate(string p1, DateTime p2)
        {
            return Data(p1) + " =  " + Data(p2);
        }

        public static string IsSameWeek(string p1, string p2)
        {
            return Week(p1) + " =  " + Week(p2) + " AND " + Year(p1) + " = " + Year(p2);
        }

        /// <summary>
        /// Month numbers alone repeat every year, so the year is compared as well.
        /// </summary>
        public static string IsSameMonth(string p1, string p2)
        {
            return Month(p1) + " =  " + Month(p2) + " AND " + Year(p1) + " = " + Year(p2);
        }

        public static string IsSameYear(string p1, string p2)
        {
            return Year(p1) + " = " + Year(p2);
        }

        /// <summary>
        /// Truncates dateColumn to midnight, then adds the hour, minute and second parts of
        /// timeColumn in nested dateadd calls, with hour innermost. A date column at 10:00 on some
        /// day and a time of 14:05:09 give 14:05:09 on that day; fractional seconds of the time
        /// column are not carried over.
        /// </summary>
        public static string CombineDateAndTime(string dateColumn, string timeColumn)
        {
            var extractAndCast = " datepart({0},{1}) ";
            var combine = " dateadd({0},{1},{2}) ";
            var date = Data(dateColumn);

            var h = string.Format(extractAndCast, "hour", timeColumn);
            var m = string.Format(extractAndCast, "minute", timeColumn);
            var s = string.Format(extractAndCast, "second", timeColumn);
            var dataTime = string.Format(combine, "second", s, string.Format(combine, "minute", m, string.Format(combine, "hour", h, date)));
            return dataTime;
        }

        /// <summary>
        /// Arguments go to dateadd in the order part, number, date, so numberColumn may be any
        /// integer expression, and negative values move backwards.
        /// </summary>
        public static string AddDays(string dateColumn, string numberColumn)
        {
            var combine = " dateadd({0},{1},{2}) ";
            return string.Format(combine, "day", numberColumn, dateColumn); ;
        }

        public static string AddSeconds(string dateColumn, string numberColumn)
        {
            var combine = " dateadd({0},{1},{2}) ";
            return string.Format(combine, "ss", numberColumn, dateColumn); ;
        }

        public static string AddMinutes(string dateColumn, int minutes)
        {
            var combine = " dateadd({0},{1},{2}) ";
            return string.Format(combine, "minute", minutes, dateColumn); ;
        }

        public static string AddHours(string dateColumn, int hour)
        {
            var combine = " dateadd({0},{1},{2}) ";
            return string.Format(combine, "hour", hour, dateColumn); ;
        }

        /// <summary>
        /// datediff counts unit boundaries crossed, not elapsed time: 10:59:59 to 11:00:01 gives 1
        /// minute. The result is negative when fim precedes inicio.
        /// </summary>
        public static string DiffMinutes(string inicio, string fim)
        {
            return string.Format(" datediff(mi,{0},{1}) ", inicio, fim);
        }

        public static string DiffMinutes(DateTime inicio, string fim)
        {
            return string.Format(" datediff(mi,{0},{1}) ", DateAndTime(inicio), fim);
        }

        public static string DiffDays(string inicio, string fim)
        {
            return string.Format(" datediff(dd,{0},{1}) ", inicio, fim);
        }

        /// <summary>
        /// Both sides become date literals, so times of day are ignored.
        /// </summary>
        public static string DiffDays(DateTime inicio, DateTime fim)
        {
            return string.Format(" datediff(dd,{0},{1}) ", Data(inicio), Data(fim));
        }

        /// <summary>
        /// Emits a CASE that maps each numeric value of enum T in colName to the text func returns
        /// for it. T must be an enum, or GetEnumValues throws. Each value is converted to int for
        /// the WHEN, so a value Active = 2 with func returning "On" gives WHEN col=2 THEN 'On'.
        /// </summary>
        public static string GetEnumTranslationCase<T>(Func<T, string> func, string colName, string outputName)
        {

            var values = typeof(T).GetEnumValues();
            var army = "CASE " + Environment.NewLine;
            for (var i = 0; i < values.Length; i++)
            {
                army += " WHEN " + colName + "=" + Convert.ChangeType(values.GetValue(i), typeof(int)) + " THEN '" + func((T)values.GetValue(i)) + "'" + Environment.NewLine;
            }

            army += " END " + ((string.IsNullOrEmpty(outputName)) ? "" : "AS " + outputName);

            return army;
        }

        public static string Hex(string column)
        {
            // Keeps the low-order three bytes of the value and renders them as hex with style 2,
            // which omits the 0x prefix; 255 becomes 0000FF.
            return " CONVERT(VARCHAR(8),CONVERT(VARBINARY(3)," + column + "),2) ";
        }

        public static string Right(string column, int len)
        {
            return " RIGHT (" + column + "," + len + ")";
        }

        public static string Left(string column, int len)
        {
            return " LEFT (" + column + "," + len + ")";
        }

        /// <summary>
        /// True when the column's date is today, via DataIgual with an empty second argument.
        /// </summary>
        public static string IsHoje(string column)
        {
            return DataIgual(column, "");
        }

        public static string DataIgual(string column1, string column2)
        {
            return Data(column1) + " = " + Data(column2);
        }

        public static string DataIgual(string column1, DateTime column2)
        {
            return Data(column1) + " = " + Data(column2);
        }

        public static string Location(string latitude, string longitude)
        {
            // Builds a SQL Server geography point with latitude first and longitude second, as
            // geography::Point expects.
            return "geography::Point(" + latitude + "," + longitude + ", 4326)";
        }

        public static string Distance(string point1, string point2)
        {
            // Calls STDistance on the first point expression, with the second point as its
            // argument.
            return point1 + ".STDistance(" + point2 + ")";
        }

        public static string Distance(string point1Latitude, string point1Longitude, string point2Latitude, string point2Longitude)
        {
            return Distance(Location(point1Latitude, point1Longitude), Location(point2Latitude, point2Longitude));
        }

        /// <summary>
        /// The double coordinates are formatted with FormatProvider and "n3", giving '.' as the
        /// decimal point and three decimals, so 38.72236 becomes 38.722 whatever the current
        /// culture.
        /// </summary>
        public static string Distance(double point1Latitude, double point1Longitude, string point2Latitude, string point2Longitude)
        {
            return Distance(Location(point1Latitude.ToString("n3", FormatProvider), point1Longitude.ToString("n3", FormatProvider)), Location(point2Latitude, point2Longitude));
        }
    }
}

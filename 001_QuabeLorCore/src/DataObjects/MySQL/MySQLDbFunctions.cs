/*
 * Builds pieces of MySQL text as plain strings that callers splice into larger queries; nothing
 * here runs a query or binds a parameter. Column expressions pass through unchanged, wrapped in
 * functions such as DATE(), WEEK() or TIME(). DateTime arguments become quoted literals, so one
 * comparison can mix a column with a C# value. Most string overloads treat an empty argument as
 * the current server date, so leaving out the second operand compares against today. Each fragment
 * carries its own surrounding spaces so pieces can be joined without extra separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.DataObjects.MySQL
{
    public static class MySQLDbFunctions
    {

        //isso é pra ser usado sem o prefixo da database ai :fica mais limpo o codigo
        public static string Data(string str = "")
        {
            // An empty argument yields CURDATE() itself, not DATE(CURDATE()); any other text is
            // wrapped, e.g. "p.Vencimento" gives " DATE(p.Vencimento) ".
            if (str == "") return " CURDATE() ";
            return string.Format(" DATE({0}) ", str);
        }
        public static string Week(string str = "")
        {
            // Empty input falls back to CURDATE() and is still wrapped, giving " WEEK( CURDATE() )
            // ".
            if (str == "") str = " CURDATE() ";
            return string.Format(" WEEK({0}) ", str);
        }
        public static string Month(string str = "")
        {
            if (str == "") str = " CURDATE() ";
            return string.Format("  MONTH({0}) ", str);
        }

        public static string Month(DateTime str)
        {
            // The DateTime goes through Data(DateTime), so MONTH receives a quoted yyyyMMdd
            // literal, e.g. MONTH( '20210305' ).
            return string.Format("  MONTH({0}) ", Data(str));
        }
        /// <summary>
        /// Cria sub query ordenando os ids pela query informada
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static string CreateTempWidthIDs(List<long> ids)
        {
            //cria tabela temporaria de ids, insere ids e depois faz as multiplas queries necessarias, assim ordena corretamente
            string query = "CREATE TEMPORARY TABLE IDS(ID bigint);";
            // Each id becomes its own row tuple, e.g. [5, 9] gives "INSERT INTO IDS
            // values(5),(9);". The insert is appended after the CREATE so the table exists before
            // rows go in when the text runs as one batch.
            query += "INSERT INTO IDS values" + string.Join(",", ids.Select(p => "(" + p + ")").ToArray()) + ";";
            return query;
        }
        public static string Year(string str = "")
        {
            if (str == "") str = " CURDATE() ";
            return string.Format(" YEAR({0}) ", str);
        }

        public static string Year(DateTime str)
        {
            return string.Format(" YEAR({0}) ", Data(str));
        }

        public static string Hour(string str = "")
        {
            // Defaults to NOW() rather than CURDATE(), since CURDATE() carries no time part and
            // its HOUR would always be 0.
            if (str == "") str = " NOW() ";
            return string.Format(" HOUR({0}) ", str);
        }

        public static string DataMenorOuIgual(string str1, string str2 = "")
        {
            // Both sides pass through Data, so times are dropped; with str2 left empty the right
            // side is CURDATE(), giving " DATE(x)  <=  CURDATE() ".
            return Data(str1) + " <= " + Data(str2);
        }
        public static string DataTimeMenorOuIgual(string str1, string str2 = "")
        {
            // No DATE() wrapping here, so both sides keep their time part; the default empty str2
            // compares against NOW().
            if (str2 == "") str2 = "NOW()";
            return str1 + " <= " + str2;
        }
        public static string DataMaiorOuIgual(string str1, string str2 = "")
        {
            return Data(str1) + " >= " + Data(str2);
        }
        public static string DataMaiorOuIgual(string str1, DateTime data)
        {
            // The DateTime is cut to its date and written as a quoted yyyyMMdd literal, which
            // MySQL reads as a date, e.g. 5 March 2021 14:00 gives '20210305'.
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

        //ignora a data e compara apenas horario...
        public static string Time(string date)
        {
            // Wraps a column or expression in TIME() so only the time of day takes part in the
            // comparison.
            return " TIME(" + date + ") ";
        }
        //ignora a data e compara apenas horario...
        public static string Time(DateTime date)
        {
            // The C# value is formatted locally as a quoted 24-hour literal, e.g. 14:05:09 becomes
            // '14:05:09'; no TIME() call is added around it.
            return " '" + date.ToString("HH:mm:ss") + "' ";
        }
        public static string DateAndTime(DateTime date)
        {
            // Date and time as one quoted literal, e.g. '2021-03-05 14:05:09'.
            return " '" + date.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
        }

        public static string Data(DateTime date)
        {
            // .Date drops the time, so the literal holds only yyyyMMdd; the date comparisons that
            // take a DateTime all build their literal here.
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

        public static string DataMaior(DateTime data, string str2)
        {
            return Data(data) + " > " + Data(str2);
        }
        public static string DataMaior(string data, string str2)
        {
            return Data(data) + " > " + Data(str2);
        }

        public static string DateSequenceTable(DateTime inicio, DateTime fim, string name = "")
        {
            string query = "";
            // Only the dates are counted: from 1 March 10:00 to 3 March 09:00 gives 2, so three
            // rows.
            int dias = (fim.Date - inicio.Date).Days;

            for (int i = 0; i <= dias; i++)
            {
                // Each day becomes one SELECT of a literal cast to DATETIME, all under the column
                // name Data. When fim is before inicio, dias is negative and the loop produces an
                // empty query.
                query += "SELECT CAST(" + Data(inicio.AddDays(i)) + " as DateTime)  as Data ";
                if (i < dias)
                    query += " UNION ALL ";
            }

            // With a name, the union is wrapped as a derived table, e.g. "(SELECT ... UNION ALL
            // SELECT ...) as d", ready for a FROM or JOIN.
            if (name == "") return query;
            return "(" + query + ") as " + name;
        }

        public static string RangeSequenceTable(int inicio, int fim, string name = "")
        {
            string query = "";

            // Both ends are inclusive: 1 to 3 yields three SELECTs joined by two UNION ALL. When
            // inicio is greater than fim, the loop never runs and the query text is empty.
            for (int i = inicio; i <= fim; i++)
            {
                query += "SELECT CAST(" + i.ToString() + " AS SIGNED INT)  as Valor ";
                if (i < fim)
                    query += " UNION ALL ";
            }

            if (name == "") return query;
            return "(" + query + ") as " + name;
        }

        public static string HoraMaior(DateTime hora, string coluna)
        {
            // The C# time becomes a literal while the column goes through TIME(), so the dates on
            // either side never affect the comparison.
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

        public static string BetweenTime(DateTime data, string inicio, string fim)
        {
            // The full date-time literal is wrapped in TIME() so MySQL takes its time part,
            // matching the TIME() applied to both bounds.
            return Time(DateAndTime(data)) + " BETWEEN " + Time(inicio) + " AND " + Time(fim);
        }

        public static string Between(DateTime data, DateTime inicio, DateTime fim)
        {

            return Data(data) + " BETWEEN " + Data(inicio) + " AND " + Data(fim);
        }


        public static string Between(DateTime data, string inicio, string fim)
        {
            return Data(data) + " BETWEEN " + Data(inicio) + " AND " + Data(fim);
        }

        public static string Between(string data, string inicio, string fim)
        {
            // Unlike the other Between overloads, inicio and fim are inserted exactly as given,
            // without DATE(), so the caller decides how the bounds are written.
            return Data(data) + " BETWEEN " + inicio + " AND " + fim + " ";
        }

        public static string Between(string data, DateTime inicio, DateTime fim)
        {
            return Data(data) + " BETWEEN " + Data(inicio) + " AND " + Data(fim);
        }
        public static string IsSameDate(string p1, string p2)
        {
            return Data(p1) + " =  " + Data(p2);
        }

        public static string IsSameWeek(string p1, string p2)
        {
            // WEEK numbers repeat every year, so the YEAR check is added; without it, week 10 of
            // 2020 would match week 10 of 2021.
            return Week(p1) + " =  " + Week(p2) + " AND " + Year(p1) + " = " + Year(p2);
        }

        public static string IsSameMonth(string p1, string p2)
        {
            return Month(p1) + " =  " + Month(p2) + " AND " + Year(p1) + " = " + Year(p2);
        }

        public static string IsSameMonth(string p1, DateTime p2)
        {
            return Month(p1) + " =  " + Month(p2) + " AND " + Year(p1) + " = " + Year(p2);
        }


        public static string IsSameYear(string p1, string p2)
        {
            return Year(p1) + " = " + Year(p2);
        }
        public static string IsSameYear(string p1, DateTime p2)
        {
            return Year(p1) + " = " + Year(p2);
        }
        public static string CombineDateAndTime(string dateColumn, string timeColumn)
        {
            // Joins the date part of one column to the time part of another with a space, then
            // casts the text back to DATETIME.
            return "cast(concat(DATE(" + dateColumn + "),' ',Time(" + timeColumn + ")) as datetime)";
        }
        public static string AddDays(string dateColumn, string numberColumn)
        {
            // numberColumn may be a column or a literal number; it is placed after INTERVAL
            // unchanged.
            string query = " DATE_ADD({0},INTERVAL {1} DAY) ";
            return string.Format(query, dateColumn, numberColumn);
        }
        public static string DiffMinutes(string inicio, string fim)
        {
            // TIMESTAMPDIFF gives fim minus inicio in whole minutes, so the result is negative
            // when fim is earlier.
            return string.Format(" TIMESTAMPDIFF(MINUTE,{0},{1}) ", inicio, fim);
        }
        public static string DiffDays(string inicio, string fim)
        {
            return string.Format(" TIMESTAMPDIFF(DAY,{0},{1}) ", inicio, fim);
        }
        public static string DiffMinutes(DateTime inicio, string fim)
        {
            return string.Format(" TIMESTAMPDIFF(MINUTE,{0},{1}) ", DateAndTime(inicio), fim);
        }

        /// <summary>
        /// T must be an enum, because GetEnumValues throws otherwise. Each member is written as its
        /// integer and mapped to the text func returns. For an enum {A = 1, B = 2} with func
        /// returning the name, the result is CASE WHEN s.Tipo=1 THEN 'A' WHEN s.Tipo=2 THEN 'B'
        /// END, one WHEN per line. There is no ELSE, so an unmatched value yields NULL.
        /// </summary>
        public static string GetEnumTranslationCase<T>(Func<T, string> func, string colName, string outputName)
        {
            //fazer traduções no CASE
            //SELECT CASE WHEN grade = 'A' THEN 99
            //     WHEN grade = 'B' THEN 80
            //     ELSE 0 END AS a

            Array enums = typeof(T).GetEnumValues();

            string sqlCase = "CASE " + Environment.NewLine;
            for (int i = 0; i < enums.Length; i++)
            {
                sqlCase += " WHEN " + colName + "=" + Convert.ChangeType(enums.GetValue(i), typeof(int)).ToString() +
                    " THEN '" + func((T)enums.GetValue(i)) + "'" + Environment.NewLine;
            }
            // The AS clause is left off when outputName is null or empty, so the CASE can sit
            // inside another expression.
            sqlCase += " END " + (string.IsNullOrEmpty(outputName) ? "" : "AS " + outputName);

            return sqlCase;
        }

        public static string GetMonthTranslationCase<T>(string colName, string outputName, bool longName = false)
        {
            //fazer traduções no CASE
            //SELECT CASE WHEN grade = 'A' THEN 99
            //     WHEN grade = 'B' THEN 80
            //     ELSE 0 END AS a

            string sqlCase = "CASE " + Environment.NewLine;
            // Months 1 to 12 are named in the current culture, so the text in the query depends on
            // the culture of the thread that builds it.
            for (int i = 1; i <= 12; i++)
            {
                if (longName)
                    sqlCase += " WHEN " + colName + "=" + i.ToString() +
                    " THEN '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(i) + "'" + Environment.NewLine;
                else
                    sqlCase += " WHEN " + colName + "=" + i.ToString() +
                        " THEN '" + DateTime.ParseExact(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(i), "MMMM", System.Globalization.CultureInfo.CurrentCulture).
                        ToString("MMM", System.Globalization.CultureInfo.CurrentCulture) + "'" + Environment.NewLine;
            }
            sqlCase += " END " + (string.IsNullOrEmpty(outputName) ? "" : "AS " + outputName);

            return sqlCase;
        }

        public static string Hex(string column)
        {
            return " Hex(" + column + ") ";
        }
        public static string Right(string column, int len)
        {
            // len is written as a plain integer after the column, e.g. Right("cpf", 2) gives "
            // RIGHT (cpf,2)".
            return " RIGHT (" + column + "," + len.ToString() + ")";
        }
        public static string Left(string column, int len)
        {
            return " LEFT (" + column + "," + len.ToString() + ")";
        }
    }
}

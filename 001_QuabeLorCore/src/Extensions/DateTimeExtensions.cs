using System;
using System.Globalization;
using QuabeLor.Core.Models;

namespace QuabeLor.Core.Extensions
{
    /// <summary>
    /// Métodos de extensão para um DateTime.
    /// </summary>
    public static class DateTimeExtensions
    {


        /// <summary>
        /// Soma as horas, minutos e segundos informados à data.
        /// </summary>
        public static DateTime SetTime(this DateTime dateTime, int hours = 0, int minutes = 0, int seconds = 0)
        {
            // Adds to the existing time instead of replacing it: 10:00 with hours 2 gives 12:00.
            dateTime = dateTime + new TimeSpan(hours, minutes, seconds);

            return dateTime;
        }

        /// <summary>
        /// Retorna a quantidade de semanas no ano da data informada.
        /// </summary>
        /// <returns>The weeks in year.</returns>
        /// <param name="dateTime">Date time.</param>
        public static int GetWeeksInYear(this DateTime dateTime)
        {
            DateTimeFormatInfo dfi = DateTimeFormatInfo.CurrentInfo;
            DateTime date1 = new DateTime(dateTime.Year, 12, 31);
            Calendar cal = dfi.Calendar;

            // Uses the current culture's week rule, so the result can change from machine to
            // machine.
            return cal.GetWeekOfYear(date1, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
        }

        /// <summary>
        /// Retorna a semana da data informada.
        /// Ex : Se 01/01/2021 -> for uma sexta, a sexta cai na segunda semana
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static int GetWeek(this DateTime dateTime)
        {
            DayOfWeek day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(dateTime);
            // Monday to Wednesday move three days ahead before the lookup, so they can land in the
            // next week number.
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                dateTime = dateTime.AddDays(3);
            }

            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                    dateTime,
                    CalendarWeekRule.FirstFourDayWeek,
                    DayOfWeek.Monday);
        }

        /// <summary>
        /// Calcula a idade em anos, meses, etc. de uma pessoa nascida na data
        /// <see cref="dateOfBirth"/> em uma data de referência <see cref="referenceDate"/>.
        /// No caso de eventos futuros, a idade será negativa.
        /// </summary>
        /// <param name="dateOfBirth">Data de nascimento.</param>
        /// <param name="referenceDate">Data na qual deseja-se calcular a idade.</param>
        /// <returns>Idade calculada.</returns>
        public static Age AgeAt(this DateTime dateOfBirth, DateTime referenceDate)
        {
            DateTime today = referenceDate;
            // Each part is computed separately and then borrowed from the next larger one, like
            // subtraction by hand.
            int fracDays = today.Day - dateOfBirth.Day;
            int fracMonths = today.Month - dateOfBirth.Month;
            int fracYears = today.Year - dateOfBirth.Year;

            // há casos em que os dias estão fracionados, p.ex.
            // 31 dias de julho - 5 dias de junho => 26 dias do mês de julho 
            if (fracDays < 0)
            {
                // The borrow uses the length of the reference month, not the month before it.
                fracDays += DateTime.DaysInMonth(today.Year, today.Month);
                fracMonths--;
            }

            if (fracMonths < 0)
            {
                fracMonths += 12;
                fracYears--;
            }

            return new Age
            {
                Years = fracYears,
                Months = fracMonths,
                Days = fracDays
            };
        }

    }

}

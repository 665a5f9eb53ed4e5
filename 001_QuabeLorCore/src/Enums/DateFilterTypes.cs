/*
 * Date filter kinds with explicit, gapped values. The Portuguese-named members alias the English
 * ones, and 30 to 35 are extra kinds of their own.
 */
namespace QuabeLor.Core.Enums
{
    public enum DateFilterTypes
    {
        Day = 0,
        BetweenDates = 2,
        BetweenHours = 3,
        BetweenMonth = 5,
        BetweenYear = 6,

        Year = 7,
        Month = 8,
        Week = 9,

        Today = 20,
        Yesterday = 21,
        DayBeforeYesterday = 22,
        /// <summary>
        /// These four take the implicit values 23 to 26, counting on from DayBeforeYesterday = 22;
        /// a member inserted above them would renumber them.
        /// </summary>
        ActualMonth,
        PreviousMonth,
        ActualYear,
        PreviousYear,

        Dia = Day,
        EntreDatas = BetweenDates,
        EntreHoras = BetweenHours,
        EntreMeses = BetweenMonth,
        EntreAnos = BetweenYear,
        Ano = Year,
        Mes = Month,
        SemanaAno = Week,
        HojeApenas = Today,

        HojeAteAgora = 30,
        HojeAteMeiaNoite = 31,
        HojeDesdeMeiaNoite = 32,
        OntemAteAgora = 33,
        OntemAteMeiaNoite = 34,
        EsteMomento = 35
    }
}

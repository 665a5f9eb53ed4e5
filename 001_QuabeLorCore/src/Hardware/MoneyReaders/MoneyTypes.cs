/*
 * Two money kinds numbered from 1, leaving default 0 unnamed.
 */
namespace QuabeLor.Core.Hardware.MoneyReaders
{
    public enum MoneyTypes
    {
        Moeda = 1,
        Nota = 2
    }
}

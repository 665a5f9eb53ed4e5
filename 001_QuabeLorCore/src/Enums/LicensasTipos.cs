/*
 * Enumerates license kinds, each pinned to an explicit, non-sequential integer code.
 */
namespace QuabeLor.Core.Enums
{
    public enum LicensasTipos
    {
        TraducaoDoPortal = 1,
        CardReader_MPL = 1019,
        Suprema = 2004,
        BarCodeReader_Teclado = 1017
    }
}

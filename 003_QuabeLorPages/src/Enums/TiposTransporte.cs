/*
 * Five transport kinds valued zero to four; the default value is Autocarro.
 */
namespace QuabeLor.Pages.Enums
{
    public enum TiposTransporte
    {
        Autocarro,
        Comboio,
        Metropolitano,
        TransporteEspecial,
        Outro
    }
}

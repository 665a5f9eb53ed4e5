/*
 * Explicit values one to five, so casting level number 3 gives TerceiroEscalao.
 */
namespace QuabeLor.Pages.Enums
{
    public enum EscaloesAbonoFamilia
    {
        PrimeiroEscalao = 1,
        SegundoEscalao = 2,
        TerceiroEscalao = 3,
        QuartoEscalao = 4,
        QuintoEscalao = 5
    }
}

/*
 * Three cash kinds, explicitly numbered 0 to 2 in order.
 */
namespace QuabeLor.Core.Enums
{
    public enum NumerarioTipos
    {
        Moedas = 0,
        Notas = 1,
        Outros = 2
    }
}

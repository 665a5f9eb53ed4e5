/*
 * Enumerates meal sale modes, implicitly valued 0, 1, 2 in declaration order.
 */
namespace QuabeLor.Core.Enums
{
    public enum RefeicaoVendaDinheiro
    {
        Marcacao, 
        Compra, 
        MarcarComprar
    }
}

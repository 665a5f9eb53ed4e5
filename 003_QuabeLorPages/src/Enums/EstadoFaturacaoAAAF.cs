/*
 * Four billing states valued zero to three; the default is SemProdutosFaturar.
 */
namespace QuabeLor.Pages.Enums
{
    public enum EstadoFaturacaoAAAF
    {
        SemProdutosFaturar,
        Pendente,
        Faturado,
        Pago
    }
}

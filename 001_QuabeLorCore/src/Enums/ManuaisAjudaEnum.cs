/*
 * Three keys, explicitly numbered 0 to 2 in declaration order.
 */
namespace QuabeLor.Core.Enums
{
    public enum ManuaisAjudaEnum
    {
        Cartoes_FinalizarPedido = 0,
        Parametrizacoes_Galmelio = 1,
        MenusSelecaoNaMarcacao = 2,
    }
}

/*
 * Three notification categories, numbered 0 to 2 in order.
 */
namespace QuabeLor.Core.Enums
{
    public enum NotificacaoCartaoTipos
    {
        Acessos = 0,
        Refeitorio = 1,
        Outros = 2
    }
}

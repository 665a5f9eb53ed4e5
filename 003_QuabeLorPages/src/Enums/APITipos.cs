/*
 * Three API identifiers, valued zero to two in declaration order.
 */
namespace QuabeLor.Pages.Enums
{
    public enum APITipos
    {
        MagicAPI,
        FaturacaoAPI,
        GalmelioAPI
    }
}

/*
 * Four states valued zero to three; the default value is Submetida.
 */
namespace QuabeLor.Pages.Enums
{
    public enum EstadoCandidaturaTipos
    {
        Submetida,
        EmAnalise,
        Aprovada,
        Rejeitada
    }
}

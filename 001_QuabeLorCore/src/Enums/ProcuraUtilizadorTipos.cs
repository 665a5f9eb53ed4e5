/*
 * Five ways to search for a user, numbered 0 to 4.
 */
namespace QuabeLor.Core.Enums
{
    public enum ProcuraUtilizadorTipos
    {
        Cartao = 0,
        Processo = 1,
        NIF = 2,
        Procurar = 3,
        Nome = 4,
    }
}

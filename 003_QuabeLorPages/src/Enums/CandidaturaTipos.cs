/*
 * Three candidatura kinds, valued zero to two in declaration order.
 */
namespace QuabeLor.Pages.Enums
{
    public enum CandidaturaTipos
    {
        ASE,
        MAF,
        TE
    }
}

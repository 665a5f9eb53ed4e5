/*
 * Three parameter keys, 0 to 2; default(ReportParameter) is PlanoContasID.
 */
namespace QuabeLor.Core.Enums
{
    public enum ReportParameter
    {
        PlanoContasID = 0,
        UtilizadorContaSigaID = 1,
        UtilizadorAnoLetivoID = 2,
    }
}

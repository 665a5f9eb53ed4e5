/*
 * Starts at 1, so a default value of 0 matches no member.
 */
namespace QuabeLor.Core.Enums
{
    public enum ReportFormat
    {
        Pdf = 1,
        Excel = 2,
    }
}

/*
 * Maps a report format to an HTTP content type: Pdf gets application/pdf, and every other format
 * gets the generic application/octet-stream.
 */
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Extensions
{
    public static class ReportFormatExtensions
    {
        public static string ToContentType(this ReportFormat reportFormat)
        {
            return reportFormat == ReportFormat.Pdf ? "application/pdf" : "application/octet-stream";
        }
    }
}

/*
 * Holds a destination property name and an array of source column names.
 */
namespace QuabeLor.Pages.ExcelImporter
{
    public interface IExcelColumnImporter
    {
        string DestinationProperty { get; set; }
        string[] SourceColumns { get; set; }
    }
}

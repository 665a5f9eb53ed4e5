/*
 * Internal to its assembly because it has no access modifier; it holds a file path and an Import
 * action.
 */
namespace QuabeLor.Pages.ExcelImporter
{
    interface IExcelImporter
    {
        string FilePath { get; set; }

        void  Import();
    }
}

/*
 * Collects column mappings for target type O. Each Add wraps a destination property, an optional
 * formatter and the source columns in an ExcelColumnImporter<T, O> and appends it to Columns in
 * call order.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core.Types;

namespace QuabeLor.Pages.ExcelImporter
{
    public class ExcelImporter<O> : IExcelImporter
    {
        List<IExcelColumnImporter> Columns;
        List<IExcelImporter> SubImporters;
        public string FilePath { get; set; }
        public Func<O, Result> AfterSave { get; set; }
        public string FileKeyName { get; set; }

        public ExcelImporter()
        {
            Columns = new List<IExcelColumnImporter>();
            SubImporters = new List<IExcelImporter>();
        }
        public void Add<T>(String destinationProperty, Func<object[], T> formatter = null, params String[] sourceColumns)
        {
            Columns.Add(new ExcelColumnImporter<T, O>(destinationProperty, formatter, sourceColumns));
        }
        /// <summary>
        /// Without a formatter, the column falls back to casting its first source value to T.
        /// </summary>
        public void Add<T>(String destinationProperty, params String[] sourceColumns)
        {
            Columns.Add(new ExcelColumnImporter<T, O>(destinationProperty, null, sourceColumns));
        }
        /// <summary>
        /// The sub-importer receives FilePath as it stands at this moment, so set FilePath first; a
        /// later change on either importer does not reach the other.
        /// </summary>
        public ExcelImporter<SI> AddSubImporter<SI>()
        {
            var subImporter = new ExcelImporter<SI>();
            subImporter.FilePath = FilePath;
            return subImporter;
        }

        public void Import()
        {
            
        }
    }
}

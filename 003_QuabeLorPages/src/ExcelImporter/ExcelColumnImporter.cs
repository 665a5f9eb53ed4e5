/*
 * Maps one or more source columns to a property of O through a Formatter that turns the column
 * values into T.
 */
using System;
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Pages.ExcelImporter
{
    public class ExcelColumnImporter<T, O> : IExcelColumnImporter
    {
        public ExcelColumnImporter(String destinationProperty, Func<object[], T> formatter = null, params String[] sourceColumns)
        {
            var info = ReflectionCache.Get<O>();
            DestinationProperty = destinationProperty;
            SourceColumns = sourceColumns;
            // The default formatter casts only the first value, so it needs at least one source
            // column; a boxed int read with T as long throws InvalidCastException.
            Formatter = formatter == null ? ((p) => (T)p[0]) : formatter;
        }
        public string[] SourceColumns
        {
            get;
            set;
        }

        public string DestinationProperty
        {
            get;
            set;
        }

        public Func<object[], T> Formatter
        {
            get;
            set;
        }
    }
}

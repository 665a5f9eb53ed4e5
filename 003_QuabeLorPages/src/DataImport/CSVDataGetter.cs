/*
 * Reads a delimited text file that has a header row into typed records using CsvHelper. Columns
 * map to T's properties through a CSVMapper built from the ImportMapper. GetData and Columns each
 * open Path again.
 */
using CsvHelper;
using CsvHelper.Configuration;
using QuabeLor.Core.DataObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace QuabeLor.Pages.DataImport
{
    public class CSVDataGetter<T> : IDataGetter where T : new()
    {
        /// <summary>
        /// Separator defaults to a comma; set it before reading to use another delimiter.
        /// </summary>
        public CSVDataGetter() => Separator = ',';

        public string Path { get; set; }
        public char Separator { get; set; }

        public List<T> GetData(ImportMapper mapper)
        {
            using (TextReader reader = new StreamReader(Path))
            {
                var config = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    Delimiter = Separator.ToString(),
                    HasHeaderRecord = true,
                };

                var csv = new CsvReader(reader, config, false);

                csv.Context.RegisterClassMap(new CSVMapper<T>(mapper));

                // ToList materializes every record before the reader is disposed; returning the
                // lazy sequence would read from a closed stream.
                return csv.GetRecords<T>().ToList();
            }
        }

        public string[] Columns
        {
            get
            {
                using (var sr = new StreamReader(Path))
                {
                    string line = sr.ReadLine();

                    // The header is the raw first line split on Separator, without CSV quoting
                    // rules.
                    return line.Split(Separator);
                }
            }
        }

        IList IDataGetter.GetData(ImportMapper mapper) => GetData(mapper);
    }
}

/*
 * Runs a file import for records of type T. It picks a reader by file extension, reads and maps
 * all rows, validates every record, and then saves the records in order. Validation covers the
 * whole set before any save, so if any record fails nothing is written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using System.Threading;
using System.IO;
using QuabeLor.Pages.DynamicForms;

namespace QuabeLor.Pages.DataImport
{
    public class ImportProcessor<T> : IImportProcessor where T: class, IDataImporter, new()
    {
        public CancellationToken CancellationToken
        {
            get;
            set;
        }

        public Action<int, string> OnReportProgress
        {
            get;
            set;
        }

        public Action<int, string> OnReportError
        {
            get;
            set;
        }


        public IDataGetter DataGetter
        {
            get;
            private set;
        }

        public ImportMapper Mapper
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Collects messages from every record instead of stopping at the first; an exception
        /// thrown by Validate counts as one message.
        /// </summary>
        public Result<List<string>> Validate(List<T> data)
        {
            List<string> errors = new List<string>();

            foreach (T item in data)
            {
                try
                {
                    Result<List<string>> result = item.Validate();
                    if (!result.Ok)
                        errors.AddRange(result.Value);
                }
                catch (Exception ex)
                {
                    errors.Add(ex.Message);
                }
            }

            // When there are errors, the Result carries the full list as its value.
            if (errors.Any())
                return Result.Error<List<string>>(errors, "Ocorreram erros durante a validação dos dados");

            return Result.NewOk(new List<string>());
        }

        public Result<List<string>> Run()
        {
            // The reader must be chosen from FileName first; an unsupported extension leaves
            // DataGetter null.
            InitDataReder();
            if (DataGetter == null)
                return Result<List<string>>.Error("Tipo de ficheiro não suportado: " + Path.GetExtension(FileName));

            List<T> data = ConcertList(DataGetter.GetData(Mapper));
            Result<List<string>> validationResult = Validate(data);

            if (!validationResult.Ok)
                return validationResult;

            foreach (T item in data)
            {
                Result result = item.Save();

                // Stops at the first failed save and returns only its message; records saved
                // before it stay saved.
                if (!result.Ok)
                    return Result<List<string>>.Error(result.Message);
            }

            return Result.NewOk(new List<string>());
        }

        public void InitDataReder()
        {
            DataGetter = DataGetterByExtension(Path.GetExtension(FileName));

            if (DataGetter != null)
                DataGetter.Path = this.FileName;
        }

        /// <summary>
        /// Casts with as, so an element that is not a T becomes null in the list.
        /// </summary>
        private List<T> ConcertList(IList list)
        {
            List<T> array = new List<T>();

            foreach (var item in list)
            {
                array.Add(item as T);
            }

            return array;
        }

        /// <summary>
        /// Matching ignores case: "dados.Xlsx" gives ".Xlsx", which upper-cases to ".XLSX" and
        /// selects the Excel reader.
        /// </summary>
        public IDataGetter DataGetterByExtension(string extension)
        {
            switch (extension.ToUpper())
            {
                case ".CSV":
                    return new CSVDataGetter<T>();
                case ".XLS":
                case ".XLSX":
                    return new XLSDataGetter<T>();
                default: return null;

            }
        }
    }
}

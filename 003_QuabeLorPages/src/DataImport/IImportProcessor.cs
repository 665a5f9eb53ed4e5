/*
 * Contract for one import run: file name, column mapper, progress and error callbacks, a
 * cancellation token, a reader prepared by InitDataReder, and Run returning messages in a Result.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core.Types;
using System.Threading;

namespace QuabeLor.Pages.DataImport
{
    public interface IImportProcessor
    {
        CancellationToken
            CancellationToken
        { get; set; }

        String FileName { get; set; }

        ImportMapper Mapper { get; set; }

        Action<int, string> OnReportProgress { get; set; }

        Action<int, string> OnReportError { get; set; }

        Result<List<string>> Run();

        IDataGetter DataGetter { get; }
        void InitDataReder();
    }
}

/*
 * Contract for an import record: validate it, save it, and give its key value.
 */
using System.Collections.Generic;
using QuabeLor.Core.Types;

namespace QuabeLor.Pages.DataImport
{
    public interface IDataImporter
    {
        Result<List<string>> Validate();
        Result Save();

        long GetKeyValue();
    }
}

/*
 * Reader contract: set Path, then read the header Columns or the mapped rows as a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuabeLor.Pages.DataImport
{
    public interface IDataGetter
    {
        IList GetData(ImportMapper mapper);
        String[] Columns { get; }

        string Path { get; set; }
    }
}

using System.Collections.Generic;
using System.Data.Common;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// A pre-query: SQL that fills the temporary table TableName before the main query runs,
    /// with the parameters it needs.
    /// </summary>
    public class TempTableResult
    {
        public string TableName { get; set; }

        public string Query { get; set; }

        public List<DbParameter> ParameterList { get; set; }

        public TempTableResult()
        {
            ParameterList = new List<DbParameter>();
        }
    }
}

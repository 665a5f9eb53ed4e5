/*
 * Database operations for saved user queries: load one by logic key, serve Kendo grid reads, save
 * columns with name, grouping, ordering and query builder text, list entities, read columns from
 * file names, and delete by IDs.
 */
using Kendo.Mvc.UI;
using QuabeLor.Core.Types;
using QuabeLor.Core.ViewModels.UserQueries;
using System.Collections.Generic;

namespace QuabeLor.Core.Interfaces
{
  public interface IConsultasAvancadasDB
  {
    UserQueriesLoadResult Load(string logicKey);
    DataSourceResult Load_Read(DataSourceRequest request);
    /// <summary>
    /// querybuilderSQL is optional and defaults to an empty string.
    /// </summary>
    DataSourceResult Grid_Read(DataSourceRequest request, List<UserQueriesGridColumns> entities, string querybuilderSQL = "");
    Result Update(List<UserQueriesGridColumns> entities, string name, string groupBys, string orderBys, string queryBuilder, string queryBuilderSQL, string logicKey = "");
    List<UserQueriesDropDownList> GetEntities();
    UserQueriesResult GetColumnsFromFileName(string[] filename);
    Result Delete_Consulta(long[] ids);
  }
}

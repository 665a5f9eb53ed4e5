/*
 * Builds a SELECT over the table mapped to T, selecting each column that IncludeInSelect admits,
 * qualified by the alias or the table name. Rows whose deleted column is not 0 are filtered out
 * when three conditions hold: T has a property named deleted in any letter case, excludeDeleted is
 * true, and CommonServices.ExistsColumnDeleted holds.
 */
using System.Data;
using System.Data.SqlClient;
using System;
using System.Linq;

namespace QuabeLor.Core.DataObjects.MySQL
{
    public class MySQLQuery<T> : MySQLBaseQuery<T> where T : class, new()
    {
        string source = "";

        /// <summary>
        /// Inicializa um novo query builder.
        /// </summary>
        public MySQLQuery(GenericObjectContext db, bool excludeDeleted = true, string alias = null)
            : base(db)
        {
            {

                var tableName = Helper.GetTableName(typeof(T));


                if (ReflectionInfo.Properties.Any(p => p.Name.ToLower() == "deleted") && excludeDeleted && CommonServices.ExistsColumnDeleted)
                    //exclue os deletados do select!
                    Where((string.IsNullOrWhiteSpace(alias) ? tableName : alias) + ".deleted=0");

                //nomear as colunas certinho

                this.Columns(ReflectionInfo.Properties.Where(GenericObjectContext.IncludeInSelect).
                    Select(v => (string.IsNullOrWhiteSpace(alias) ? tableName : alias) + "." + Helper.GetColumnName(v)).ToArray());
            }

            // A blank or whitespace alias counts as none, the same test the constructor uses for
            // column prefixes, so the prefixes always match this FROM source. For example, alias
            // "c" gives the source "Table as c" and the columns "c.Name".
            if (string.IsNullOrWhiteSpace(alias))
            {
                source = Helper.GetTableName(typeof(T));
            }
            else
            {
                source = Helper.GetTableName(typeof(T)) + " as " + alias;
            }
        }

        protected override string Source
        {
            get { return source; }
        }

    }
}

/*
 * Checks the SQL text the SQL Server context builds by running queries, pages, inserts, updates
 * and view parameters over a recording connection, then comparing the commands it captured. Each
 * fact builds a context on the connection field, runs one operation and reads back Commands or the
 * query text. The expected strings spell out the dialect: TOP after SELECT, a deleted=0 filter on
 * entity queries, ROW_NUMBER paging, SCOPE_IDENTITY and getdate().
 */
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.DataViewers;
using QuabeLor.Tests.Helpers.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>The SQL Server context's SQL text, recorded by a stand-in connection (no SQL Server runs here).</summary>
    public class DataSqlServerTextTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each fact, so every fact starts with an empty
        /// command list and an empty Answer table.
        /// </summary>
        readonly RecordingConnection conn = new RecordingConnection();

        /// <summary>
        /// The base text that Query&lt;DtCliente&gt; produces: every mapped column qualified by the
        /// table name, plus the filter that hides soft-deleted rows. The other expected strings are
        /// built from it.
        /// </summary>
        const string Select = "SELECT dt_cliente.Nome, dt_cliente.Idade, dt_cliente.IDGrupo, dt_cliente.ID, dt_cliente.deleted, dt_cliente.USR, dt_cliente.PC, dt_cliente.UPD FROM dt_cliente WHERE (dt_cliente.deleted=0 )";

        [Fact]
        public void Query_PutsTopAfterSelectAndFiltersDeletedRows()
        {
            var db = new SqlTextContext(conn);
            db.Query<DtCliente>().Where("Nome = @n").Parameters(new { n = "a" }).OrderBy("Nome").Top(5).ToList();
            // A Where clause is appended as AND (...) after the deleted filter, and Top(5) turns
            // SELECT into SELECT TOP 5.
            Assert.Equal(Select.Replace("SELECT", "SELECT TOP 5") + " AND (Nome = @n) ORDER BY Nome ASC", conn.Commands.Single());
            Assert.Equal(Select.Replace("dt_cliente.", "c.").Replace("FROM dt_cliente", "FROM dt_cliente as c"), db.CreateQuery<DtCliente>(db, "c").GetQuery());
        }

        [Fact]
        public void Page_NumbersRowsByTheOrderAndReadsTheTotal()
        {
            // The connection answers the page read with these two rows, and Total__RN carries the
            // window count that becomes page.Total.
            conn.Answer.Columns.Add("ID", typeof(long));
            conn.Answer.Columns.Add("Total__RN", typeof(int));
            conn.Answer.Rows.Add(3L, 7);
            conn.Answer.Rows.Add(4L, 7);

            var page = new SqlTextContext(conn).Query<DtCliente>().OrderByDescending("Idade").Page(2, 2);

            Assert.Equal(7, page.Total);
            Assert.Equal(new[] { 3L, 4L }, page.Select(c => c.ID));
            // Page(2, 2) keeps row numbers above (2-1)*2 = 2 and up to 2*2 = 4, which are rows 3
            // and 4 of the ordering.
            Assert.Equal("SELECT * FROM (SELECT *, ROW_NUMBER() OVER(ORDER BY Idade DESC) AS RN__SN1, COUNT(*) OVER() AS Total__RN FROM (" + Select +
                ") as __SN2) as __SN3 WHERE RN__SN1 > 2 AND RN__SN1 <= 4 ORDER BY RN__SN1", conn.Commands.Single());
        }

        [Fact]
        public void InsertAndUpdate_UseScopeIdentityAndGetdate()
        {
            var db = new SqlTextContext(conn);
            var c = new DtCliente { Nome = "a", Idade = 1 };
            db.Insert(c);
            Assert.Equal(42L, c.ID);
            db.Update(c);
            // The insert leaves out the ID column and reads the new key with SCOPE_IDENTITY, which
            // the connection answers with 42. The update writes the audit columns from @AuditUSR
            // and @AuditPC and keys on @ID.
            Assert.Equal(new[] {
                "INSERT INTO dt_cliente (Nome, Idade, IDGrupo, deleted, USR, PC, UPD) VALUES (@Nome, @Idade, @IDGrupo, @deleted, @USR, @PC, getdate()); SELECT SCOPE_IDENTITY()",
                "UPDATE dt_cliente SET Nome=@Nome, Idade=@Idade, IDGrupo=@IDGrupo, deleted=@deleted, USR=@AuditUSR, PC=@AuditPC, UPD=getdate() WHERE ID=@ID" }, conn.Commands);
        }

        [Fact]
        public void QueryOverAQuery_SelectsTheDerivedTableByItsAlias()
        {
            var db = new SqlTextContext(conn);
            // A query given another query wraps it in a derived table aliased MQ and selects MQ.*.
            Assert.Equal("SELECT MQ.* FROM  ((" + Select + " AND (Idade > 1))) as MQ", db.Query<DtCliente>(db.Query<DtCliente>().Where("Idade > 1")).GetQuery());
        }

        [Fact]
        public void DataViewParameter_WritesMultiSelectIdsIntoTheQuery()
        {
            // The context factory is global, so it is swapped here and restored in finally even if
            // GetValues throws.
            var previous = CommonServices.GetObjectContext;
            CommonServices.GetObjectContext = () => new SqlTextContext(conn);
            try
            {
                var p = new DataViewParameter { Query = "SELECT ID, Nome AS Name FROM dt_grupo WHERE ID IN (@ids)" };
                p.GetValues(new List<DataViewParameter> { new DataViewParameter { Name = "ids", Type = DataViewParameterTypes.MultiSelect, Value = new[] { 3, 7 } } });
                p.GetValues(new List<DataViewParameter> { new DataViewParameter { Name = "ids", Type = DataViewParameterTypes.MultiSelect, Value = null } });
            }
            finally { CommonServices.GetObjectContext = previous; }
            // MultiSelect values are written into the text as a comma list, and a null value
            // becomes the literal null.
            Assert.Equal(new[] { "SELECT ID, Nome AS Name FROM dt_grupo WHERE ID IN (3,7)", "SELECT ID, Nome AS Name FROM dt_grupo WHERE ID IN (null)" }, conn.Commands);
        }

        [Fact]
        public void DiffMinutes_FromADateTimeCountsFromTheStartToTheEndColumn()
        {
            var start = new DateTime(2021, 3, 5, 13, 0, 0);
            // Both overloads must give the same text, so a DateTime start is rendered the same way
            // DateAndTime renders it.
            Assert.Equal(DbFunctions.DiffMinutes(DbFunctions.DateAndTime(start), "fim"), DbFunctions.DiffMinutes(start, "fim"));
        }
    }
}

/*
 * Exercises the MySQL data context against a live database, and also helpers for encryption, NIF
 * validation, table export and model mapping. Each database fact opens its own context through
 * DtContext.Open and writes rows whose names carry a fresh Mark, so repeated or parallel runs
 * don't see one another's data. The facts check the result objects (Ok, Message, Value) and what
 * reading back shows. Some calls report failure through their result while others throw, and the
 * facts pin down which does which.
 */
using NPOI.XSSF.UserModel;
using QuabeLor.Core.Data;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Encryption;
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Utils;
using QuabeLor.Core.DataObjects.MySQL;
using QuabeLor.Tests.Helpers.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>The MySQL context against the MariaDB of scripts/start.sh (QL_DB_CONN).</summary>
    public class DataTests
    {
        /// <summary>
        /// Gives "t" plus ten hex digits of a new GUID, so this run's rows can be found with LIKE
        /// or StartsWith.
        /// </summary>
        static string Mark() { return "t" + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>
        /// Keeps only LogError messages, so a fact can check what a failed read logged.
        /// </summary>
        class ErrorRecorder : ILogger
        {
            public readonly List<string> Logged = new List<string>();
            public void LogDebug(string msg) { }
            public void LogError(string error) { Logged.Add(error); }
        }

        [Fact]
        public void Crud_InsertsFindsUpdatesAndDeletesAnEntity()
        {
            using (var db = DtContext.Open())
            {
                var c = new DtCliente { Nome = Mark(), Idade = 30 };
                var id = db.Insert(c);
                // Insert reports the new key in Value and also writes it into the entity's ID.
                Assert.True(id.Ok, id.Message);
                Assert.Equal(id.Value, c.ID);

                var read = db.FindByKey<DtCliente>(c.ID);
                Assert.Equal(c.Nome, read.Nome);
                // The entity never sets UPD, so a value here shows that the insert filled it.
                Assert.NotNull(read.UPD);

                read.Idade = 31;
                Assert.True(db.Update(read).Ok);
                Assert.True(db.UpdateProperties<DtCliente>(new { Nome = c.Nome + "x" }, c.ID).Ok);
                read = db.FindByKey<DtCliente>(c.ID);
                Assert.Equal(31, read.Idade);
                Assert.Equal(c.Nome + "x", read.Nome);
                // Update fills the USR and PC audit columns from the context, not from the entity.
                Assert.Equal(7L, read.USR);
                Assert.Equal(3L, read.PC);
                Assert.True(db.UpdateProperties<DtCliente>(new Dictionary<string, ParameterValue> { ["ID"] = new ParameterValue(typeof(long), c.ID), ["Idade"] = new ParameterValue(typeof(int), 32) }).Ok);
                Assert.Equal(32, db.FindByKey<DtCliente>(c.ID).Idade);   // the key comes from the map

                Assert.True(db.Delete(read).Ok);
                Assert.Null(db.FindByKey<DtCliente>(c.ID));
                // Deleting an entity returns a result, but deleting by a key that no longer exists
                // throws.
                Assert.Throws<Exception>(() => db.Delete<DtCliente>(c.ID));
            }
        }

        [Fact]
        public void Insert_OfAnInvalidEntityReturnsTheErrorAndWritesNothing()
        {
            using (var db = DtContext.Open())
            {
                var before = db.Scalar<long>("SELECT COUNT(*) FROM dt_cliente");
                // Without a name the entity fails validation, so Insert returns Ok false with the
                // validation message and the row count stays the same.
                var r = db.Insert(new DtCliente { Idade = 1 });
                Assert.False(r.Ok);
                Assert.Equal("O nome é obrigatório", r.Message);
                Assert.Equal(before, db.Scalar<long>("SELECT COUNT(*) FROM dt_cliente"));
            }
        }

        [Fact]
        public void Query_FiltersOrdersAndPagesWithTheTotal()
        {
            var m = Mark();
            using (var db = DtContext.Open())
            {
                // InsertRange returns the new keys in insert order, so ids[1] is the row named m +
                // "2".
                var ids = db.InsertRange(Enumerable.Range(1, 5).Select(i => new DtCliente { Nome = m + i, Idade = i }).ToList());

                // The five rows have Idade 1 to 5, so descending order with Top(2) gives 5 and 4.
                var top = db.Query<DtCliente>().Where("Nome LIKE @m").Parameters(new { m = m + "%" }).OrderByDescending("Idade").Top(2).ToList();
                Assert.Equal(new[] { 5, 4 }, top.Select(x => x.Idade));

                // Page 2 of size 2 in ascending order holds the third and fourth rows, Idade 3 and
                // 4, while Total counts all five matches.
                var page = db.Query<DtCliente>().Where("Nome LIKE @m").Parameters("m", m + "%").OrderBy("Idade").Page(2, 2);
                Assert.Equal(5, page.Total);
                Assert.Equal(new[] { 3, 4 }, page.Select(x => x.Idade));

                // The first three ids have Idade 1, 2 and 3, and the expression filter Idade > 1
                // keeps two of them.
                var q = db.Query<DtCliente>().In("ID", ids.Take(3)).Where(x => x.Idade > 1);
                Assert.Equal(2, q.Count());
                Assert.Equal(new[] { 1, 5 }, db.Query<DtCliente>().In("ID", ids).Where(x => x.Idade == 1 || x.Idade == 5).OrderBy("Idade").ToList().Select(x => x.Idade));
                // NOT IN over an empty list has to leave the filter true, so all five rows remain.
                Assert.Equal(5, db.Query<DtCliente>().In("ID", ids).Where(new INBuilder<long>(new long[0], "ID", notIn: true).Where()).Count());
                Assert.Equal(m + "2", db.Query<DtCliente>().ColumnFilter("ID", ids[1]).FirstOrDefault().Nome);
            }
        }

        [Fact]
        public void SoftDelete_HidesTheRowFromQueriesThatExcludeDeletedOnes()
        {
            using (var db = DtContext.Open())
            {
                var c = new DtCliente { Nome = Mark(), Idade = 2 };
                db.Insert(c);
                // SoftDelete marks the row deleted instead of removing it.
                Assert.True(db.SoftDelete(c).Ok);

                Assert.Null(db.FindByKey<DtCliente>(c.ID));
                // excludeDeleted: false drops the deleted=0 filter, so the soft-deleted row can
                // still be read.
                var all = new MySQLQuery<DtCliente>(db, excludeDeleted: false).ColumnFilter("ID", c.ID).FirstOrDefault();
                Assert.True(all.deleted);
            }
        }

        [Fact]
        public void Transactions_RollBackUncompletedScopesAndFailedRanges()
        {
            var m = Mark();
            using (var db = DtContext.Open())
            {
                // The scope is disposed without being completed, so the insert inside it is rolled
                // back.
                using (db.GetTransationScope())
                    db.Insert(new DtCliente { Nome = m, Idade = 1 });

                var range = new[] { new DtCliente { Nome = m, Idade = 2 }, new DtCliente { Nome = null, Idade = 3 } };
                // The second entity has no name, so InsertRange throws and undoes its first insert
                // too. Afterwards no row named m remains from either step.
                Assert.ThrowsAny<Exception>(() => db.InsertRange(range));

                Assert.Equal(0L, db.Scalar<long>("SELECT COUNT(*) FROM dt_cliente WHERE Nome=@m", new { m }));
            }
        }

        [Fact]
        public void GetNamedItemList_ListsIdAndNameOfTheRowsNotDeleted()
        {
            var m = Mark();
            using (var db = DtContext.Open())
            {
                var b = new DtGrupo { Nome = m + "b" };
                var a = new DtGrupo { Nome = m + "a" };
                var d = new DtGrupo { Nome = m + "c" };
                // The rows are inserted in the order b, a, c but listed as a, b: the list is
                // ordered by name, and the soft-deleted c is left out.
                db.InsertRange(new[] { b, a, d });
                db.SoftDelete<DtGrupo>(d.ID);

                var list = db.GetNamedItemList(typeof(DtGrupo), "Nome").Where(n => n.Name.StartsWith(m)).ToList();
                Assert.Equal(new[] { a.ID, b.ID }, list.Select(n => n.ID));
            }
        }

        [Fact]
        public void SaveByViewModel_InsertsThenUpdatesTheModelsRow()
        {
            using (var db = DtContext.Open())
            {
                var vm = new DtClienteVM { Nome = Mark(), Idade = 40 };
                // The view model has no ID, so SaveByViewModel inserts and returns the new key in
                // Value.
                var r = db.SaveByViewModel<DtCliente>(vm);
                Assert.True(r.Ok, r.Message);

                vm.ID = r.Value;
                vm.Idade = 41;
                // With ID set, the same call updates the row instead of inserting another one.
                Assert.True(db.SaveByViewModel<DtCliente>(vm).Ok);
                var read = db.FindByKey<DtCliente>(r.Value);
                Assert.Equal(41, read.Idade);
                Assert.Equal(7L, read.USR);

                // An entity built from a view model goes through the same validation, so a missing
                // name fails.
                Assert.False(db.SaveByViewModel<DtCliente>(new DtClienteVM { Idade = 1 }).Ok);
            }
        }

        [Fact]
        public void References_LoadTheParentAndTheChildrenLazily()
        {
            using (var db = DtContext.Open())
            {
                var g = new DtGrupo { Nome = Mark() };
                db.Insert(g);
                var c1 = new DtCliente { Nome = g.Nome + "1", Idade = 1, IDGrupo = g.ID };
                var c2 = new DtCliente { Nome = g.Nome + "2", Idade = 2, IDGrupo = g.ID };
                db.InsertRange(new[] { c1, c2 });

                // Grupo is a reference loaded on first access of Value and resolved through
                // IDGrupo.
                Assert.Equal(g.Nome, db.FindByKey<DtCliente>(c1.ID).Grupo.Value.Nome);
                var grupo = db.FindByKey<DtGrupo>(g.ID);
                Assert.Equal(new[] { c1.ID, c2.ID }, grupo.Clientes.Select(x => x.ID).OrderBy(x => x));
                GC.KeepAlive(grupo); // the list holds its parent weakly

                var cliente = db.FindByKey<DtCliente>(c1.ID);
                // The reference and the key stay in step both ways: clearing Value empties
                // IDGrupo, and clearing IDGrupo empties Value.
                var r = cliente.Grupo;
                Assert.NotNull(r.Value);
                r.Value = null;
                Assert.Null(cliente.IDGrupo);
                Assert.Null(r.Value);
                cliente = db.FindByKey<DtCliente>(c2.ID);
                r = cliente.Grupo;
                Assert.NotNull(r.Value);
                cliente.IDGrupo = null;
                Assert.Null(r.Value);
            }
        }

        [Fact]
        public void RawReads_MapRowsTablesDynamicsAndScalars()
        {
            using (var db = DtContext.Open())
            {
                var c = new DtCliente { Nome = Mark(), Idade = 9 };
                db.Insert(c);
                var p = new { id = c.ID };

                Assert.Equal(c.Nome, db.Read<DtCliente>("SELECT * FROM dt_cliente WHERE ID=@id", p).Single().Nome);
                Assert.Equal(9, (int)db.ReadDynamic("SELECT Idade FROM dt_cliente WHERE ID=@id", p).Single().Idade);
                Assert.Equal(c.Nome, db.ReadAsDataTable("SELECT Nome FROM dt_cliente WHERE ID=@id", p).Rows[0]["Nome"]);
                Assert.Equal(new object[] { c.Nome }, db.ReadValues<string>("SELECT Nome FROM dt_cliente WHERE ID=@id", p));
                var errors = new ErrorRecorder();
                db.DB.Logger = errors;
                // Reading the text column as int fails. The error has to come out as an exception
                // and be logged without the connection string.
                Assert.ThrowsAny<Exception>(() => db.ReadValues<int>("SELECT Nome FROM dt_cliente WHERE ID=@id", p));   // a failed read is no empty read
                Assert.NotEmpty(errors.Logged);
                Assert.DoesNotContain(errors.Logged, e => e.Contains(db.DB.ConnectionString));
                Assert.Equal(9, db.Scalar<int>("SELECT Idade FROM dt_cliente WHERE ID=@id", p));
                // The positional parameters @0 and @1 take their values from an array by index,
                // including a typed long array and a null element.
                Assert.Equal(9, db.Scalar<int>("SELECT Idade FROM dt_cliente WHERE ID=@0 AND Nome=@1", new object[] { c.ID, c.Nome }));
                Assert.Equal(9, db.Scalar<int>("SELECT Idade FROM dt_cliente WHERE ID=@0", new long[] { c.ID }));
                Assert.Equal(9, db.Scalar<int>("SELECT Idade FROM dt_cliente WHERE ID=@0 AND @1 IS NULL", new object[] { c.ID, null }));
                // Extra columns that the entity doesn't map are ignored, and the missing UPD
                // column doesn't stop the read.
                Assert.Equal(c.Nome, db.Read<DtCliente>("SELECT Nome, Idade, IDGrupo, ID, deleted, USR, PC, 1 AS Extra FROM dt_cliente WHERE ID=@id", p).Single().Nome);
                // The sequence counts calendar days: from the first day at 10:00 to the third at
                // 09:00 gives three rows, although less than 48 hours pass.
                Assert.Equal(3L, db.Scalar<long>("SELECT COUNT(*) FROM " + MySQLDbFunctions.DateSequenceTable(new DateTime(2021, 3, 1, 10, 0, 0), new DateTime(2021, 3, 3, 9, 0, 0), "d")));
                Assert.Equal(14, db.Scalar<int>("SELECT" + MySQLDbFunctions.Hour("'2021-03-05 14:05:09'")));
                // The start falls on an earlier date, yet the result is true, so only the time of
                // day is compared: 15:00 against 14:05:09.
                Assert.True(db.Scalar<bool>("SELECT" + MySQLDbFunctions.HoraMaior(new DateTime(2021, 1, 1, 15, 0, 0), "'2021-03-05 14:05:09'")));
                // From 13:00:00 to 14:05:09 is 65 whole minutes, and the extra seconds are
                // dropped.
                Assert.Equal(65, db.Scalar<int>("SELECT" + MySQLDbFunctions.DiffMinutes(new DateTime(2021, 3, 5, 13, 0, 0), "'2021-03-05 14:05:09'")));
                Assert.True(db.Scalar<bool>("SELECT " + MySQLDbFunctions.DataTimeMenorOuIgual("'2021-03-05 14:05:09'")));
                Assert.True(Math.Abs((db.NowUtc - DateTime.UtcNow).TotalMinutes) < 5);
            }
        }

        [Fact]
        public void GenericRepository_RunsOnTheMySqlContext()
        {
            using (var db = DtContext.Open())
            {
                var repo = new GenericRepository<DtNota>(db);
                // The table is cleared first, so the counts below don't include rows left from
                // earlier runs.
                repo.DeleteTable();
                var n = new DtNota { Texto = "a" };
                repo.InsertOrUpdate(n);
                // EnsureExists finds the existing row by the predicate and returns it instead of
                // inserting, so the table still holds a single row.
                Assert.Equal(n.ID, repo.EnsureExists(new DtNota { Texto = "a" }, x => x.Texto == "a").ID);
                Assert.Single(repo.All.AsEnumerable());
                repo.DeleteTable();
                Assert.Empty(repo.All.AsEnumerable());
            }
        }
    }

    public class DataHelpersTests
    {
        [Fact]
        public void Encryption_AesAndRsaRoundTrip()
        {
            var aes = new AESEncryption("0123456789abcdef0123456789abcdef");
            var secret = aes.Encrypt(new DtClienteVM { ID = 4, Nome = "Ana" });
            // The same input encrypts to a different text each time, yet either text decrypts back
            // to the object.
            Assert.NotEqual(secret, aes.Encrypt(new DtClienteVM { ID = 4, Nome = "Ana" }));
            Assert.Equal("Ana", aes.Decrypt<DtClienteVM>(secret).Nome);

            using (var rsa = new RSACryptoServiceProvider(1024))
                Assert.Equal("olá", RSAEncryption.Decrypt(RSAEncryption.Encrypt("olá", rsa.ToXmlString(false)), rsa.ToXmlString(true)));
        }

        [Fact]
        public void ValidateNIF_ChecksLengthFirstDigitAndCheckDigit()
        {
            // Each failing input changes one thing from the valid one: the last digit, the first
            // digit, or the length, which drops to eight.
            Assert.True(Validation.ValidateNIF("123456789"));
            Assert.False(Validation.ValidateNIF("123456780"));
            Assert.False(Validation.ValidateNIF("723456789"));
            Assert.False(Validation.ValidateNIF("12345678"));
        }

        [Fact]
        public void DataTable_ExportsToCsvAndExcel()
        {
            var dt = new DataTable("Clientes");
            dt.Columns.Add("ID", typeof(long));
            dt.Columns.Add("Nome");
            dt.Rows.Add(1L, "Silva, Ana");

            // A field containing a comma is quoted, and every line ends in CRLF, including the
            // last.
            Assert.Equal("ID,Nome\r\n1,\"Silva, Ana\"\r\n", Encoding.UTF8.GetString(dt.ToCSV()));

            // The sheet takes the table's name and row 0 holds the column names, so the data
            // starts at row 1.
            var sheet = new XSSFWorkbook(new MemoryStream(dt.ToExcel())).GetSheet("Clientes");
            Assert.Equal("Nome", sheet.GetRow(0).GetCell(1).StringCellValue);
            Assert.Equal("Silva, Ana", sheet.GetRow(1).GetCell(1).StringCellValue);
        }

        [Fact]
        public void Mapper_CopiesBetweenModelAndViewModel()
        {
            // Matching properties are copied by name in both directions, and their types are kept:
            // ID stays a long.
            var vm = Mapper.ViewModelFromModel<DtClienteVM>(new DtCliente { ID = 5, Nome = "Ana", Idade = 30 });
            Assert.Equal(new object[] { 5L, "Ana", 30 }, new object[] { vm.ID, vm.Nome, vm.Idade });

            vm.Idade = 31;
            var model = Mapper.ModelFromViewModel<DtCliente>(vm);
            Assert.Equal(new object[] { 5L, "Ana", 31 }, new object[] { model.ID, model.Nome, model.Idade });
        }
    }
}

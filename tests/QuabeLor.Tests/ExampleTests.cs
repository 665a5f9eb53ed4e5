/*
 * Drives the example application over HTTP on a running site with its database, posting forms and
 * files and reading back JSON, HTML and redirects. Each fact marks its rows with a fresh Mark and
 * filters its reads by it, because the database is shared with other runs. Produtos goes through a
 * generic controller and ProdutosRepositorio through a repository controller. Workbook, Import and
 * Rows are helpers for the import facts: build a file in memory, post it, then read back the rows
 * by their mark.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json.Linq;
using QuabeLor.Tests.Helpers.Web;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>
    /// The README's example application (examples/QuabeLor.Example), a plug-in of the started site, over HTTP against
    /// its MariaDB: the program's generic controllers, import, validation and menus as an application uses them.
    /// </summary>
    public class ExampleTests
    {
        /// <summary>
        /// Gives "t" plus ten hex digits of a new GUID, so names from this run can be found with
        /// contains, eq or startswith filters.
        /// </summary>
        static string Mark() => "t" + Guid.NewGuid().ToString("N").Substring(0, 10);

        [Fact]
        public void Menu_AppliesTheExportedExtensionsOfItsNameOnly()
        {
            // The named menu gets both items while any other name gets only Produtos, so Teste is
            // exported for that name alone.
            Assert.Equal(new[] { "Teste", "Produtos" }, JArray.Parse(Site.GetString("Menu/Itens?nome=Porteiro.LeftMenu")).Select(t => (string)t));
            Assert.Equal(new[] { "Produtos" }, JArray.Parse(Site.GetString("Menu/Itens?nome=Outro")).Select(t => (string)t));
        }

        [Fact]
        public void Crud_CreatesReadsAPageUpdatesDeletesAndListsNames()
        {
            var mark = Mark();
            foreach (var s in new[] { "a", "b" })
            {
                // A successful create answers with a redirect to the index page rather than with
                // JSON.
                var created = SitePost.Form("Produtos/Create", "Nome", mark + s, "Preco", "1.5");
                Assert.Equal(302, (int)created.StatusCode);
                Assert.EndsWith("/Produtos/Index", created.Headers.Location.ToString());
            }

            // Filters use the field~operator~'value' form. With one row per page sorted
            // descending, b lands on page 1, while Total still counts both rows.
            var page = JObject.Parse(SitePost.FormString("Produtos/Read", "page", "1", "pageSize", "1", "sort", "Nome-desc", "filter", "Nome~contains~'" + mark + "'"));
            Assert.Equal(2, (int)page["Total"]);
            Assert.Equal(mark + "b", (string)page["Data"].Single()["Nome"]);
            long b = (long)page["Data"][0]["ID"];
            long a = (long)JObject.Parse(SitePost.FormString("Produtos/Read", "filter", "Nome~eq~'" + mark + "a'"))["Data"].Single()["ID"];
            // Conditions combine with ~or~ and ~and~, and parentheses group them: first either
            // name, then narrowed to the one ending in b.
            var either = "Nome~eq~'" + mark + "a'~or~Nome~eq~'" + mark + "b'";
            Assert.Equal(2, (int)JObject.Parse(SitePost.FormString("Produtos/Read", "filter", either))["Total"]);
            Assert.Equal(b, (long)JObject.Parse(SitePost.FormString("Produtos/Read", "filter", "(" + either + ")~and~Nome~endswith~'b'"))["Data"].Single()["ID"]);

            var updated = JObject.Parse(SitePost.FormString("Produtos/Update", "ID", b.ToString(), "Nome", mark + "B", "Preco", "3"));
            Assert.True((bool)updated["Ok"], updated.ToString());
            Assert.Equal(b, (long)updated["Value"]);
            Assert.True((bool)JObject.Parse(SitePost.FormString("Produtos/DeleteByID/" + a))["Ok"]);

            // After b is renamed to B and a is deleted, only one marked name remains, and it shows
            // the new name.
            var names = JArray.Parse(Site.GetString("Produtos/GetNamedItemList")).Where(t => ((string)t["Name"]).StartsWith(mark)).ToList();
            Assert.Equal(new[] { b }, names.Select(t => (long)t["ID"]));
            Assert.Equal(mark + "B", (string)names[0]["Name"]);
        }

        [Fact]
        public void Results_DynamicRowsAreJsonObjectsAndSeveralPartialViewsMakeOneAnswer()
        {
            var row = JArray.Parse(Site.GetString("Produtos/Contagens")).Single();
            // A dynamic row serializes as an object whose Total is a JSON integer, not a string.
            Assert.Equal(JTokenType.Integer, row["Total"].Type);

            var mark = Mark();
            SitePost.FormString("ProdutosRepositorio/Insert", "Nome", mark, "Preco", "3");
            var id = (long)JObject.Parse(SitePost.FormString("Produtos/Read", "filter", "Nome~eq~'" + mark + "'"))["Data"].Single()["ID"];
            // The two partial views are joined into one body, and the price is written with two
            // decimals.
            Assert.Equal("<h1>" + mark + "</h1><p class=\"preco\">3.00</p>", Site.GetString("Produtos/Resumo/" + id));
        }

        [Fact]
        public void Repository_InsertsReadsAPageSortedAndFilteredUpdatesAndDeletes()
        {
            var mark = Mark();
            // Insert answers with the saved row in Data[0], carrying its new ID.
            var ids = new[] { "a", "b", "c" }.Select(s => (long)JObject.Parse(SitePost.FormString("ProdutosRepositorio/Insert", "Nome", mark + s, "Preco", "1.5"))["Data"][0]["ID"]).ToArray();

            var page = JObject.Parse(SitePost.FormString("ProdutosRepositorio/Read", "page", "1", "pageSize", "2", "sort", "Nome-desc", "filter", "Nome~contains~'" + mark + "'"));
            Assert.Equal(3, (int)page["Total"]);
            // With three rows, two per page, descending by name, the first page holds c then b.
            Assert.Equal(new[] { mark + "c", mark + "b" }, page["Data"].Select(t => (string)t["Nome"]));

            SitePost.FormString("ProdutosRepositorio/Update", "ID", ids[1].ToString(), "Nome", mark + "B", "Preco", "2.25");
            // Delete is reached only by POST, so a GET answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Site.Get("ProdutosRepositorio/Delete?ID=" + ids[2]).StatusCode);   // a link can't delete
            Assert.Equal(ids[0], (long)JArray.Parse(SitePost.FormString("ProdutosRepositorio/Delete", "ID", ids[0].ToString()))[0]);
            // The answer echoes the requested ID even when the row was already gone.
            Assert.Equal(ids[0], (long)JArray.Parse(SitePost.FormString("ProdutosRepositorio/Delete", "ID", ids[0].ToString()))[0]);   // no longer there

            var rest = JArray.Parse(Site.GetString("ProdutosRepositorio/All")).Where(t => ((string)t["Nome"]).StartsWith(mark)).ToList();
            // Ordinal order puts "B" (66) before "c" (99), so the renamed row sorts first.
            Assert.Equal(new[] { mark + "B", mark + "c" }, rest.Select(t => (string)t["Nome"]).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(2.25m, (decimal)rest.Single(t => (string)t["Nome"] == mark + "B")["Preco"]);
        }

        [Fact]
        public void Binding_TrimsTextAndValidatesMinimumLengthAndRequiredIfEqual()
        {
            var mark = Mark();
            var bad = JObject.Parse(SitePost.FormString("ProdutosRepositorio/Insert", "Nome", "A", "Preco", "1", "Promocao", "true"));
            // An ID of 0 in the answer shows the row was not saved.
            Assert.Equal(0, (long)bad["Data"][0]["ID"]);
            // A one-character name breaks the minimum length of 2, and Promocao true makes
            // Desconto required.
            Assert.Contains("minimum length of 2", (string)bad["Errors"]["Nome"]["errors"][0]);
            Assert.Contains("Desconto", (string)bad["Errors"]["Desconto"]["errors"][0]);

            // The spaces around the name are trimmed before saving, and no errors come back.
            var good = JObject.Parse(SitePost.FormString("ProdutosRepositorio/Insert", "Nome", "  " + mark + "  ", "Preco", "1", "Promocao", "true", "Desconto", "0.1"));
            Assert.Equal(JTokenType.Null, good["Errors"].Type);
            Assert.Equal(mark, (string)good["Data"][0]["Nome"]);
        }

        /// <summary>
        /// Builds a one-sheet workbook with a nome/preco header and one data row. A formula cell is
        /// evaluated, so the file also carries its computed result.
        /// </summary>
        static byte[] Workbook(IWorkbook workbook, string mark, string formula = null)
        {
            var sheet = workbook.CreateSheet("produtos");
            var header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("nome");
            header.CreateCell(1).SetCellValue("preco");
            var row = sheet.CreateRow(1);
            row.CreateCell(0).SetCellValue(mark);
            var preco = row.CreateCell(1);
            if (formula == null) preco.SetCellValue(2.5);
            else { preco.SetCellFormula(formula); workbook.GetCreationHelper().CreateFormulaEvaluator().EvaluateFormulaCell(preco); }
            using (var ms = new MemoryStream())
            {
                workbook.Write(ms);
                // ToArray copies the buffer only after Write has filled it.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Posts the bytes as the file field ficheiro under the given name, whose extension decides
        /// how the file is read.
        /// </summary>
        static JObject Import(string fileName, byte[] content) => JObject.Parse(SitePost.File("Importacao/Produtos", "ficheiro", fileName, content));

        /// <summary>
        /// Returns every row whose name starts with the mark, ascending by name, so the order
        /// follows the suffix digits.
        /// </summary>
        static JToken Rows(string mark) =>
            JObject.Parse(SitePost.FormString("ProdutosRepositorio/Read", "sort", "Nome-asc", "filter", "Nome~startswith~'" + mark + "'"))["Data"];

        [Fact]
        public void Import_SavesTheRowsOfACsvAnXlsAndAnXlsxFile()
        {
            var mark = Mark();
            // The CSV has a header naming the columns, comma separators and a dot as the decimal
            // point.
            Assert.True((bool)Import("p.csv", Encoding.UTF8.GetBytes("nome,preco\n" + mark + "1,0.25\n" + mark + "2,1.10\n"))["Ok"]);
            Assert.True((bool)Import("p.xls", Workbook(new HSSFWorkbook(), mark + "3"))["Ok"]);
            Assert.True((bool)Import("p.xlsx", Workbook(new XSSFWorkbook(), mark + "4"))["Ok"]);
            // The formula 2*1.5 is imported as its value, 3.
            Assert.True((bool)Import("p.xlsx", Workbook(new XSSFWorkbook(), mark + "5", "2*1.5"))["Ok"]);

            var rows = Rows(mark);
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }.Select(n => mark + n), rows.Select(t => (string)t["Nome"]));
            Assert.Equal(new[] { 0.25m, 1.10m, 2.5m, 2.5m, 3m }, rows.Select(t => (decimal)t["Preco"]));
        }

        [Fact]
        public void Import_OfABadRowSavesNothingAndAnUnknownFileTypeIsAnError()
        {
            var mark = Mark();
            // The second row has no name and a negative price, and both errors are reported. Even
            // the valid first row is not saved.
            var bad = Import("p.csv", Encoding.UTF8.GetBytes("nome,preco\n" + mark + ",1\n,-2\n"));
            Assert.False((bool)bad["Ok"]);
            // The negative-price message ends with the row's name, which is empty here.
            Assert.Equal(new[] { "Produto sem nome", "Preço negativo: " }, bad["Value"].Select(t => (string)t));
            Assert.Empty(Rows(mark));

            var unknown = Import("p.txt", Encoding.UTF8.GetBytes("nome,preco\n" + mark + ",1\n"));
            Assert.False((bool)unknown["Ok"]);
            // An unsupported extension fails with a message that names it.
            Assert.Contains(".txt", (string)unknown["Message"]);
        }
    }
}

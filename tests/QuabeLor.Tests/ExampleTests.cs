using System;
using System.Linq;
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
        static string Mark() => "t" + Guid.NewGuid().ToString("N").Substring(0, 10);

        [Fact]
        public void Menu_AppliesTheExportedExtensionsOfItsNameOnly()
        {
            Assert.Equal(new[] { "Teste", "Produtos" }, JArray.Parse(Site.GetString("Menu/Itens?nome=Porteiro.LeftMenu")).Select(t => (string)t));
            Assert.Equal(new[] { "Produtos" }, JArray.Parse(Site.GetString("Menu/Itens?nome=Outro")).Select(t => (string)t));
        }

        [Fact]
        public void Repository_InsertsReadsAPageSortedAndFilteredUpdatesAndDeletes()
        {
            var mark = Mark();
            var ids = new[] { "a", "b", "c" }.Select(s => (long)JObject.Parse(SitePost.FormString("ProdutosRepositorio/Insert", "Nome", mark + s, "Preco", "1.5"))["Data"][0]["ID"]).ToArray();

            var page = JObject.Parse(SitePost.FormString("ProdutosRepositorio/Read", "page", "1", "pageSize", "2", "sort", "Nome-desc", "filter", "Nome~contains~'" + mark + "'"));
            Assert.Equal(3, (int)page["Total"]);
            Assert.Equal(new[] { mark + "c", mark + "b" }, page["Data"].Select(t => (string)t["Nome"]));

            SitePost.FormString("ProdutosRepositorio/Update", "ID", ids[1].ToString(), "Nome", mark + "B", "Preco", "2.25");
            Assert.Equal(ids[0], (long)JArray.Parse(Site.GetString("ProdutosRepositorio/Delete?ID=" + ids[0]))[0]);

            var rest = JArray.Parse(Site.GetString("ProdutosRepositorio/All")).Where(t => ((string)t["Nome"]).StartsWith(mark)).ToList();
            Assert.Equal(new[] { mark + "B", mark + "c" }, rest.Select(t => (string)t["Nome"]).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(2.25m, (decimal)rest.Single(t => (string)t["Nome"] == mark + "B")["Preco"]);
        }

        [Fact]
        public void Binding_TrimsTextAndValidatesMinimumLengthAndRequiredIfEqual()
        {
            var mark = Mark();
            var bad = JObject.Parse(SitePost.FormString("ProdutosRepositorio/Insert", "Nome", "A", "Preco", "1", "Promocao", "true"));
            Assert.Equal(0, (long)bad["Data"][0]["ID"]);
            Assert.Contains("minimum length of 2", (string)bad["Errors"]["Nome"]["errors"][0]);
            Assert.Contains("Desconto", (string)bad["Errors"]["Desconto"]["errors"][0]);

            var good = JObject.Parse(SitePost.FormString("ProdutosRepositorio/Insert", "Nome", "  " + mark + "  ", "Preco", "1", "Promocao", "true", "Desconto", "0.1"));
            Assert.Equal(JTokenType.Null, good["Errors"].Type);
            Assert.Equal(mark, (string)good["Data"][0]["Nome"]);
        }
    }
}

/*
 * Fetches pages and posts forms against the running site through one shared HttpClient. It checks
 * the returned markup or JSON by substring, not by parsing the HTML. Campo cuts one field's markup
 * out of the page, so each assertion sees only its own editor. The unchanged form is fetched once
 * through a Lazy and shared by the tests that don't need a fresh copy. The list test inserts a
 * product into MySQL first and so fetches the page again. Every request blocks on .Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>
    /// The editor templates (src/Views/Shared/EditorTemplates) and the report service, through the README example's
    /// form /Ficha/Editar and api/Relatorios on the started site.
    /// </summary>
    public class ViewsTests
    {
        /// <summary>
        /// Static, so every test in the class reuses one client and its base address. The 60-second
        /// timeout covers slow first requests to the site.
        /// </summary>
        static readonly HttpClient client = new HttpClient { BaseAddress = Site.Url, Timeout = TimeSpan.FromSeconds(60) };

        /// <summary>
        /// The first test that reads Value fetches the form, and later reads get the same string. A
        /// test that changes data must call Site.GetString itself to see the change.
        /// </summary>
        static readonly Lazy<string> ficha = new Lazy<string>(() => Site.GetString("Ficha/Editar"));

        /// <summary>The markup of one field of the form: from its wrapper to the next field's.</summary>
        static string Campo(string html, string nome)
        {
            // The closing quote is part of the search, so "campo-Nome" cannot match a longer name
            // that starts with it.
            var i = html.IndexOf("id=\"campo-" + nome + "\"");
            Assert.True(i >= 0, "no field " + nome);
            // The search starts just after this field's wrapper, so it finds the next field. When
            // there is none, the slice runs to the end of the page. For example, Nome's slice
            // stops right before id="campo-Observacoes" if that field follows it.
            var j = html.IndexOf("id=\"campo-", i + 1);
            return html.Substring(i, (j < 0 ? html.Length : j) - i);
        }

        static string Post(string path, string form, string contentType = "application/x-www-form-urlencoded")
        {
            // Blocks on the async calls. A non-success status fails the test with the response
            // body as the message, so server errors show in the test output.
            var response = client.PostAsync(path, new StringContent(form, Encoding.UTF8, contentType)).Result;
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, body);
            return body;
        }

        /// <summary>A GET with an empty JSON body: ParametersDescription binds its dictionary from the body, and under
        /// Mono's host a GET without a content type is refused as an unknown media type.</summary>
        static HttpResponseMessage GetJson(string path)
        {
            // Returns the raw response without checking its status, so callers can assert on
            // refused requests too.
            return client.SendAsync(new HttpRequestMessage(HttpMethod.Get, path) { Content = new StringContent("", Encoding.UTF8, "application/json") }).Result;
        }

        [Fact]
        public void Templates_RenderEachEditorWithTheModelsValues()
        {
            var html = ficha.Value;
            Assert.Contains("<input class=\"k-textbox\" id=\"Nome\" name=\"Nome\" type=\"text\" value=\"Café\" />", Campo(html, "Nome"));
            Assert.Contains("<textarea class=\"k-textbox\" cols=\"20\" id=\"Observacoes\" name=\"Observacoes\" placeholder=\"Notas\"", Campo(html, "Observacoes"));
            Assert.Contains("type=\"password\" value=\"\"", Campo(html, "Senha"));
            Assert.Contains("type=\"email\" value=\"loja@exemplo.pt\"", Campo(html, "Email"));
            Assert.Contains("type=\"url\" value=\"http://exemplo.pt\"", Campo(html, "Site"));
            Assert.Contains("type=\"text\" value=\"Texto\"", Campo(html, "TextoDinamico"));
            Assert.Contains("type=\"password\" value=\"segredo\"", Campo(html, "SenhaDinamica"));
            Assert.Contains("value=\"12\"", Campo(html, "Quantidade"));
            // An int field gets format n0, zero decimals and the full Int32 range as its bounds.
            Assert.Contains("\"format\":\"n0\",\"decimals\":0,\"min\":-2147483648,\"max\":2147483647", Campo(html, "Quantidade"));
            // The value is larger than Int32.MaxValue, so this field is rendered without being cut
            // down to an int.
            Assert.Contains("value=\"3000000000\"", Campo(html, "Stock"));
            Assert.Contains("kendoNumericTextBox({\"format\":\"n0\"", Campo(html, "Minimo"));
            Assert.Contains("data-role=\"numerictextbox\" id=\"Peso\"", Campo(html, "Peso"));
            Assert.Contains("kendoNumericTextBox({\"format\":\"#\"", Campo(html, "Preco"));
            Assert.Contains("\"format\":\"{0:C2}\",\"decimals\":2", Campo(html, "Desconto"));
            Assert.Contains("\"format\":\"p2\"", Campo(html, "Margem"));
            Assert.Contains("\"format\":\"p0\",\"min\":0,\"max\":100", Campo(html, "Iva"));
            Assert.Contains("value=\"7\"", Campo(html, "NumeroDinamico"));
            // A number with no value renders with no value attribute at all.
            Assert.Contains("data-role=\"numerictextbox\" id=\"NumeroVazio\" name=\"NumeroVazio\" tabindex=\"1\" />", Campo(html, "NumeroVazio"));
            Assert.Contains("\"format\":\"c\"", Campo(html, "MoedaDinamica"));
            // The checkbox posts true when checked. The hidden false input that follows gives the
            // name a value when it is not checked.
            Assert.Contains("data-role=\"checkbox\" id=\"Promocao\" name=\"Promocao\" type=\"checkbox\" value=\"true\" />", Campo(html, "Promocao"));
            Assert.Contains("<input name=\"Promocao\" type=\"hidden\" value=\"false\" />", Campo(html, "Promocao"));
            Assert.Contains("\"dataSource\":[{\"Name\":\"Não\",\"Value\":\"false\"},{\"Name\":\"Sim\",\"Value\":\"true\"}],\"value\":\"true\"", Campo(html, "Disponivel"));
            var tipo = Campo(html, "Tipo");
            Assert.Contains("<input class=\"k-radio\" id=\"Tipo0\" name=\"Tipo\" type=\"radio\" value=\"0\" />", tipo);
            // Only the radio whose value matches the model, here 1, carries the Checked attribute.
            Assert.Contains("<input Checked=\"checked\" class=\"k-radio\" id=\"Tipo1\" name=\"Tipo\" type=\"radio\" value=\"1\" />", tipo);
            // The label text is HTML-encoded, so ç appears as &#231;.
            Assert.Contains("for=\"Tipo1\">Servi&#231;o</label>", tipo);
            Assert.Contains("checked=\"checked\"", Campo(html, "BooleanoDinamico"));
            Assert.Contains("\"dataSource\":[{\"Text\":\"Unidade\",\"Value\":\"1\"},{\"Text\":\"Caixa\",\"Value\":\"12\"}],\"value\":\"12\"", Campo(html, "Unidade"));
            Assert.Contains("data-role=\"datepicker\" id=\"Validade\"", Campo(html, "Validade"));
            Assert.Contains("2030", Campo(html, "Validade"));
            Assert.Contains("data-role=\"datetimepicker\" id=\"Criado\"", Campo(html, "Criado"));
            Assert.Contains("data-role=\"timepicker\" id=\"Abertura\" name=\"Abertura\" value=\"08:30\"", Campo(html, "Abertura"));
            Assert.Contains("data-role=\"datetimepicker\" id=\"DataHoraDinamica\" name=\"DataHoraDinamica\"", Campo(html, "DataHoraDinamica"));
            Assert.Contains("id=\"HoraDinamica\" name=\"HoraDinamica\" tabindex=\"1\" value=\"08:30\"", Campo(html, "HoraDinamica"));
            Assert.Contains("data-role=\"timepicker\" id=\"HoraDataDinamica\"", Campo(html, "HoraDataDinamica"));
            Assert.Contains("data-role=\"editor\" id=\"Descricao\"", Campo(html, "Descricao"));
            // The rich-text content is HTML-encoded inside the editor markup rather than written
            // as live tags.
            Assert.Contains("&lt;p&gt;Lote &lt;b&gt;especial&lt;/b&gt;&lt;/p&gt;", Campo(html, "Descricao"));
            Assert.Contains("\"linkOpenInNewWindow\":\"Abrir numa nova janela\"", Campo(html, "Descricao"));
            Assert.Contains("value=\"1000-001\" /><script>jQuery(function(){jQuery(\"#CodigoPostal\").kendoMaskedTextBox({\"mask\":\"0000-000\"", Campo(html, "CodigoPostal"));
            Assert.Contains("data-role=\"colorpicker\" id=\"CorDinamica\"", Campo(html, "CorDinamica"));
            // All three AJAX editors read their items by POST from /Ficha/Produtos.
            foreach (var campo in new[] { "IDProcura", "IDAjax", "ComplementosAjax" })
                Assert.Contains("\"transport\":{\"read\":{\"type\":\"POST\",\"url\":\"/Ficha/Produtos\"}}", Campo(html, campo));
            Assert.Contains("\"placeholder\":\"Seleccionar...\"", Campo(html, "IDAjax"));
        }

        [Fact]
        public void ListTemplates_ListTheProductsOfTheDatabase()
        {
            ficha.Value.ToString();   // the example's table exists once the form has been served
            // A random suffix makes the inserted product's name unique, so the assertions find
            // this run's row among any others.
            var nome = "Produto " + Guid.NewGuid().ToString("N").Substring(0, 8);
            long id;
            // QL_DB_CONN overrides the local default connection string.
            using (var c = new MySqlConnection(Environment.GetEnvironmentVariable("QL_DB_CONN") ?? "Server=127.0.0.1;Port=3310;Database=quabelor;Uid=quabelor;Pwd=quabelor;SslMode=None;AllowPublicKeyRetrieval=true"))
            {
                c.Open();
                // The insert and LAST_INSERT_ID run in one command on one connection, so the
                // scalar is the new row's ID.
                var cmd = new MySqlCommand("INSERT INTO loja_produto (Nome, Preco) VALUES (@nome, 1); SELECT LAST_INSERT_ID()", c);
                cmd.Parameters.AddWithValue("@nome", nome);
                id = Convert.ToInt64(cmd.ExecuteScalar());
            }

            // Fetched again rather than read from the cached form, because the cached page may
            // have been rendered before the insert.
            var html = Site.GetString("Ficha/Editar");
            // IDs are serialised as strings in the editors' JSON data sources.
            Assert.Contains("{\"Name\":\"" + nome + "\",\"ID\":\"" + id + "\"}", Campo(html, "IDSubstituto"));
            Assert.Contains("\"optionLabel\":{\"Value\":\"\",\"Text\":\"[Nenhum]\"}", Campo(html, "IDSubstituto"));
            Assert.Contains("{\"Name\":\"" + nome + "\",\"ID\":\"" + id + "\"}", Campo(html, "IDAlternativo"));
            Assert.Contains("value=\"" + id + "\">" + nome + "</option>", Campo(html, "Complementos"));
            Assert.Contains("<option value=\"" + id + "\">" + nome + "</option>", Campo(html, "Incompativeis"));
            Assert.Contains("{\"Text\":\"" + nome + "\",\"Value\":\"" + id + "\"}", Campo(html, "IDFornecido"));
            // This list cascades from IDSubstituto. Its reads go to /Ficha/Outros with data from
            // the filterIDSubstituto function.
            var cascata = Campo(html, "IDSegundoSubstituto");
            Assert.Contains("\"url\":\"/Ficha/Outros\",\"data\":filterIDSubstituto", cascata);
            Assert.Contains("\"cascadeFrom\":\"IDSubstituto\"", cascata);
            Assert.Contains("\"dataSource\":[{\"Name\":\"Bem\",\"ID\":\"0\"},{\"Name\":\"Serviço\",\"ID\":\"1\"}],\"value\":\"1\"", Campo(html, "TipoDinamico"));
            // The first product from GetNamedItemList is the one preselected in
            // ComplementosDinamicos.
            var primeiro = (long)JArray.Parse(Site.GetString("Produtos/GetNamedItemList"))[0]["ID"];
            Assert.Contains("\"url\":\"/Produtos/GetNamedItemList\"}}},\"change\"", Campo(html, "ComplementosDinamicos"));
            Assert.Contains("\"value\":[\"" + primeiro + "\"]", Campo(html, "ComplementosDinamicos"));

            // Outros leaves out the product whose id is given. With id 0 nothing is excluded, so
            // the new product appears.
            var outros = JArray.Parse(Site.GetString("Ficha/Outros?id=" + id));
            Assert.DoesNotContain(outros, p => (long)p["ID"] == id);
            Assert.NotEmpty(JArray.Parse(Site.GetString("Ficha/Outros?id=0")).Where(p => (long)p["ID"] == id));
        }

        [Fact]
        public void SecurityCanEditAndForceEnable_DisableTheEditors()
        {
            // A field counts as active unless its markup has the widget option "enable":false or a
            // disabled attribute.
            Func<string, string, bool> ativo = (html, campo) => !Campo(html, campo).Contains("\"enable\":false") && !Campo(html, campo).Contains("disabled=\"disabled\"");
            var campos = new[] { "Nome", "Quantidade", "Validade", "IDSubstituto", "Complementos", "CodigoPostal", "IDAjax", "Promocao" };

            Assert.All(campos, c => Assert.True(ativo(ficha.Value, c), c));
            // Setting both flags to true gives the same enabled fields as passing no flags.
            Assert.All(campos, c => Assert.True(ativo(Site.GetString("Ficha/Editar?canEdit=true&forceEnable=true"), c), c));
            // A single false, in either flag, is enough to disable every field.
            foreach (var query in new[] { "canEdit=false", "forceEnable=false", "canEdit=true&forceEnable=false" })
            {
                var html = Site.GetString("Ficha/Editar?" + query);
                Assert.All(campos, c => Assert.False(ativo(html, c), query + ": " + c));
                // The rich-text editor shows its disabled state through a class rather than an
                // enable option.
                Assert.Contains("class=\"k-editor-disabled\"", Campo(html, "Descricao"));
            }
        }

        [Fact]
        public void PostedForm_IsBoundBack_AndAjaxListsReadTheirDataSourceRequest()
        {
            // The action echoes the bound model back as JSON. Promocao is posted as both true and
            // false, the way a checked box and its hidden input arrive, and binds as true.
            // Complementos is posted twice and binds as the array [1, 3].
            var ficha = JObject.Parse(Post("Ficha/Editar", "ID=5&Nome=Ch%C3%A1&Preco=1.5&Promocao=true&Promocao=false&Quantidade=3&Tipo=1&Complementos=1&Complementos=3&Validade=2030-01-31"));
            Assert.Equal("Chá", (string)ficha["Nome"]);
            Assert.Equal(1.5m, (decimal)ficha["Preco"]);
            Assert.True((bool)ficha["Promocao"]);
            Assert.Equal(1, (int)ficha["Tipo"]);
            Assert.Equal(new long[] { 1, 3 }, ficha["Complementos"].Select(v => (long)v));

            // Posts request fields for sorting, paging and filtering, and returns the names in the
            // Data array of the response.
            Func<string, List<string>> nomes = form => JObject.Parse(Post("Ficha/Produtos", form))["Data"].Select(p => (string)p["Name"]).ToList();
            var asc = nomes("sort=Name-asc");
            var desc = nomes("sort=Name-desc");
            Assert.NotEmpty(asc);
            // Enumerable.Reverse is called explicitly because asc.Reverse() on a List would
            // resolve to the in-place void method.
            Assert.Equal(Enumerable.Reverse(asc), desc);
            // With page 1 and pageSize 1, Total counts every match of the filter while Data holds
            // only the first match.
            var pagina = JObject.Parse(Post("Ficha/Produtos", "sort=Name-desc&page=1&pageSize=1&filter=Name~contains~'o'"));
            // The expected count lowercases each name, so the contains filter is expected to
            // ignore case.
            Assert.Equal(desc.Count(n => n.ToLower().Contains("o")), (int)pagina["Total"]);
            Assert.Equal(desc.First(n => n.ToLower().Contains("o")), (string)pagina["Data"].Single()["Name"]);
        }

        [Fact]
        public void Reports_RegisterClientAndGetParametersOfATrdx_ThroughTheProgramsResolver()
        {
            // Every later report call is tied to the clientId returned here.
            var clientId = (string)JObject.Parse(Post("api/Relatorios/RegisterClient", ""))["clientId"];
            Assert.False(string.IsNullOrEmpty(clientId));

            // Loja is sent as 3 and must come back with that value. The parameters arrive in the
            // order Loja, Desde, Locations.
            var parametros = JArray.Parse(Post("api/Relatorios/GetParameters?clientID=" + clientId,
                "{\"report\":\"Vendas.trdx\",\"parameterValues\":{\"Loja\":3}}", "application/json"));
            Assert.Equal(new[] { "Loja", "Desde", "Locations" }, parametros.Select(p => (string)p["name"]));
            Assert.Equal(3, (int)parametros[0]["value"]);
            Assert.Equal("/Vendas/Index/", (string)parametros[2]["value"]);
            Assert.All(parametros, p => Assert.False((bool)p["isVisible"]));   // CustomReportResolver hides them

            Assert.Equal("[]", GetJson("api/Relatorios/ParametersDescription?reportName=Vendas").Content.ReadAsStringAsync().Result);   // all hidden
            // A name that climbs out of the reports folder with ../ is refused.
            var fora = GetJson("api/Relatorios/ParametersDescription?reportName=../Vendas");
            Assert.False(fora.IsSuccessStatusCode);
            Assert.Contains("Invalid file path", fora.Content.ReadAsStringAsync().Result);
            // A rooted name is refused with the same message.
            var raiz = GetJson("api/Relatorios/ParametersDescription?reportName=/Vendas");
            Assert.False(raiz.IsSuccessStatusCode);
            Assert.Contains("Invalid file path", raiz.Content.ReadAsStringAsync().Result);
            // A client ID that was never registered gets status 410.
            var semCliente = client.PostAsync("api/Relatorios/GetParameters?clientID=nenhum",
                new StringContent("{\"report\":\"Vendas.trdx\"}", Encoding.UTF8, "application/json")).Result;
            Assert.Equal(410, (int)semCliente.StatusCode);
        }
    }
}

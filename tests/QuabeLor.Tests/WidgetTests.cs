/*
 * Requests each widget page of the running site and asserts that fragments of the markup written
 * by its controls are present, using plain substring checks. The report menu and notification
 * tests first insert rows into MariaDB, marked with a random suffix, and delete them in a finally
 * block. The other tests are read-only page checks. The theory at the end checks that each control
 * lacking a required option ends the request with status 500 and the exception name and message in
 * the body.
 */
using Newtonsoft.Json.Linq;
using QuabeLor.Tests.Helpers.Data;
using QuabeLor.Tests.Helpers.Web;
using System;
using System.Linq;
using System.Net;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>
    /// The widget factory Html.Micro(): each group of controls on its page of the started site (the example
    /// application's /Widgets pages, examples/QuabeLor.Example/Widgets), checked in the markup the controls write.
    /// </summary>
    public class WidgetTests
    {
        /// <summary>
        /// Reports the first missing fragment through Assert.Contains, so the failure names the
        /// exact part not found.
        /// </summary>
        static void AssertContainsAll(string body, params string[] parts)
        {
            foreach (var part in parts)
                Assert.Contains(part, body);
        }

        [Fact]
        public void TouchControls_RenderWithTheirPartials()
        {
            // One page holds all the touch controls, so a single fetch covers them.
            var body = Site.GetString("Widgets/Touch");

            // Besides each control's own markup, the kendo template scripts for the numeric,
            // currency and confirm keypads must be emitted on the page.
            AssertContainsAll(body,
                "id='keyboard-container-kb1'", "<button class=\"number color-fill k-button\" data-role=\"button\" id=\"numberUmkb1\"",
                "id=\"teclado-numerico_container\"", "isNumberWithDecimals: true", "comVirgula: true",
                "kendo.template($('#numeric-keypad-templateId').html())", "<script id=\"numeric-keypad-templateId\" type=\"text/x-kendo-template\">",
                "id=\"teclado-moeda_container\"", "startValue: 2,", "<script id=\"currency-keypad-templateId\" type=\"text/x-kendo-template\">",
                "<script id=\"confirm-dialog-window-templateId\" type=\"text/x-kendo-template\">",
                "class=\"quabelor-numeric-up-down\"", "value=\"3\" data-min=\"1\" data-max=\"20\"",
                "<h1>Produtos</h1><div class=\"quabelor-list-pager\" data-list-id=\"lista\">", "id=\"lista\"",
                "id='cesto' class='shopping-basket-container'", "data-grid-id=\"cesto-grid\"",
                "<div class=\"quabelor-grid-pager\" data-grid-id=\"grelha\" data-page-size=\"5\">", "class=\"k-button pager-last\"", "jQuery(\"#grelha\").kendoGrid({\"dataSource\":{\"data\":{\"Data\":[],\"Total\":0}},\"selectable\":\"multiple, row\"",
                "class=\"quabelor-overflow-container-pager\"", "<p>Conteúdo a deslizar</p>",
                "data-scheduler-id=\"agenda\"", "id=\"agenda-dia\"",
                "id=\"consola\" class=\"quabelor-user-console\"", "<span class=\"bold\">Ana Lima</span>", "<b>Cartão activo</b>",
                "<img src=\"/Imagem/View/0\" height=\"80\" />",
                "<h1 class=\"float-left\">Cantina</h1>", "visible: userModel.nomevisivel\">Rui Sousa</span>",
                "id='progresso' class='widget-progress-bar'", "id=\"progresso-pg\"");
        }

        [Fact]
        public void BackOfficeContainers_RenderAndTheReportsMenuReadsMariaDB()
        {
            Site.GetString("Widgets/BackOffice"); // the page's application creates its report tables
            // The random mark lets the assertions find only this run's group and report names.
            var mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new DtContext())
            {
                // Fixed IDs 880001 and 880002 let the reports reference their groups and let the
                // cleanup find them.
                db.Execute("INSERT INTO widgets_grupo_relatorio (ID, Nome) VALUES (@a, @ga), (@b, @gb)",
                    new { a = 880001, ga = "Listagens " + mark, b = 880002, gb = "Mapas " + mark });
                // Each report points at this page's location and at one of the two groups.
                db.Execute(@"INSERT INTO widgets_relatorio (SecurityKey, Location, Description, FileName, refReportGroup) VALUES
                    ('SemSeguranca', 'Widgets/BackOffice', @d1, 'Produtos.trdx', 880001), ('SemSeguranca', 'Widgets/BackOffice', @d2, 'Vendas.trdx', 880002)",
                    new { d1 = "Produtos " + mark, d2 = "Vendas " + mark });
                try
                {
                    // Fetched again after the inserts so that the menu is built from the new rows.
                    var body = Site.GetString("Widgets/BackOffice");

                    // A group renders as a disabled level-2 item, and its reports nest as level-3
                    // items in a k-group list. The report link HTML-encodes & as &amp; and
                    // URL-encodes the space in the text as %20.
                    AssertContainsAll(body,
                        "id=\"produtos_filter-item-0\"", "<label>Resposta</label><input data-role=\"combobox\"", "placeholder=\"Procurar\"",
                        "id=\"produtos_grid\"", "\"format\":\"{0:C2}\"",
                        "id=\"visor_grid-ajax_grid\"", "id='turmas_container' class='widget-multiselect-checkbox",
                        "id=\"startWeek\"", "id=\"periodo_type-between-dates_start\"",
                        "id=\"ficha_ajax-form\"", "id=\"formulario\"", "data-ajax-failure=\"falhou\"", "data-ajax-mode=\"after\"", "id=\"janela_context-menu\"", "<p>Menu do bloco</p>",
                        "class=\"find-content\"", "data-role=\"window\" id=\"popup\"", "id=\"grupos_dst_grid\"",
                        "data-widget-viewurl=\"/Widgets/Touch\"", "templateId:'vista-spa'", "data-content-url=\"/Widgets/Touch\"",
                        "id=\"spa\"", "id=\"documento_grid-ajax_grid\"", "btnRGPD",
                        "Listagens " + mark, "Mapas " + mark,
                        "class=\"k-item k-state-disabled\" data-item-command=\"\" data-level=\"2\" data-onclick=\"\" data-page-title=\"Listagens " + mark,
                        "Listagens " + mark + "</span><ul class=\"k-group\"><li class=\"k-item\" data-level=\"3\" data-page-title=\"Produtos " + mark,
                        "href=\"/GestorReportViewer/ReportByName/2?name=Produtos.trdx&amp;text=Produtos%20" + mark,
                        "Vendas " + mark);
                }
                finally
                {
                    // Runs even when an assertion fails. The reports are removed before the groups
                    // they reference.
                    db.Execute("DELETE FROM widgets_relatorio WHERE refReportGroup IN (880001, 880002)");
                    db.Execute("DELETE FROM widgets_grupo_relatorio WHERE ID IN (880001, 880002)");
                }
            }
        }

        [Fact]
        public void NotificationList_ReadsFromTheActionAndControllerItsCallerNames()
        {
            var body = Site.GetString("Widgets/Notifications");

            // The notification grid reads from /Notificacoes/Ler and sorts by Name ascending from
            // the start.
            AssertContainsAll(body, "id=\"grid-notification\"", "data-field=\"FileName\"",
                "\"url\":\"/Notificacoes/Ler\"", "\"sort\":[{\"field\":\"Name\",\"dir\":\"asc\"}]", "\"dataBound\":notificacoesCarregadas");

            SitePost.FormString("Notificacoes/Ler"); // the example application creates its table
            var mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new DtContext())
            {
                // Rows go in as Carla, Ana, Bruno. An ascending result therefore shows the sort
                // was applied, not the insertion order. Group is back-quoted because GROUP is a
                // reserved word in MySQL.
                db.Execute("INSERT INTO loja_notificacao (FileName, `Group`, Name) VALUES ('c.xml', @g, 'Carla'), ('a.xml', @g, 'Ana'), ('b.xml', @g, 'Bruno')", new { g = mark });
                try
                {
                    // Filtering on the mark keeps rows from other runs out of the result.
                    var rows = JObject.Parse(SitePost.FormString("Notificacoes/Ler", "sort", "Name-asc", "page", "1", "pageSize", "25", "filter", "Group~eq~'" + mark + "'"))["Data"];
                    Assert.Equal(new[] { "Ana", "Bruno", "Carla" }, rows.Select(r => (string)r["Name"]));
                }
                finally
                {
                    // Removes only the rows carrying this run's mark.
                    db.Execute("DELETE FROM loja_notificacao WHERE `Group` = @g", new { g = mark });
                }
            }
        }

        [Fact]
        public void NavigationControls_Render()
        {
            var body = Site.GetString("Widgets/Navigation");

            // The calendar events and dates are checked as literal JSON and script text written
            // from the page's model.
            AssertContainsAll(body,
                "<ul data-role=\"panelbar\" id=\"menu-contexto\">", "href=\"/Alunos/Create\"", "data-onclick=\"abrirAjuda()\"",
                "<ul data-role=\"menu\" id=\"menu-topo\">", "onclick=\"abrirAjuda()\"",
                "<div class=\"mainleft\">", "id=\"togglemenuleft\"",
                "$('#migalhas').quabelorBreadCrumb({homeLink: '/Widgets/Navigation'});",
                "id='destinatarios' class='selecionar-destinatario-container'", "id=\"destinatariosAnosDropDownList\"",
                "parentViewModelPropertyName: 'Destinatarios'",
                "$(\"#calendario\").fullCalendar({", "events:[{\"id\":1,\"start\":\"2024-03-05\"", "defaultDate: '2024-03-04'",
                "[\"2024-03-08\"].indexOf(", "quabelor.executeFunctionByName('diaIndisponivel',null,arg)", "hiddenDays: [0]",
                "<div class='parent-btn-1'><a class=\"k-button \" data-ajax-url=\"/Widgets/Touch\"",
                "data-itemId=\"grelha\"", "<a href=\"/Widgets/Touch\" class='k-button '>Início</a>");
        }

        [Fact]
        public void TypedFormHelpers_RenderTheModel()
        {
            var body = Site.GetString("Widgets/Forms");

            // The field marked required has its label followed by an asterisk. The same Nome field
            // also appears once more with the disabled attribute.
            AssertContainsAll(body,
                "<label for=\"Nome\">Nome</label> *", "id=\"Nome\" name=\"Nome\" type=\"text\" value=\"Ana\"",
                "id=\"Activo\" name=\"Activo\" type=\"checkbox\" value=\"true\"",
                "id=\"Extra\"", "value=\"texto\"", "title=\"Nome\" class=\"icon-param-tooltip\"", "href=\"/Widgets/Index\"", "value=\"A1\"",
                "disabled=\"disabled\" id=\"Nome\"", "id=\"codigo\"", "id=\"editar-descricao\"",
                "data-role=\"editor\" id=\"Descricao\"", "data-role=\"dropdownlist\" id=\"Resposta\" name=\"Resposta\" value=\"Sim\"",
                "id=\"linhas\"", ">Novo</a>", "k-grid-delete",
                "id=\"refGrupo\" name=\"refGrupo\" type=\"hidden\" value=\"7\"",
                "accept=\".csv\" multiple", "saveUrl: '/Widgets/Upload'",
                "id='Ficha_btn'", "url: '/Widgets/DadosPessoais/0'");
        }

        [Fact]
        public void GridColumnExtensions_FormatTheColumns()
        {
            var body = Site.GetString("Widgets/GridColumns");

            // A nullable choice column gets a [Nenhum] entry with an empty value, and a plain one
            // does not. Percentages are divided by 100 before the p formats. The nested property
            // Primeiro.Nome keeps the dotted name but gets the id Primeiro_Nome.
            AssertContainsAll(body,
                "{\"field\":\"Escolha\",\"values\":[{\"text\":\"[Nenhum]\",\"value\":\"\"},{\"text\":\"Não\",\"value\":\"0\"},{\"text\":\"Sim\",\"value\":\"1\"}]}",
                "{\"field\":\"Resposta\",\"values\":[{\"text\":\"Não\",\"value\":\"0\"},{\"text\":\"Sim\",\"value\":\"1\"}]}",
                "<input disabled type='checkbox' class='k-checkbox' data-column-field='Activo'",
                "\"format\":\"{0:C2}\"", "\"format\":\"{0:N3}\"", "<label class='k-checkbox-label' for='Activo'>",
                "\"format\":\"{0:dd-MM-yyyy}\"", "\"format\":\"{0:dd-MM-yyyy HH:mm}\"", "\"format\":\"{0:dd-MM-yyyy HH:mm:ss}\"",
                "\"format\":\"{0:HH:mm}\"", "\"format\":\"{0:HH:mm:ss}\"", "quabelor.decimalToHexString(Cor)",
                "kendo.format('{0:p2}', Percentagem/ 100)", "kendo.format('{0:p0}', Percentagem/ 100)",
                "<table id=\"tabela\"><tr><td>Primeiro_Nome</td></tr></table>",
                "id=\"Primeiro_Nome\" name=\"Primeiro.Nome\" type=\"text\" value=\"Produto 1\"");
        }

        [Fact]
        public void RenderViewToStringWithoutContext_RendersOnAThreadWithNoRequest()
        {
            // The view is rendered on a thread with no request, and its output is embedded in this
            // page.
            var body = Site.GetString("Widgets/RenderOutside");

            AssertContainsAll(body, "<div class=\"rendered-outside\" data-session=\"id\">",
                "<span class=\"bold\">Fora do pedido</span>", "<img src=\"/Content/foto.png\" height=\"80\" />");
        }

        /// <summary>
        /// Each case names a control rendered without a required option and the start of the
        /// message it must report.
        /// </summary>
        [Theory]
        [InlineData("GridAjax", "CrudOperations: GridAjax ModelId not configured")]
        [InlineData("GroupEditor", "GroupEditor options.ColumnsToFilterInfo")]
        [InlineData("DashBoard", "DashBoard: GetSavedStateActionName not configured")]
        [InlineData("ItemViewerContainer", "ItemViewer: ModelIdName not configured")]
        [InlineData("DocumentsItemsGridEditor", "DocumentsItemsGridEditor RecalculateLineAction not configured")]
        [InlineData("SelectReceiver", "SelectReceiver options")]
        public void MissingRequiredOption_ThrowsCInvalideArgumentException(string control, string message)
        {
            // Site.Get is used because a failing status is expected here.
            var response = Site.Get("Widgets/MissingOption?control=" + control);
            var body = response.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("CInvalideArgumentException", body);
            Assert.Contains(message, body);
        }
    }
}

#pragma warning disable 1591
namespace QuabeLor.Example.Widgets.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Types;
    using QuabeLor.Example.Widgets;
    using QuabeLor.Pages.DynamicForms;
    using QuabeLor.Pages.Enums;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.ViewModels;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/BackOffice.cshtml")]
    public class BackOffice : System.Web.Mvc.WebViewPage<WidgetRow>
    {
        public BackOffice()
        {
        }
        public override void Execute()
        {
            ViewBag.Title = "Back-office";
            var micro = Html.Micro();
            Func<GridAjaxViewModel<WidgetRow>> grelha = () => new GridAjaxViewModel<WidgetRow>
            {
                ModelId = "ID",
                IsReadOnly = true,
                Columns = c => { c.Bound(r => r.Nome); c.Currency(r => r.Preco); },
                CRUDOperationsDesc = new CRUDOperationsDescriptor { DefaultController = "Widgets", ReadAction = "Rows" },
                FilterItens = new GridAjaxFilterItemBuilder()
                    .AddItem(WidgetType.CheckBox, "activo", "Activos")
                    .AddItem(WidgetType.ComboBox, "resposta", "Resposta", new List<NamedItem> { new NamedItem(1, "Sim"), new NamedItem(0, "Não") })
                    .AddItem(WidgetType.DatePicker, "desde", "Desde", dateDefaultValue: new DateTime(2024, 1, 1))
                    .AddItem(WidgetType.SearchBoxInFilterBar, "texto", "Procurar")
            };
            var menu = new MenuItemBuilder();
            menu.AddItem("Imprimir", "SemSeguranca", javaScriptCall: "imprimir()");
            var botoes = new QuabeLor.Pages.ViewModels.ButtonBuilder().Add("ficha-extra", "", "SemSeguranca", clickHandler: "extra", content: "Extra");

            Write(micro.GridAjax("produtos", grelha(), "layout"));
            Write(micro.GridViewerContainer("visor", new GridViewerContainerViewModel<WidgetRow> { Title = "Visor", GridOptions = grelha(), ContextMenuItems = menu }, "layout"));
            Write(micro.MultiselectCheckbox("turmas", new MultiselectCheckboxViewModel
            {
                IdFieldName = "ID", ReadController = "Widgets", ReadAction = "Turmas", Display = "Turmas", IdsToSelect = new List<long> { 1, 2 },
                Columns = new List<MultiSelectColumn> { new MultiSelectColumn("Name", FieldType.String, "Nome", "90%", true) }
            }, "layout"));
            Write(micro.WeekFilter("semana", "Semana", new DateFilterViewModel { Value = new DateTime(2024, 3, 4) }, "layout"));
            Write(micro.DateFilter("periodo", "Período", new DateFilterViewModel { Filter = "Data", isRange = true, Value = new DateTime(2024, 3, 4) }, "layout"));
            Write(micro.ItemViewerContainer("ficha", new ItemViewerContainerViewModel
            {
                Title = "Ficha", ModelIdName = "ID", UpdateControllerName = "Widgets", ShowRightMenu = true, Content = "<p>Conteúdo da ficha</p>", ExtraToolbarButtons = botoes
            }, "layout"));
            Write(micro.AjaxFormItemViewerWrapper("formulario", "Guardar", "Widgets", "<p>Campos</p>", new AjaxOptions { HttpMethod = "POST", InsertionMode = InsertionMode.InsertAfter, OnFailure = "falhou" }, "Gravar"));
            Write(micro.AjaxFormWindowWrapper("janela", "Guardar", "Widgets", "<p>Campos da janela</p>", new AjaxOptions { HttpMethod = "POST" }, "Gravar", menuItems: menu));
            Write(micro.BlockContainer("bloco", new BlockContainerViewModel { Title = "Bloco", Content = "<p>Conteúdo do bloco</p>", ShowRightMenu = true, RightMenuContent = "<p>Menu do bloco</p>" }));
            Write(micro.SearchableFormContent(new SearchableFormContentViewModel { PanelBarId = "painel-procura", Content = "<p>Texto a procurar</p>" }));
            Write(micro.PopupEditor("popup", new PopupEditorViewModel { Title = "Editar", Content = "<p>Campos do popup</p>", UpdateActionName = "Guardar", UpdateControllerName = "Widgets", SaveButtonText = "Gravar" }, "layout"));
            Write(micro.GroupEditor("grupos", new GroupEditorViewModel<WidgetRow>
            {
                Columns = c => c.Bound(r => r.Nome), ReadController = "Widgets", SourceReadAction = "Rows", RenderFilter = true, FilterDropDownModelLabel = "Nome",
                ColumnsToFilterInfo = new List<CTuple<string, string>> { new CTuple<string, string> { Value1 = "Nome", Value2 = "Nome" } }
            }));
            Write(micro.DashBoard("painel", new DashBoardViewModel
            {
                GetSavedStateActionName = "Estado", GetSavedStateControllerName = "Widgets", DashBoardProfileIdToEdit = 1,
                Items = new DashBoardItemBuilder().Add("w1", "Vendas", "/Widgets/Touch", 1, "SemSeguranca", shownByDefault: true)
            }));
            Write(micro.SPAViewInit("vista-spa", "primeiraVez", renderScriptTag: true));
            Write(micro.TabSriptPage(new TabPageConfig { TabId = "separador", Title = "Separador", ContentUrl = "/Widgets/Touch" }));
            Write(micro.SPAAjaxFormWrapper("spa", new SPAAjaxFormWrapperViewModel { SubmitActionName = "Guardar", SubmitControllerName = "Widgets", FormContent = "<p>Campos SPA</p>", SaveButtonText = "Gravar", SpaRouterObject = "router" }));
            Write(micro.DocumentsItemsGridEditor("documento", new DocumentItemsGridEditorViewModel<WidgetRow>
            {
                ModelId = "ID", RecalculateLineAction = "Recalcular", Columns = c => { c.Bound(r => r.Nome); c.Bound(r => r.Preco); },
                CRUDOperationsDesc = new CRUDOperationsDescriptor { DefaultController = "Widgets" }
            }, "layout"));
            WriteLiteral("<button type=\"button\" class=\"");
            Write(micro.GetCssBtnRGPD(true));
            WriteLiteral("\">");
            Write(micro.GetContentBtnRGPD());
            WriteLiteral("</button>");
        }
    }
}
#pragma warning restore 1591

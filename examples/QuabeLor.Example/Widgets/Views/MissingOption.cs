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
    using QuabeLor.Pages.HtmlHelpers.FullCalendar.Helper;
    using QuabeLor.Pages.ViewModels;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/MissingOption.cshtml")]
    public class MissingOption : System.Web.Mvc.WebViewPage<string>
    {
        public MissingOption()
        {
        }
        public override void Execute()
        {
            var micro = Html.Micro();
            switch (Model)
            {
                case "GridAjax":
                    Write(micro.GridAjax("sem-id", new GridAjaxViewModel<WidgetRow> { IsReadOnly = true, Columns = c => c.Bound(r => r.Nome) }, "layout"));
                    break;
                case "GroupEditor":
                    Write(micro.GroupEditor("sem-filtros", new GroupEditorViewModel<WidgetRow> { Columns = c => c.Bound(r => r.Nome), FilterDropDownModelLabel = "Nome" }));
                    break;
                case "DashBoard":
                    Write(micro.DashBoard("sem-estado", new DashBoardViewModel { GetSavedStateControllerName = "Widgets", DashBoardProfileIdToEdit = 1 }));
                    break;
                case "ItemViewerContainer":
                    Write(micro.ItemViewerContainer("sem-chave", new ItemViewerContainerViewModel { Title = "Ficha" }, "layout"));
                    break;
                case "DocumentsItemsGridEditor":
                    Write(micro.DocumentsItemsGridEditor("sem-recalculo", new DocumentItemsGridEditorViewModel<WidgetRow> { ModelId = "ID" }, "layout"));
                    break;
                case "SelectReceiver":
                    Write(micro.SelectReceiver("sem-opcoes", null, "layout"));
                    break;
            }
        }
    }
}
#pragma warning restore 1591

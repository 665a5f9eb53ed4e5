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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/GridColumns.cshtml")]
    public class GridColumns : System.Web.Mvc.WebViewPage<WidgetColumnsPage>
    {
        public GridColumns()
        {
        }
        public override void Execute()
        {
            ViewBag.Title = "Colunas";
            Write(Html.Kendo().Grid(Model.Rows).Name("colunas").Columns(c =>
            {
                c.ForeignKey(r => r.Escolha);
                c.Enum(r => r.Resposta);
                c.CheckBox(r => r.Activo);
                c.Currency(r => r.Preco);
                c.DecimalNumber(r => r.Preco, 3);
                c.Boolean(r => r.Activo);
                c.Date(r => r.Data);
                c.DateTime(r => r.Data);
                c.DateTimeSeconds(r => r.Data);
                c.Time(r => r.Hora);
                c.TimeSeconds(r => r.Hora);
                c.Color(r => r.Cor);
                c.Percentage(r => r.Percentagem);
                c.PercentageInt(r => r.Percentagem);
            }));
            using (Html.BeginTable("tabela"))
            {
                WriteLiteral("<tr><td>");
                Write(Html.GetIdNameFor(m => m.Primeiro.Nome));
                WriteLiteral("</td></tr>");
            }
            Write(Html.PartialFor(m => m.Primeiro, "_Linha"));
        }
    }
}
#pragma warning restore 1591

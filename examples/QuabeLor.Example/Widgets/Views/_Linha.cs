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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/_Linha.cshtml")]
    public class _Linha : System.Web.Mvc.WebViewPage<WidgetRow>
    {
        public _Linha()
        {
        }
        public override void Execute()
        {
            Write(Html.TextBoxFor(m => m.Nome));
        }
    }
}
#pragma warning restore 1591

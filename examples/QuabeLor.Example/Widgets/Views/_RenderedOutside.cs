#pragma warning disable 1591
namespace QuabeLor.Example.Widgets.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using QuabeLor.Example.Widgets;
    using QuabeLor.Pages.DynamicForms;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.ViewModels;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Widgets/_RenderedOutside.cshtml")]
    public class _RenderedOutside : System.Web.Mvc.WebViewPage<UserPersonalDetailsViewModel>
    {
        public _RenderedOutside()
        {
        }
        public override void Execute()
        {
            Layout = null;
            WriteLiteral("<div class=\"rendered-outside\" data-session=\"");
            Write(Session.SessionID);
            WriteLiteral("\">");
            Write(Html.Micro().UserPersonalDetails(Model));
            WriteLiteral("</div>");
        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591
namespace QuabeLor.Pages.Views.Shared
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.ViewModels;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_NumericUpDown.cshtml")]
    public partial class _NumericUpDown : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _NumericUpDown()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div id=\"");
Write(ViewData["ContainerId"]);
WriteLiteral("\" class=\"quabelor-numeric-up-down\" style=\"width:");
Write(ViewData["ContainerWidth"]);
WriteLiteral(";\">\r\n    <button type=\"button\" class=\"k-button numeric-up-down-minus\">-</button>\r\n    <input type=\"text\" class=\"k-textbox numeric-up-down-value\" value=\"");
Write(ViewData["StartValue"]);
WriteLiteral("\" data-min=\"");
Write(ViewData["MinValue"]);
WriteLiteral("\" data-max=\"");
Write(ViewData["MaxValue"]);
WriteLiteral("\" />\r\n    <button type=\"button\" class=\"k-button numeric-up-down-plus\">+</button>\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591

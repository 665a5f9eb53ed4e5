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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_TabPage.cshtml")]
    public partial class _TabPage : System.Web.Mvc.WebViewPage<TabPageConfig>
    {
        public _TabPage()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div id=\"");
Write(Model.TabId);
WriteLiteral("\" class=\"tab-script-page\" data-title=\"");
Write(Model.Title);
WriteLiteral("\" data-content-url=\"");
Write(Model.ContentUrl);
WriteLiteral("\"></div>\r\n<script type=\"text/javascript\">$(function(){$('#");
Write(Model.TabId);
WriteLiteral("').load('");
Write(Html.Raw(HttpUtility.JavaScriptStringEncode(Model.ContentUrl)));
WriteLiteral("');});</script>\r\n");
        }
    }
}
#pragma warning restore 1591

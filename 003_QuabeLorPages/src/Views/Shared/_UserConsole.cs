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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_UserConsole.cshtml")]
    public partial class _UserConsole : System.Web.Mvc.WebViewPage<UserConsoleViewModel>
    {
        public _UserConsole()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div id=\"");
Write(Model.ContainerId);
WriteLiteral("\" class=\"quabelor-user-console\" style=\"width:");
Write(Model.Width);
WriteLiteral(";\">\r\n");
if (Model.InfoPanel != null) {
Write(Html.Partial("_UserPersonalDetails", Model.InfoPanel));
}
WriteLiteral("\r\n    <div class=\"user-console-extra-info\">");
Write(Html.Raw(Model.ExtraInfo));
WriteLiteral("</div>\r\n");
if (Model.ButtonList != null) {
Write(Html.Micro().ButtonList(Model.ButtonList));
}
WriteLiteral("\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591

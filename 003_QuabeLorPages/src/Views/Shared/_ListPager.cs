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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_ListPager.cshtml")]
    public partial class _ListPager : System.Web.Mvc.WebViewPage<ListPagerOptionsViewModel>
    {
        public _ListPager()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div class=\"quabelor-list-pager\" data-list-id=\"");
Write(Model.ListId);
WriteLiteral("\">\r\n");
if (Model.DrawExtraButtons) {
WriteLiteral("    <button type=\"button\" class=\"k-button pager-first\"><span class=\"k-icon k-i-seek-n\"></span></button>\r\n");
}
WriteLiteral("    <button type=\"button\" class=\"k-button pager-previous\"><span class=\"k-icon k-i-arrow-n\"></span></button>\r\n");
if (Model.DrawInfo) {
WriteLiteral("    <span class=\"pager-info\"></span>\r\n");
}
WriteLiteral("    <button type=\"button\" class=\"k-button pager-next\"><span class=\"k-icon k-i-arrow-s\"></span></button>\r\n");
if (Model.DrawExtraButtons) {
WriteLiteral("    <button type=\"button\" class=\"k-button pager-last\"><span class=\"k-icon k-i-seek-s\"></span></button>\r\n");
}
WriteLiteral("</div>\r\n");
        }
    }
}
#pragma warning restore 1591

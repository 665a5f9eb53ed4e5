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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_SchedulerPager.cshtml")]
    public partial class _SchedulerPager : System.Web.Mvc.WebViewPage<SchedulerPagerOptionViewModel>
    {
        public _SchedulerPager()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div class=\"quabelor-scheduler-pager\" data-scheduler-id=\"");
Write(Model.SchedulerId);
WriteLiteral("\">\r\n    <button type=\"button\" class=\"k-button pager-previous\"><span class=\"k-icon k-i-arrow-n\"></span></button>\r\n");
if (Model.DrawExtraButtons) {
WriteLiteral("    <button type=\"button\" class=\"k-button pager-today\"><span class=\"k-icon k-i-calendar\"></span></button>\r\n");
}
if (Model.DrawInfo) {
WriteLiteral("    <span class=\"pager-info\"></span>\r\n");
}
WriteLiteral("    <button type=\"button\" class=\"k-button pager-next\"><span class=\"k-icon k-i-arrow-s\"></span></button>\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591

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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_OverflowContainerPager.cshtml")]
    public partial class _OverflowContainerPager : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _OverflowContainerPager()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div class=\"quabelor-overflow-container-pager\">\r\n    <button type=\"button\" class=\"k-button pager-up\"><span class=\"k-icon k-i-arrow-n\"></span></button>\r\n    <button type=\"button\" class=\"k-button pager-down\"><span class=\"k-icon k-i-arrow-s\"></span></button>\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591

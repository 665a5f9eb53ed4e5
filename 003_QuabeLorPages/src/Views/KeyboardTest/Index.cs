#pragma warning disable 1591
namespace QuabeLor.Pages.Views.KeyboardTest
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/KeyboardTest/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<dynamic>
    {
        public Index()
        {
        }
        public override void Execute()
        {
            ViewBag.Title = "Teclado";
            WriteLiteral("\r\n");
            Write(Html.Partial("_Keyboard"));
            WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591
namespace QuabeLor.Pages.Views.Shared
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_Layout.cshtml")]
    public class _Layout : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Layout()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n    <meta charset=\"utf-8\" />\r\n    <title>");
            Write(ViewBag.Title);
            WriteLiteral("</title>\r\n</head>\r\n<body>\r\n");
            Write(RenderBody());
            WriteLiteral("\r\n");
            Write(Html.Partial("_NumericKeypadTouch"));
            Write(Html.Partial("_CurrencyKeypadTouch"));
            Write(Html.Partial("_DialogsTemplates"));
            Write(RenderSection("scripts", required: false));
            WriteLiteral("\r\n</body>\r\n</html>\r\n");
        }
    }
}
#pragma warning restore 1591

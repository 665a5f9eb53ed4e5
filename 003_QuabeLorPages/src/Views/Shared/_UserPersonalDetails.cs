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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_UserPersonalDetails.cshtml")]
    public partial class _UserPersonalDetails : System.Web.Mvc.WebViewPage<UserPersonalDetailsViewModel>
    {
        public _UserPersonalDetails()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div class=\"user-personal-details\">\r\n    <div class=\"k-block photo-container float-left\">");
if (!string.IsNullOrEmpty(Model.ImageUrl)) {
WriteLiteral("<img src=\"");
Write(Url.Content(Model.ImageUrl));
WriteLiteral("\" height=\"80\" />");
}
WriteLiteral("</div>\r\n    <div class=\"info-container float-right\">\r\n        <table class=\"info-container-table\">\r\n            <tr>\r\n                <td><span class=\"bold\">");
Write(Model.Nome);
WriteLiteral("</span></td>\r\n                <td class=\"second-column\"><span class=\"bold\">");
Write(Model.Turma);
WriteLiteral("</span></td>\r\n            </tr>\r\n            <tr>\r\n                <td><span>");
Write(Model.Grupo);
WriteLiteral("</span></td>\r\n                <td class=\"second-column\"><span>");
Write(Model.Escalao);
WriteLiteral("</span></td>\r\n            </tr>\r\n            <tr class=\"last-line\">\r\n                <td><span class=\"bold\">");
Write(QuabeLorPages.Conta);
WriteLiteral(": </span><span>");
Write(Model.TipoDeConta);
WriteLiteral("</span></td>\r\n            </tr>\r\n            <tr>\r\n                <td><span class=\"bold\">");
Write(QuabeLorPages.Saldo);
WriteLiteral(": </span><span>");
Write(Model.Saldo);
WriteLiteral("</span></td>\r\n                <td class=\"second-column\">");
if (Model.ShowButtons) {
WriteLiteral("<img src=\"");
Write(Url.Content("~/Content/icons/mais_info.svg"));
WriteLiteral("\" height=\"20\" />");
}
WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n        <div class=\"clear\"></div>\r\n    </div>\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591
namespace QuabeLor.Example.Views.Produtos
{
    using System.Web.Mvc;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Produtos/_Preco.cshtml")]
    public class _Preco : System.Web.Mvc.WebViewPage<QuabeLor.Example.Produto>
    {
        public override void Execute()
        {
            WriteLiteral("<p class=\"preco\">");
            Write(Model.Preco.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            WriteLiteral("</p>");
        }
    }
}
#pragma warning restore 1591

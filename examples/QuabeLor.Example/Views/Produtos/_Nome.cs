#pragma warning disable 1591
namespace QuabeLor.Example.Views.Produtos
{
    using System.Web.Mvc;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Produtos/_Nome.cshtml")]
    public class _Nome : System.Web.Mvc.WebViewPage<QuabeLor.Example.Produto>
    {
        public override void Execute()
        {
            WriteLiteral("<h1>");
            Write(Model.Nome);
            WriteLiteral("</h1>");
        }
    }
}
#pragma warning restore 1591

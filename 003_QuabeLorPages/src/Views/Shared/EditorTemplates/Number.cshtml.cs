namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using Kendo.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Number.cshtml")]
    public partial class Number_ : System.Web.Mvc.WebViewPage<double?>
    {
        public Number_()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Shared\EditorTemplates\Number.cshtml"
  
    var s = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
    

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\Shared\EditorTemplates\Number.cshtml"
Write(Html.Kendo().NumericTextBoxFor(m => m)
        .HtmlAttributes(new { style = "width:100%" })
        .Enable(s));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

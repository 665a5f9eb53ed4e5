#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using QuabeLor.Pages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/StringDynamic.cshtml")]
    public partial class StringDynamic_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public StringDynamic_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n   \r\n\r\n\r\n\r\n");

Write(Html.TextBox(ViewData["Id"].ToString(), 
   ViewData["Value"] == null ? "" : ViewData["Value"].ToString()
   
   , new {
   tabindex = 1,
   @class =  "k-textbox"+" width" + 90 +"",
   name= ViewData["Name"] == null ? "" : ViewData["Name"].ToString(),
   id = ViewData["Id"].ToString()
   }));

WriteLiteral("\r\n<script>\r\n    $(\"#");

            
            #line 20 "..\..\Views\Shared\EditorTemplates\StringDynamic.cshtml"
          Write(ViewData["Id"].ToString());

            
            #line default
            #line hidden
WriteLiteral("\").change(function () {\r\n        $(\"#");

            
            #line 21 "..\..\Views\Shared\EditorTemplates\StringDynamic.cshtml"
          Write(ViewData["Id"].ToString());

            
            #line default
            #line hidden
WriteLiteral("\").attr(\"changed\", true);\r\n    })\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Boolean.cshtml")]
    public partial class Boolean_ : System.Web.Mvc.WebViewPage<bool?>
    {
        public Boolean_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n\r\n");

             
            
            #line 6 "..\..\Views\Shared\EditorTemplates\Boolean.cshtml"
            var enabled = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 10 "..\..\Views\Shared\EditorTemplates\Boolean.cshtml"
 string name=ExpressionHelper.GetExpressionText(ViewData.ModelMetadata.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 12 "..\..\Views\Shared\EditorTemplates\Boolean.cshtml"
 var checkboxWidget =   Html.Kendo().CheckBoxFor(m => m).HtmlAttributes(ViewData["htmlAttr"]).Label(name).Enable(enabled);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 14 "..\..\Views\Shared\EditorTemplates\Boolean.cshtml"
  if (ViewData["Value"] != null) {
    checkboxWidget.Checked(Convert.ToBoolean(ViewData["Value"]));
}

            
            #line default
            #line hidden

            
            #line 17 "..\..\Views\Shared\EditorTemplates\Boolean.cshtml"
  if (ViewData["ForceDisable"] != null && (bool)ViewData["ForceDisable"]) {
    checkboxWidget.Enable(false);
}

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 20 "..\..\Views\Shared\EditorTemplates\Boolean.cshtml"
Write(checkboxWidget);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

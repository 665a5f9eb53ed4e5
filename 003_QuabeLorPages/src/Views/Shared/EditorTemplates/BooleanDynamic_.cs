#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line hidden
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
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/BooleanDynamic.cshtml")]
    public class BooleanDynamic_ : System.Web.Mvc.WebViewPage<object>
    {
        public BooleanDynamic_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


WriteLiteral("\r\n\r\n");

            
            #line 6 "..\..\Views\Shared\EditorTemplates\BooleanDynamic.cshtml"
  
    var enabled = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
    var checkBox = Html.Kendo().CheckBox().Name(ViewData["Id"].ToString()).Checked(ViewData["Value"] != null && (bool)Convert.ChangeType(ViewData["Value"], typeof(bool))).HtmlAttributes(new { id = ViewData["Id"].ToString(), tabindex = 1, name = ViewData["Name"]==null ? "" : ViewData["Name"].ToString(), @class="width90 k-checkbox"}).Label(ViewData["Label"].ToString()).Enable(enabled);

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


            
            #line 10 "..\..\Views\Shared\EditorTemplates\BooleanDynamic.cshtml"
  
    if(ViewData["ForceDisable"] != null && (bool)ViewData["ForceDisable"]) {
        checkBox.Enable(false);
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


            
            #line 15 "..\..\Views\Shared\EditorTemplates\BooleanDynamic.cshtml"
Write(checkBox);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script>\r\n    $(\"#");


            
            #line 18 "..\..\Views\Shared\EditorTemplates\BooleanDynamic.cshtml"
        Write(ViewData["Id"].ToString());

            
            #line default
            #line hidden
WriteLiteral("\").change(function () {\r\n        $(\"#");


            
            #line 19 "..\..\Views\Shared\EditorTemplates\BooleanDynamic.cshtml"
           Write(ViewData["Id"].ToString());

            
            #line default
            #line hidden
WriteLiteral("\").attr(\"changed\", true);\r\n    })\r\n</script>");

        }
    }
}
#pragma warning restore 1591

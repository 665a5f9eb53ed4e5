#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line 1 "..\..\Views\Shared\EditorTemplates\Decimal.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\EditorTemplates\Decimal.cshtml"
    
    #line default
    #line hidden
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages;
    
    #line 3 "..\..\Views\Shared\EditorTemplates\Decimal.cshtml"
    using QuabeLor.Core.Utils;
    
    #line default
    #line hidden
    using MioResources = global::QuabeLor.Pages.Resources.QuabeLorPages;
    using Telerik.Reporting.Processing;
    using TRD = global::Telerik.Reporting.Diagram;
    using TRI = global::Telerik.Reporting.Interfaces;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Decimal.cshtml")]
    public class Decimal_ : System.Web.Mvc.WebViewPage<decimal?>
    {
        public Decimal_()
        {
        }
        public override void Execute()
        {
            
            #line 6 "..\..\Views\Shared\EditorTemplates\Decimal.cshtml"
      
        var enable = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
        
    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Views\Shared\EditorTemplates\Decimal.cshtml"
      
        decimal min = ViewData["min"] == null ? new decimal(-1, -1, -1, true, 0) : Convert.ToDecimal(ViewData["min"]);
        decimal max = ViewData["max"] == null ? new decimal(-1, -1, -1, false, 0) : Convert.ToDecimal(ViewData["max"]);
        int decimals = ViewData["decimals"] == null ? 0  : (int)ViewData["decimals"];
        decimal step = ViewData["step"] == null ? 1 : Convert.ToDecimal(ViewData["step"]);

        string format = ViewData["format"] == null ? "#" : Convert.ToString(ViewData["format"]);
    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 21 "..\..\Views\Shared\EditorTemplates\Decimal.cshtml"
Write(Html.Kendo().NumericTextBoxFor(m => m)
      .Format(format)
      .HtmlAttributes(ViewData["htmlAttr"])
      .Min(min)
      .Max(max)
      .Decimals(decimals)
      .Step(step)
    .Enable(enable)
);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

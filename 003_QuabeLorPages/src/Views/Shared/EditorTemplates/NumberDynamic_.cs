#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line hidden
    using System;
    using System.Linq;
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/NumberDynamic.cshtml")]
    public class NumberDynamic_ : System.Web.Mvc.WebViewPage<object>
    {
        public NumberDynamic_()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Shared\EditorTemplates\NumberDynamic.cshtml"
  
    int min = ViewData["min"] == null ? int.MinValue : (int)ViewData["min"];

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 6 "..\..\Views\Shared\EditorTemplates\NumberDynamic.cshtml"
Write(Html.Kendo().IntegerTextBox().Name(ViewData["Id"].ToString()).Decimals(0).HtmlAttributes(new { tabindex = 1, name = ViewData["Name"]==null ? "" : ViewData["Name"].ToString(), @class="width90"}).Value(ViewData["Value"] == null ? (int?)null : (int)Convert.ChangeType(ViewData["Value"], typeof(int))).Max(int.MaxValue).Min(min).Events(ev => ev.Change("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591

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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CurrencyDynamic.cshtml")]
    public class CurrencyDynamic_ : System.Web.Mvc.WebViewPage<object>
    {
        public CurrencyDynamic_()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Shared\EditorTemplates\CurrencyDynamic.cshtml"
  
    decimal min = default(decimal);

            
            #line default
            #line hidden

            
            #line 4 "..\..\Views\Shared\EditorTemplates\CurrencyDynamic.cshtml"
           Write(Html.Kendo().CurrencyTextBox().HtmlAttributes(new { tabindex = 1, @name = ViewData["Name"]==null ? "" : ViewData["Name"].ToString(), @class= "width90" }).Name(ViewData["Id"].ToString()).Min(min).Value(ViewData["Value"] == null ? (decimal?)null : (decimal)Convert.ChangeType(ViewData["Value"], typeof(decimal))).Max(decimal.MaxValue).Events(ev => ev.Change("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}")));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

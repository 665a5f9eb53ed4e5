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
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// One used for Int64 and Nullable&lt;long&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Int64.cshtml")]
    public partial class Int64_ : System.Web.Mvc.WebViewPage<System.Nullable<long>>
    {
        public Int64_()
        {
        }
        /// <summary>Executes the view.</summary>
        /// <remarks>Only executes the view. For view initialization, see <see cref="M:System.Web.Mvc.WebViewPage.InitHelpers" />.</remarks>
        public override void Execute()
        {

            
            #line 7 "..\..\Views\Shared\EditorTemplates\Int64.cshtml"
  
    var enableEdit = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && ((object)ViewData["ForceEnable"] == null || (bool)(object)ViewData["ForceEnable"]);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 11 "..\..\Views\Shared\EditorTemplates\Int64.cshtml"
  
    long min = ViewData["min"] == null ? long.MinValue : (long)ViewData["min"];
    long max = ViewData["max"] == null ? long.MaxValue : (long)ViewData["max"];

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 16 "..\..\Views\Shared\EditorTemplates\Int64.cshtml"
Write(Html.Kendo().NumericTextBoxFor(m => m).Format("#").HtmlAttributes(ViewData["htmlAttr"]).Min(min).Max(max).Decimals(0).Enable(enableEdit));

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591

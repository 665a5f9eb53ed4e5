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
    /// One used for Integer, Int32, and Nullable&lt;int&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Integer.cshtml")]
    public partial class Integer_ : System.Web.Mvc.WebViewPage<System.Nullable<int>>
    {
        public Integer_()
        {
        }
        /// <summary>Executes the view.</summary>
        /// <remarks>Only executes the view. For view initialization, see <see cref="M:System.Web.Mvc.WebViewPage.InitHelpers" />.</remarks>
        public override void Execute()
        {

            
            #line 7 "..\..\Views\Shared\EditorTemplates\Integer.cshtml"
  
    var enableEdit = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && ((object)ViewData["ForceEnable"] == null || (bool)(object)ViewData["ForceEnable"]);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 11 "..\..\Views\Shared\EditorTemplates\Integer.cshtml"
Write(Html.Kendo().IntegerTextBoxFor(m => m).HtmlAttributes(new { style = "width:100%" }).Min(int.MinValue).Max(int.MaxValue).Enable(enableEdit));

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591

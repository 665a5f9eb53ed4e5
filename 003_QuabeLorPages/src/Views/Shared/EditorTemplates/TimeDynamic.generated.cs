#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line 1 "..\..\Views\Shared\EditorTemplates\TimeDynamic.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\EditorTemplates\TimeDynamic.cshtml"
    
    #line default
    #line hidden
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
    using MioResources = global::QuabeLor.Pages.Resources.QuabeLorPages;
    using Telerik.Reporting.Processing;
    using TRD = global::Telerik.Reporting.Diagram;
    using TRI = global::Telerik.Reporting.Interfaces;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/TimeDynamic.cshtml")]
    public class TimeDynamic_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public TimeDynamic_()
        {
        }
        public override void Execute()
        {
            
            #line 10 "..\..\Views\Shared\EditorTemplates\TimeDynamic.cshtml"
Write(Html.Kendo().TimePicker()
			.HtmlAttributes(new { @tabindex = 1, @name = ViewData["Name"] == null ? "" : ViewData["Name"].ToString(), @class = "width90" })
			.Name(ViewData["Id"].ToString())
			.Value(QuabeLor.Core.Utils.Parser.Parse<TimeSpan>(@ViewData["Value"].ToString()))
			.Events(ev =>ev.Change("function(){ $('#" + @ViewData["Id"].ToString() + "').attr('changed',true);}" )));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line hidden
    using System;
    using System.Collections.Generic;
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
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Date.cshtml")]
    public class Date_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>>
    {
        public Date_()
        {
        }
        public override void Execute()
        {
            var enabled = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && ((ViewData["ForceEnable"] == null) || ((bool)ViewData["ForceEnable"]));
            var min = ViewData["Min"];
            var htmlAttr = ViewData["htmlAttr"];
            if (htmlAttr == null)
            {
                ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
            }
            IDictionary<string, object> attributes = (htmlAttr != null) ? htmlAttr.DictionaryFromAnonymousObject() : new System.Collections.Generic.Dictionary<string, object>();

            WriteLiteral("\r\n\r\n");

            Write(Html.Kendo().DatePickerFor(m => m).Min((min == null) ? new DateTime(1900, 1, 1) : ((DateTime)min)).HtmlAttributes(attributes).Enable(enabled));
        }
    }
}
#pragma warning restore 1591

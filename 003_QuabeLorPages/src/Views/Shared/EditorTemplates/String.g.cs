#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line 1 "..\..\Views\Shared\EditorTemplates\String.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\String.cshtml"
    using Kendo.Mvc.Extensions;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    
    #line 3 "..\..\Views\Shared\EditorTemplates\String.cshtml"
    using QuabeLor.Core.Extensions;
    
    #line default
    #line hidden
    using MioResources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/String.cshtml")]
    public class String_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public String_()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\EditorTemplates\String.cshtml"
  
    var enabled = ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null;
    var forceEnable = enabled && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
    object htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }
    IDictionary<string, object> htmlAttributes = htmlAttr != null ? htmlAttr.DictionaryFromAnonymousObject() : new Dictionary<string, object>();
    htmlAttributes.AppendInValue("class", " ", "k-textbox");
    if (ViewData["class"] != null)
    {
        htmlAttributes.AppendInValue("class", " ", ViewData["class"]);
    }

    if (!forceEnable)
    {
        htmlAttributes.AppendInValue("class", " ", "k-state-disabled");
        htmlAttributes.Add("disabled", "disabled");
    }

            
            #line default
            #line hidden
WriteLiteral(" \r\n\r\n");

            
            #line 20 "..\..\Views\Shared\EditorTemplates\String.cshtml"
Write(Html.TextBoxFor<dynamic, dynamic>(model => model, htmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591

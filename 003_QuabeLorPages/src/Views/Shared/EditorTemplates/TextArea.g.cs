#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line 1 "..\..\Views\Shared\EditorTemplates\TextArea.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Extensions;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using MioResources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/TextArea.cshtml")]
    public class TextArea_ : System.Web.Mvc.WebViewPage<string>
    {
        public TextArea_()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\EditorTemplates\TextArea.cshtml"
  
    var enabled = ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null;
    var forceEnable = enabled && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
    object htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }
    IDictionary<string, object> htmlAttributes = htmlAttr != null ? htmlAttr.DictionaryFromAnonymousObject() : new Dictionary<string, object>();
    htmlAttributes.AppendInValue("class", " ", "k-textbox");

    if (!forceEnable)
    {
        htmlAttributes.AppendInValue("class", " ", "k-state-disabled");
        htmlAttributes.Add("disabled", "disabled");
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Views\Shared\EditorTemplates\TextArea.cshtml"
Write(Html.TextAreaFor(model => model, htmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Kendo.Mvc.Extensions;
    using QuabeLor.Core.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Password.cshtml")]
    public partial class Password_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public Password_()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Shared\EditorTemplates\Password.cshtml"
  
    var s = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
    object htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }
    IDictionary<string, object> atts = htmlAttr != null ? htmlAttr.DictionaryFromAnonymousObject() : new Dictionary<string, object>();
    atts.AppendInValue("class", " ", "k-textbox");
    atts.Add("type", "password");
    if(!s)
    {
        atts.AppendInValue("class", " ", "k-state-disabled");
        atts.Add("disabled","disabled");
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 19 "..\..\Views\Shared\EditorTemplates\Password.cshtml"
Write(Html.TextBoxFor(model => model, atts));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591

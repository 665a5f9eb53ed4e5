namespace QuabeLor.Pages.Views.Shared.EditorTemplates {
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CodigoPostal.cshtml")]
    public class CodigoPostal_ : System.Web.Mvc.WebViewPage<string> {
        public CodigoPostal_() {
        }
        public override void Execute() {
            
            #line 2 "..\..\Views\Shared\EditorTemplates\CodigoPostal.cshtml"

    var disabled = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null)
        && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
    var htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    IDictionary<string, object> dic = htmlAttr == null ? new Dictionary<string, object>() : htmlAttr.DictionaryFromAnonymousObject();

#line default
#line hidden
WriteLiteral("\r\n\r\n");


#line 16 "..\..\Views\Shared\EditorTemplates\CodigoPostal.cshtml"
Write(Html.Kendo().MaskedTextBoxFor(m=> m).Mask("0000-000").HtmlAttributes(dic).Enable(disabled));

#line default
#line hidden
}
    }
}
#pragma warning restore 1591

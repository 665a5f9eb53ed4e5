#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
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
    #line 2 "..\..\Views\Shared\EditorTemplates\Time.cshtml"
    using QuabeLor.Core.Extensions
    #line default
    #line hidden
    ;
    #line 1 "..\..\Views\Shared\EditorTemplates\Time.cshtml"
    using QuabeLor.Pages
    #line default
    #line hidden
    ;
    
    #line 1 "..\..\Views\Shared\EditorTemplates\Time.cshtml"
    using QuabeLor.Pages.Resources
    
    #line default
    #line hidden
    ;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Time.cshtml")]
    public class Time_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>>
    {
#line hidden


public override void Execute()
{



#line 3 "..\..\Views\Shared\EditorTemplates\Time.cshtml"
  
    dynamic canEdit = false;
    canEdit = ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null;
    canEdit = canEdit && (ViewData["ForceEnable"] == null || (bool) ViewData["ForceEnable"]);

#line default
#line hidden

#line 8 "..\..\Views\Shared\EditorTemplates\Time.cshtml"

object htmlAttr = ViewData["htmlAttr"];
if (htmlAttr == null) {
    ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
}

var htmlAttrDict = htmlAttr != null ? htmlAttr.DictionaryFromAnonymousObject() : new Dictionary<string, dynamic>();

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 17 "..\..\Views\Shared\EditorTemplates\Time.cshtml"
Write(Html.Kendo().TimePickerFor(m => m)
    .HtmlAttributes(htmlAttrDict)
    .Enable(canEdit));

#line default
#line hidden

}

}
}
#pragma warning restore 1591

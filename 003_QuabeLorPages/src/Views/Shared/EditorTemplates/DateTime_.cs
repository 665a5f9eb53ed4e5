#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using Kendo.Mvc.UI;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\DateTime.cshtml"
    using QuabeLor.Core.Extensions

    #line default
    #line hidden
    ;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DateTime.cshtml")]
    public class DateTime_ : System.Web.Mvc.WebViewPage<DateTime?>
    {
        public DateTime_()
        {
        }
        public override void Execute()
        {

            
            #line 5 "..\..\Views\Shared\EditorTemplates\DateTime.cshtml"
  
    var enabled = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);
    var min = ViewData["Min"];
    
    var htmlAttr = ViewData["htmlAttr"]; //Cheap fix
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }
    
    var htmlAttributes = htmlAttr == null ?new Dictionary<string,object>() :  DictionaryExtensions.DictionaryFromAnonymousObject(htmlAttr);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 22 "..\..\Views\Shared\EditorTemplates\DateTime.cshtml"
Write(Html.Kendo().DateTimePickerFor(m => m)
    .Min(min == null ? new DateTime(1900, 1, 1) : (DateTime)min)
    .HtmlAttributes(htmlAttributes)
    .Enable(enabled));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

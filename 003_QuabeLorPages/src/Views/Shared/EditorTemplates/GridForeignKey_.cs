namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using Kendo.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/GridForeignKey.cshtml")]
    public partial class GridForeignKey_ : System.Web.Mvc.WebViewPage<object>
    {
        public GridForeignKey_()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Shared\EditorTemplates\GridForeignKey.cshtml"
  
    var editable = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 9 "..\..\Views\Shared\EditorTemplates\GridForeignKey.cshtml"
    
        var htmlAttr = ViewData["htmlAttr"];
        if (htmlAttr == null)
        {
            ((Dictionary<string, object>)(ViewData.ModelMetadata.AdditionalValues)).TryGetValue("HtmlAttributes", out htmlAttr);
        }

            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\Shared\EditorTemplates\GridForeignKey.cshtml"
Write(Html.Kendo().DropDownListFor(m => m).BindTo((SelectList)ViewData[$"{ViewData.TemplateInfo.GetFullHtmlFieldName("")}_Data"]).Enable(editable).ValuePrimitive(true).HtmlAttributes(htmlAttr));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

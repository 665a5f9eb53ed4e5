#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line 4 "../../Views/Shared/EditorTemplates/ComboBoxAjax.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    #line 3 "../../Views/Shared/EditorTemplates/ComboBoxAjax.cshtml"
    using QuabeLor.Core.Extensions;

    #line default
    #line hidden
    #line 2 "../../Views/Shared/EditorTemplates/ComboBoxAjax.cshtml"
    using QuabeLor.Pages.Resources;

    #line default
    #line hidden
    using System;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ComboBoxAjax.cshtml")]
    public class ComboBoxAjax_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public ComboBoxAjax_()
        {
        }
        public override void Execute()
        {

            
            #line 6 "../../Views/Shared/EditorTemplates/ComboBoxAjax.cshtml"
object readAction;
object readController;
object readDataHandlerCallback;


            
            #line default
            #line hidden
            
            #line 9 "../../Views/Shared/EditorTemplates/ComboBoxAjax.cshtml"
var canEdit = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null)
    && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 14 "../../Views/Shared/EditorTemplates/ComboBoxAjax.cshtml"
 var htmlAttr = ViewData["htmlAttr"];
if (htmlAttr == null) { ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr); }

var tmpHtmlAttributes = htmlAttr.DictionaryFromAnonymousObject();
tmpHtmlAttributes.Add("data-value-primitive", "false");

object placeholder;
if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("Placeholder", out placeholder))
{

placeholder=QuabeLorPages.Seleccionar+"...";

}

if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadAction", out readAction))
{
    throw new Exception("ComboBoxAjax.cshtml -> ReadAction not defined");
}
if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadController", out readController))
{
    throw new Exception("ComboBoxAjax.cshtml -> ReadController not defined");
}
if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadDataHandlerCallback", out readDataHandlerCallback))
{
}

            
            #line default
            #line hidden
            
            #line 41 "../../Views/Shared/EditorTemplates/ComboBoxAjax.cshtml"
Write(Html.Kendo().ComboBoxFor(m => m)
            .DataValueField("ID")
            .DataTextField("Name")
            .DataSource(ds => ds.Read(read =>
                {
                    read.Action((string)readAction, (string)readController);
                    if (!string.IsNullOrEmpty((string)readDataHandlerCallback))
                    {
                        read.Data((string)readDataHandlerCallback);
                    }
                }))
            .HtmlAttributes(tmpHtmlAttributes)
            .Suggest(true)
            .HighlightFirst(true)
            .Filter("contains")
            .Placeholder(placeholder.ToString())
            .Text(placeholder.ToString())
            .ValuePrimitive(false)
            .Enable(canEdit));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

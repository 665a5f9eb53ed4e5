#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line hidden
    using System;
    using System.Xml.Linq;
    using System.Web.Helpers;
    using System.Net.Http;
    using System.Web;
    using System.Web.Http;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using QuabeLor.Pages;
    using QuabeLor.Pages.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/MultiSelectAjax.cshtml")]
    public partial class MultiSelectAjax_ : System.Web.Mvc.WebViewPage<object>
    {
        public MultiSelectAjax_()
        {
        }
        public override void Execute()
        {

#line hidden

#line 3 "..\..\Views\Shared\EditorTemplates\MultiSelectAjax.cshtml"
 
    var enable = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && ((ViewData["ForceEnable"] == null) || ((bool)ViewData["ForceEnable"]));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

#line 9 "..\..\Views\Shared\EditorTemplates\MultiSelectAjax.cshtml"
  
    var htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }

    var data = QuabeLor.Core.Extensions.DictionaryExtensions.DictionaryFromAnonymousObject(htmlAttr);
    data.Add("data-value-primitive", "true");

    if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("Placeholder", out var placeholder))
    {
        placeholder = QuabeLorPages.Seleccionar + "...";
    }
    
    if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadAction", out var readAction))
    {
        throw new Exception("ComboBoxAjax.cshtml -> ReadAction not defined");
    }

    if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadController", out var readController))
    {
        throw new Exception("ComboBoxAjax.cshtml -> ReadController not defined");
    }

    if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadDataHandlerCallback", out var readDataHandlerCallback))
    {
    }

#line default
#line hidden
#line 32 "..\..\Views\Shared\EditorTemplates\MultiSelectAjax.cshtml"
Write(Html.Kendo().MultiSelectFor(m => m)
  .DataValueField("ID")
  .DataTextField("Name")
  .DataSource(ds =>
  {
      ds.Read(read =>
      {
          read.Action((string)readAction, (string)readController);
          if (!string.IsNullOrEmpty((string)readDataHandlerCallback))
          {
              read.Data((string)readDataHandlerCallback);
          }
      });
  })
  .AutoBind(true)
  .HtmlAttributes(data)
 .Enable(enable)
);

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591

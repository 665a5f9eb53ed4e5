namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\..\..\..\MicroIO.Pages\Views\Shared\EditorTemplates\AutoComplete.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 2 "..\..\..\..\..\MicroIO.Pages\Views\Shared\EditorTemplates\AutoComplete.cshtml"
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.UI;
    using System.Web.WebPages.Html;
    using System.Web.Security;
    using System.ComponentModel.DataAnnotations;
    using System.Web;
    
    using QuabeLor.Pages;
    
    using QuabeLor.Core.Extensions;
    
    
    
    
    using QuabeLor.Pages.Resources;
    
    
    using QuabeLor.Pages.Controllers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/AutoComplete.cshtml")]
    public class AutoComplete_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public AutoComplete_()
        {
        }
        public override void Execute()
        {



WriteLiteral("\r\n");


WriteLiteral("\r\n");

            
            #line 5 "..\..\..\..\..\MicroIO.Pages\Views\Shared\EditorTemplates\AutoComplete.cshtml"
 
                var htmlAttr = ViewData["htmlAttr"];
            if (htmlAttr == null)
            {
                ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
            }
            var htmlAttributes = htmlAttr.DictionaryFromAnonymousObject();
            htmlAttributes.Add("data-value-primitive", "true");

            object placeholder;
            if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("Placeholder", out placeholder))
            {
                placeholder = QuabeLorPages.Seleccionar + "...";
            }
            object readAction;
            if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadAction", out readAction))
            {
                throw new Exception("ComboBoxAjax.cshtml -> ReadAction not defined");
            }

            object readController;
            if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadController", out readController))
            {
                throw new Exception("ComboBoxAjax.cshtml -> ReadController not defined");
            }

            object readDataHandlerCallback;
            if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadDataHandlerCallback", out readDataHandlerCallback))
            {
            }

            #line default
            #line hidden
            
            #line 34 "..\..\..\..\..\MicroIO.Pages\Views\Shared\EditorTemplates\AutoComplete.cshtml"
Write((Html.Kendo().ComboBoxFor(m => m)
    .DataValueField("ID")                               
    .DataTextField("Name")
 
              .DataSource(ds => ds.Read(read =>
              {
                  read.Action((string)readAction, (string)readController);

                  if (!String.IsNullOrEmpty((string)readDataHandlerCallback))
                  {
                      read.Data((string)readDataHandlerCallback);
                  }
              }))
 
            

            .HtmlAttributes(htmlAttributes)
            .Suggest(true)
            .HighlightFirst(true)   
            .Placeholder(placeholder.ToString())
            .Text(placeholder.ToString())
            .Enable((ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]))));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\DropDownListCascade.cshtml"
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DropDownListCascade.cshtml")]
    public class DropDownListCascade_ : System.Web.Mvc.WebViewPage<object>
    {
        public DropDownListCascade_()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Shared\EditorTemplates\DropDownListCascade.cshtml"
  
    string dependentPropertyName = ViewData.ModelMetadata.AdditionalValues["DependentPropertyName"] as string;
    string readAction = ViewData.ModelMetadata.AdditionalValues["ReadActionName"] as string;
    string readController = ViewData.ModelMetadata.AdditionalValues["ReadControllerName"] as string;
    object optionLabel;
    if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("OptionLabel", out optionLabel))
    {
        optionLabel = "[" + QuabeLor.Pages.Resources.QuabeLorPages.Nenhum + "]";
    }
    else
    {
        var ol = ViewData.ModelMetadata.AdditionalValues["OptionLabel"] as string;
        optionLabel = ol == "false" ? null : ol;
    }

    object htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }

    bool serverFilter = true;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function filter");

            
            #line 33 "..\..\Views\Shared\EditorTemplates\DropDownListCascade.cshtml"
                 Write(dependentPropertyName);

            
            #line default
            #line hidden
WriteLiteral("() {\r\n        return {\r\n            id: $(\"#");

            
            #line 35 "..\..\Views\Shared\EditorTemplates\DropDownListCascade.cshtml"
             Write(dependentPropertyName);

            
            #line default
            #line hidden
WriteLiteral("\").val()\r\n        };\r\n    }\r\n</script>\r\n");

            
            #line 39 "..\..\Views\Shared\EditorTemplates\DropDownListCascade.cshtml"



    var query = Html.Kendo()
    .DropDownListFor(model => model)
    .DataTextField("Name")
    .DataValueField("ID")
    .DataSource(source =>
    {
        source
        .Read(read =>
        {
            read.Action(readAction, readController).Data("filter" + dependentPropertyName);
        })
        .ServerFiltering(serverFilter);
    })
    .Enable(false)
    .AutoBind(false)
    .CascadeFrom(dependentPropertyName)
    .HtmlAttributes(htmlAttr);

    if (optionLabel != null)
    {
        query.OptionLabel(new { value = "", text = optionLabel.ToString() });
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 62 "..\..\Views\Shared\EditorTemplates\DropDownListCascade.cshtml"
Write(query);

            
            #line default
            #line hidden
        }
    }
}
namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages;
    using QuabeLor.Pages.Resources;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\Email.cshtml"
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Email.cshtml")]
    public class Email_ : System.Web.Mvc.WebViewPage<object>
    {
        public Email_()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Shared\EditorTemplates\Email.cshtml"
  
    var canEdit = ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null;
    var isEditable = canEdit && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);

    object htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }

    IDictionary<string, object> htmlAttributes = htmlAttr != null ? htmlAttr.DictionaryFromAnonymousObject() : new Dictionary<string, object>();

    object title = "";
    if (ViewData.ModelMetadata.AdditionalValues.TryGetValue("Title", out title))
    {
        if (title != null && !string.IsNullOrEmpty((string)title))
        {
            htmlAttributes.AppendInValue("title", " ", (string)title); //<Tooltip>
        }
    }

    htmlAttributes.AppendInValue("class", " ", "k-textbox");
    htmlAttributes.AppendInValue("type", " ", "email");

    if (!isEditable)
    {
        htmlAttributes.AppendInValue("class", " ", "k-state-disabled");
        htmlAttributes.Add("disabled", "disabled");
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 40 "..\..\Views\Shared\EditorTemplates\Email.cshtml"
Write(Html.TextBoxFor(model => model, htmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

        }
    }
}
#pragma warning restore 1591

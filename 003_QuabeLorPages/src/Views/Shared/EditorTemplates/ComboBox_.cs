namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 1 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    using Kendo.Mvc.UI;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    using System.ComponentModel.DataAnnotations;
    
    #line 3 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    using System.Reflection;
    
    #line 1 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    using QuabeLor.Core;
    
    #line 4 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    using QuabeLor.Core.Extensions;
    
    #line 5 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    using QuabeLor.Core.Types;
    
    #line 6 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    using QuabeLor.Pages.Resources;
    
    #line 7 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ComboBox.cshtml")]
    public class ComboBox_ : System.Web.Mvc.WebViewPage<object>
    {
        public ComboBox_()
        {
        }
        public override void Execute()
        {

            
            #line 11 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
            var canEdit = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]) && ( ViewData["ReadOnly"] == null || !(bool)ViewData["ReadOnly"]);
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script>\r\n    console.log(\"securityCanEdit:");

            
            #line 15 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
            Write(canEdit);
            
            #line default
            #line hidden
WriteLiteral(",");

            
            #line 15 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
            Write(ViewData["ReadOnly"] ?? "");
            
            #line default
            #line hidden
WriteLiteral("\")\r\n</script>\r\n");

            
            #line 17 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
  
    var type = ViewData.ModelMetadata.AdditionalValues["Type"] as Type;
    object htmlAttrCombo = ViewData["htmlAttr"];

    if (htmlAttrCombo == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttrCombo);
    }

    var htmlAttr = htmlAttrCombo.DictionaryFromAnonymousObject();
    htmlAttr.Add("data-value-primitive", "true");

    object placeholder;
    if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("Placeholder", out placeholder))
    {
        placeholder = QuabeLorPages.Seleccionar+"...";
    }

    object readAction;
    object readController;
    ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadAction", out readAction);
    ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadController", out readController);
    
    object readDataHandlerCallback;
    ViewData.ModelMetadata.AdditionalValues.TryGetValue("ReadDataHandlerCallback", out readDataHandlerCallback);

    object forceEnumOrderByNameAsc = false;
   
    ViewData.ModelMetadata.AdditionalValues.TryGetValue("ForceEnumOrderByNameAsc", out forceEnumOrderByNameAsc);

    if (readDataHandlerCallback != null)
    {
        
            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
           Write(Html.Kendo().ComboBoxFor(m => m)
                .DataValueField("ID")
                .DataTextField("Name")
                .DataSource(ds => {
                    ds.Read(read => {
                    read.Action((string)readAction, (string)readController);
                    if (!string.IsNullOrEmpty((string)readDataHandlerCallback)) read.Data((string)readDataHandlerCallback);
                    });
        })
                .HtmlAttributes(htmlAttr)
                .Suggest(true)
                .HighlightFirst(true)
                .Filter("contains")
                .Placeholder(placeholder.ToString())
                .Text(placeholder.ToString())
                .Enable(canEdit)
);

            
            #line default
            #line hidden
            
            #line 84 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    }
    else if (type.IsEnum)
    {
        var names = Enum.GetNames(type);
        var vals = Enum.GetValues(type);
        var enumList = new List<SelectListItem>();
        for (var i = 0; i < names.Length; i++)
        {
            if (Convert.ToInt64(vals.GetValue(i)) < -500)
            {
                continue;
            }

            enumList.Add(new SelectListItem { Selected = vals.GetValue(i).Equals(Model), Text = names[i], Value = vals.GetValue(i).ToString() });
        }

        enumList = enumList.OrderByIf(true, x => x.Text).ToList();

        
            
            #line default
            #line hidden
            
            #line 112 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
           Write(Html.Kendo().ComboBoxFor(m => m)
                .DataValueField("Value")
                .DataTextField("Text")
                .BindTo(enumList)
                .HtmlAttributes(htmlAttrCombo)
                .Filter("contains")
                
                .Suggest(true)
                .HighlightFirst(true)
                 .Placeholder(placeholder.ToString())
                .Text(placeholder.ToString())
                .Enable(canEdit)
                );

            
            #line default
            #line hidden
            
            #line 125 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    }
    else
    {
        
            
            #line default
            #line hidden
            
            #line 127 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
  var namedItems = new List<NamedItem>();
  object methodName = null;
  if(ViewData.ModelMetadata.AdditionalValues.TryGetValue("MethodName", out methodName)){
      namedItems = type.GetMethod(methodName.ToString(), BindingFlags.Public | BindingFlags.Static).Invoke(null, null) as List<NamedItem>;

   }
  else {
    namedItems = CommonServices.GetObjectContext().GetNamedItemList(type, ViewData.ModelMetadata.AdditionalValues["DisplayProperty"].ToString());
  }

  if (namedItems != null && namedItems.Any())
  {
      object idToignoreObj = ViewData["idToIgnore"];
      long idToIgnore;
      if (idToignoreObj != null && long.TryParse(idToignoreObj.ToString(), out idToIgnore))
      {
          namedItems.RemoveAll(x => x.ID == idToIgnore);
      }
  }

        
            
            #line default
            #line hidden
            
            #line 151 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
           Write(Html.Kendo().ComboBoxFor(m => m)
                .DataValueField("ID")
                .DataTextField("Name")
                .BindTo(namedItems)
                .HtmlAttributes(htmlAttrCombo)
                .Filter("contains")
                .Suggest(true)
                .HighlightFirst(true)
                .Placeholder(placeholder.ToString())
               .Enable(canEdit)
            );

            
            #line default
            #line hidden
            
            #line 162 "..\..\Views\Shared\EditorTemplates\ComboBox.cshtml"
    }

        
            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591

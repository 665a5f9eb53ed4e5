namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line hidden

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using Kendo.Mvc.UI;
    using QuabeLor.Core;
    using QuabeLor.Core.Extensions;
    using QuabeLor.Core.Types;
    using QuabeLor.Pages;
    using QuabeLor.Pages.Enums;
    using QuabeLor.Pages.Extensions;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.Models;
    using Telerik.Reporting;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
    using MioResources = QuabeLor.Pages.Resources.QuabeLorPages;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"

    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DropDownList.cshtml")]
    public class DropDownList_ : System.Web.Mvc.WebViewPage<object>
    {
        public DropDownList_()
        {
        }
        public override void Execute()
        {

            
            #line 12 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
  
    var canEdit = (ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]) && (ViewData["ReadOnly"] == null || !(bool)ViewData["ReadOnly"]);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

    var tipo = ViewData.ModelMetadata.AdditionalValues["Type"] as Type;
    var htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    var strModel = "";

    if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("OptionalLabel", out var optionalLabel))
    {
        optionalLabel = "[" + MioResources.Nenhum + "]";
    }
    else
    {
        var optionalLabelValue = ViewData.ModelMetadata.AdditionalValues["OptionalLabel"] as string;
        optionalLabel = optionalLabelValue == "false" ? null : optionalLabelValue;
    }

    var filter = "";
    if (ViewData.ModelMetadata.AdditionalValues.TryGetValue("Filter", out var filterAux))
    {
        filter = filterAux.ToString();
    }

    if (tipo.IsEnum)
    {
        if (Model == null)

            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = "";

            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
        else if (tipo == typeof(YesOrNo))

            
            #line default
            #line hidden
            
            #line 65 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = ((bool)Model).ToString().ToLower();

            
            #line default
            #line hidden
            
            #line 66 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
        else if (Enum.GetUnderlyingType(Model.GetType()) == typeof(long))

            
            #line default
            #line hidden
            
            #line 67 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = ((long)Model).ToString();

            
            #line default
            #line hidden
            
            #line 68 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
        else if (Enum.GetUnderlyingType(Model.GetType()) == typeof(int))

            
            #line default
            #line hidden
            
            #line 69 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = ((int)Model).ToString();

            
            #line default
            #line hidden
            
            #line 70 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
        else if (Enum.GetUnderlyingType(Model.GetType()) == typeof(bool))

            
            #line default
            #line hidden
            
            #line 71 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = ((bool)Model).ToString();

            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
        else

            
            #line default
            #line hidden
            
            #line 73 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = "";

            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"

        var order = Enum.GetNames(tipo);
        var values = Enum.GetValues(tipo);
        var lst = new List<SelectListItem>();

        object forceEnumOrderByNameAsc = false;
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("EnumValues", out var enumValuesAux);
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("EnumFilter", out var enumFilter);
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("ForceEnumOrderByNameAsc", out forceEnumOrderByNameAsc);
        var enumValues = (object[])enumValuesAux;

        if (tipo != typeof(YesOrNo))
        {
            for (int i = 0; i < order.Length; i++)
            {

                if (enumValues == null || enumValues.FirstOrDefault(p => Convert.ToInt64(p) == Convert.ToInt64(values.GetValue(i))) != null)
                {

                    if (Convert.ToInt64(values.GetValue(i)) < -500)
                        continue;

                    if (enumFilter != null && !((Func<object, bool>)enumFilter)(values.GetValue(i)))
                        continue;

                    lst.Add(new SelectListItem()
                    {
                        Selected =
                            tipo == typeof(YesOrNo) ? (int)values.GetValue(i) == 1 && (bool)Model || (int)values.GetValue(i) == 0 && !(bool)Model :
                            values.GetValue(i).Equals(Model),
                        Text = ((Func<Type, object, string>)CommonServices.EnumTranslator)(tipo, values.GetValue(i)),
                        Value = tipo == typeof(YesOrNo) ? (int)values.GetValue(i) == 1 ? "true" : "false" : Convert.ToInt64(values.GetValue(i)).ToString(),
                    });
                }
            }
            lst = lst.OrderByIf((bool)(forceEnumOrderByNameAsc ?? false), x => x.Text).ToList();
            if (optionalLabel == null)

            
            #line default
            #line hidden
Write(
#line 134 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
                  Html.Kendo().DropDownListFor(m => m)
                                    .DataValueField("Value")
                                    .DataTextField("Text")
                                    .BindTo(lst)
                                    .HtmlAttributes(htmlAttr)
                                    .Filter(filter)
                                    .Enable(canEdit)
                                    .Value(strModel)
                );

            #line default
            #line hidden
            
            #line 143 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"

            else

            
            #line default
            #line hidden
Write(
#line 145 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
                  Html.Kendo().DropDownListFor(m => m)
                                    .DataValueField("Value")
                                    .DataTextField("Text")
                                    .BindTo(lst)
                                    .OptionLabel(new { Value = "", Text = optionalLabel.ToString() })
                                    .HtmlAttributes(htmlAttr)
                                    .Filter(filter)
                                    .Enable(canEdit)
                                    .Value(strModel)
                );

            #line default
            #line hidden

        }
        else
        {
            dynamic[] myEnum = {
                    new YesOrNoData{ Value = false, Name = MioResources.Nao },
                    new YesOrNoData{ Value = true, Name = MioResources.Sim }
                };
            if (optionalLabel != null)

            
            #line default
            #line hidden
Write(
#line 164 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
                  Html.Kendo().DropDownListFor(m => m)
                                    .DataValueField("Value")
                                    .DataTextField("Name")
                                    .BindTo(myEnum)
                                    .OptionLabel(new { Value = "", Text = optionalLabel.ToString() })
                                    .HtmlAttributes(htmlAttr)
                                    .Enable(canEdit)
                                    .Value(strModel)
                );

            #line default
            #line hidden
            
            #line 172 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"

            else

            
            #line default
            #line hidden
Write(
#line 174 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
                  Html.Kendo().DropDownListFor(m => m)
                                    .DataValueField("Value")
                                    .DataTextField("Name")
                                    .BindTo(myEnum)
                                    .HtmlAttributes(htmlAttr)
                                    .Enable(canEdit)
                                    .Value(strModel)
                );

            #line default
            #line hidden

        }
    }
    else
    {
        if (Model != null)

            
            #line default
            #line hidden
            
            #line 186 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = Model.ToString();

            
            #line default
            #line hidden
            
            #line 187 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
        else

            
            #line default
            #line hidden
            
            #line 188 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
            strModel = "";

            
            #line default
            #line hidden
            
            #line 190 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"

        List<NamedItem> lst = new List<NamedItem>();
        if (ViewData.ModelMetadata.AdditionalValues.TryGetValue("MethodName", out var methodNameAux))
        {
            lst = tipo.GetMethod(methodNameAux.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Invoke(null, null) as List<NamedItem>;
        }
        else
        {
            lst = CommonServices.GetObjectContext().GetNamedItemList(tipo, ViewData.ModelMetadata.AdditionalValues["DisplayProperty"].ToString());
        }

        if (ViewData["SelectUniqueElement"] != null && (bool)ViewData["SelectUniqueElement"])
        {
            if (Model == null && lst != null && lst.Count == 1)
            {
                strModel = ((NamedItem<long>)lst.FirstOrDefault()).ID.ToString();
            }
        }


        if (optionalLabel != null)

        
            #line default
            #line hidden
Write(
#line 213 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
              Html.Kendo().DropDownListFor(m => m)
                                .DataValueField("ID")
                                .DataTextField("Name")
                                .BindTo(lst)
                                .OptionLabel(new { Value = "", Text = optionalLabel.ToString() })
                                .HtmlAttributes(htmlAttr)
                                .Filter(filter)
                                .Enable(canEdit)
                                .Value(strModel)
            );

        #line default
        #line hidden

            
            #line 222 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"

        else

        
            #line default
            #line hidden
Write(
#line 224 "..\..\Views\Shared\EditorTemplates\DropDownList.cshtml"
              Html.Kendo().DropDownListFor(m => m)
                                .DataValueField("ID")
                                .DataTextField("Name")
                                .BindTo(lst)
                                .HtmlAttributes(htmlAttr)
                                .Filter(filter)
                                .Enable(canEdit)
                                .Value(strModel)
            );

        #line default
        #line hidden

    }

        }
    }
}
#pragma warning restore 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using QuabeLor.Core;
    using QuabeLor.Core.Extensions;

    using Kendo.Mvc.Extensions;


    #line 3 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
    using System.Collections

    #line default
    #line hidden
    ;

    #line 4 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
    using System.Collections.Generic

    #line default
    #line hidden
    ;

    #line 2 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
    using System.Linq

    #line default
    #line hidden
    ;

    #line 11 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
    using QuabeLor.Core.Data

    #line default
    #line hidden
    ;



    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/RadioButtons.cshtml")]
    public class RadioButtons_ : System.Web.Mvc.WebViewPage<object>
    {
        public RadioButtons_()
        {
        }
        public override void Execute()
        {
            object enumTypeValue;
            ViewData.ModelMetadata.AdditionalValues.TryGetValue("Type", out enumTypeValue);
            Type enumType = enumTypeValue as Type;
            var htmlAttr = ViewData["htmlAttr"];
            if (htmlAttr == null)
                ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
            IDictionary<string, object> htmlAttributes = htmlAttr != null ? QuabeLor.Core.Extensions.DictionaryExtensions.DictionaryFromAnonymousObject(htmlAttr) : new Dictionary<string, object>();
            if (ViewBag.Security_CanEdit != null && ViewBag.Security_CanEdit == false)
                htmlAttributes.Merge(new { @class = "k-state-disabled", disabled = "disabled" });
            htmlAttributes.AppendInValue("class", " ", "k-radio");


            if (enumType != null && enumType.IsEnum)
            {
                string[] names = Enum.GetNames(enumType);
                Array values = Enum.GetValues(enumType);

                #line 21 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
 
                #line default
                #line hidden

                #line 22 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                 
                #line default
                #line hidden
                WriteLiteral("        ");

WriteLiteral("<div class=\"input-group\">\r\n");



#line 23 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                for (int i = 0; i < names.Length; i++)
                {
                    if ((int)Convert.ChangeType(values.GetValue(i), typeof(int)) < 0)
                        continue;

                    htmlAttributes.Remove("id");
                    htmlAttributes.Add("id", Html.NameFor(m => m).ToString() + i);

                    if (Model != null && (int)values.GetValue(i) == (int)Model)
                    {
                        htmlAttributes.Add("Checked", "checked");
                    }

                    #line default
                    #line hidden
                    WriteLiteral("                    <div");

WriteLiteral(" class=\"radio-inline\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");


#line 35 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                   Write(Html.RadioButtonFor(m => m, Convert.ChangeType(values.GetValue(i), typeof(int)), htmlAttributes));

                    #line default
                    #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");


#line 36 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                   Write(Html.LabelFor(m => m, CommonServices.EnumTranslator(values.GetValue(i).GetType(), values.GetValue(i)), new { @class = "k-radio-label", @for = Html.NameFor(m => m).ToString() + i }));

                    #line default
                    #line hidden
WriteLiteral("\r\n                    </div>\r\n");



#line 38 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"

                    if (Model != null && (int)values.GetValue(i) == (int)Model)
                    {
                        htmlAttributes.Remove("Checked");
                    }
                }

                #line default
                #line hidden
                WriteLiteral("            ");

WriteLiteral("</div>\r\n");

            }
            else
            {
                // Verifica se a dictionay existe em AdditionalValues se nao define new Dictionary<object, object>().
                object dictiona;
                ViewData.ModelMetadata.AdditionalValues.TryGetValue("RadioButtonItens", out dictiona);
                //Transforma o objeto de dictiona para Dictionary<object, object>()
                Dictionary<object, object> gruposn = (Dictionary<object, object>)dictiona ?? new Dictionary<object, object>();
                // Adiciona na htmlattributes a propriedade de name do grupo de radio button.
                htmlAttributes.Add("Name", Html.NameFor(m => m).ToString());


#line default
#line hidden
                WriteLiteral("        ");

WriteLiteral("<div class=\"input-group\">\r\n");



#line 60 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                for (int i = 0; i < gruposn.Count; i++)
                {

                    #line default
                    #line hidden
                    WriteLiteral("                <div");

WriteLiteral(" class=\"radio-inline\"");

WriteLiteral(">\r\n\r\n");



#line 62 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                         
                        htmlAttributes.Remove("id");
                        htmlAttributes.Add("id", Html.NameFor(m => m).ToString() + gruposn.Keys.ElementAt(i).ToString().ToLower());


#line 65 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                        if (gruposn.Keys.ElementAt(i).ToString().ToLower() == (Model ?? "").ToString().ToLower())
                        {
                            htmlAttributes.Add("Checked", "checked");
                        }

                        #line default
                        #line hidden

WriteLiteral("\r\n                    \r\n");

WriteLiteral("                    ");


#line 72 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
               Write(Html.RadioButtonFor(m => m, gruposn.Keys.ElementAt(i).ToString().ToLower(), htmlAttributes));

                    #line default
                    #line hidden
WriteLiteral("\r\n");

WriteLiteral("                    ");


#line 73 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
               Write(Html.LabelFor(m => m, gruposn.Values.ElementAt(i).ToString(), new { @class = "k-radio-label", @for = Html.NameFor(m => m).ToString() + gruposn.Keys.ElementAt(i).ToString().ToLower() }));

                    #line default
                    #line hidden
WriteLiteral("\r\n\r\n");



#line 76 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                        if (gruposn.Keys.ElementAt(i).ToString().ToLower() == (Model ?? "").ToString().ToLower())
                        {
                            htmlAttributes.Remove("Checked");
                        }

                        #line default
                        #line hidden
WriteLiteral("\r\n                </div>\r\n");



#line 81 "..\..\Views\Shared\EditorTemplates\RadioButtons.cshtml"
                }

                #line default
                #line hidden
                WriteLiteral("            ");

WriteLiteral("</div>\r\n");

            }

            WriteLiteral("\r\n");





        }
    }
}

#define DEBUG

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using Kendo.Mvc.UI;

    using MioResources;

    using QuabeLor.Core;
    using QuabeLor.Core.Types;
    using QuabeLor.Core.Extensions;

    using Newtonsoft.Json;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/MultiSelect.cshtml")]
    public partial class MultiSelect_ : System.Web.Mvc.WebViewPage<object>
    {
        #line hidden

public MultiSelect_()
        {
        }
        public override void Execute()
        {



            var enableValue = (this.ViewBag.Security_CanEdit == true || this.ViewBag.Security_CanEdit == null) && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);


WriteLiteral("\r\n\r\n");





List<NamedItem> names = null; var t = ViewData.ModelMetadata.AdditionalValues["Type"] as Type;
            object forceOrderByNameAsc = false;
            if (!ViewData.ModelMetadata.AdditionalValues.TryGetValue("ForceEnumOrderByNameAsc", out forceOrderByNameAsc)) forceOrderByNameAsc = false;
            if (t.IsEnum)
            {
                names = new List<NamedItem>();
                var enumNames = Enum.GetNames(t);
                var enumValues = Enum.GetValues(t);
                for (var index = 0; index < enumNames.Length; index++)
                {
                    names.Add(new NamedItem(Convert.ToInt64(enumValues.GetValue(index)), CommonServices.EnumTranslator(t, enumValues.GetValue(index))));
                }
                names = names.OrderByIf((bool)forceOrderByNameAsc, x => x.Name).ToList();
            }


            else
            {
                object methodName;
                if (ViewData.ModelMetadata.AdditionalValues.TryGetValue("MethodName", out methodName))
                {
                    Debug.WriteLine(t);
                    Debug.WriteLine(methodName);
                    names = t.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).FirstOrDefault(p => p.Name == methodName.ToString() && p.GetParameters().Length == 0).Invoke(null, null) as List<NamedItem>;
                }
                else
                {
                    names = CommonServices.GetObjectContext().GetNamedItemList(t, ViewData.ModelMetadata.AdditionalValues["DisplayProperty"].ToString());
                }
            }



            var attr = ViewData["htmlAttr"];
            if (attr == null)
            {
                ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out attr);
            }


            object holder;
            if (ViewData.ModelMetadata.AdditionalValues.TryGetValue("PlaceHolder", out holder) == false)
            {
                holder = string.Empty;
            }
            else
            {
                holder = ViewData.ModelMetadata.AdditionalValues["PlaceHolder"] as string;
            }

            List<long> selectedItems = null;
            if (ViewData["SelectUniqueElement"] != null && (bool)ViewData["SelectUniqueElement"])
            {
                if (Model == null && names != null && names.Count == 1)
                {
                    selectedItems = new List<long>();
                    selectedItems.Add(names.FirstOrDefault().ID);
                }
            }



            if (selectedItems == null)
            {





WriteLiteral("\r\n\r\n");
Write(
Html.Kendo().MultiSelectFor(m => m)
    .DataValueField("ID")
    .DataTextField("Name")
    .BindTo(names)
    .Placeholder(holder.ToString())
    .HtmlAttributes(attr)
    .Enable(enableValue)
);

WriteLiteral("\r\n\r\n    ");

}
else
{
WriteLiteral("\r\n\r\n");
Write(
Html.Kendo().MultiSelectFor(m => m)
    .DataValueField("ID")
    .DataTextField("Name")
    .BindTo(names)
    .Placeholder(holder.ToString())
    .HtmlAttributes(attr)
    .Enable(enableValue)
    .Value(selectedItems)
);

WriteLiteral("\r\n\r\n    ");

}





WriteLiteral("\r\n\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591

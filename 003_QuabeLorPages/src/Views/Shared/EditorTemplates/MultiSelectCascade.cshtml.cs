namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using Kendo.Mvc.UI;
    using QuabeLor.Core;
    using QuabeLor.Core.Extensions;
    using QuabeLor.Core.Types;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/MultiSelectCascade.cshtml")]
    public class MultiSelectCascade_ : System.Web.Mvc.WebViewPage<object>
    {
        public MultiSelectCascade_()
        {
        }
        public override void Execute()
        {




            var canEdit = this.ViewBag.Security_CanEdit == true || this.ViewBag.Security_CanEdit == null;


            var enable = canEdit && (ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"]);


            WriteLiteral("\r\n\r\n");


            var items = new List<NamedItem>();

            Type type = ViewData.ModelMetadata.AdditionalValues["Type"] as Type;

            object forceOrderByName = false;

            ViewData.ModelMetadata.AdditionalValues.TryGetValue("ForceEnumOrderByNameAsc", out forceOrderByName);

            if (type.IsEnum)
            {
                items = new List<NamedItem>();

                var names = System.Enum.GetNames(type);
                var values = System.Enum.GetValues(type);

                for (int n = 0; n < names.Length; n++)
                {
                    items.Add(new NamedItem(Convert.ToInt64(values.GetValue(n)), CommonServices.EnumTranslator(type, values.GetValue(n))));
                }

                items = items.OrderByIf((bool)(forceOrderByName ?? false), x => x.Name).ToList();
            }

            else if (ViewData.ModelMetadata.AdditionalValues.TryGetValue("MethodName", out Object methodName))
            {
                Debug.WriteLine(type);
                Debug.WriteLine(methodName);
                Debug.WriteLine(type.GetMethod(methodName.ToString(), BindingFlags.Static | BindingFlags.Public));

                items = type.GetMethod(methodName.ToString(), BindingFlags.Static | BindingFlags.Public).Invoke(null, null) as List<NamedItem>;

            }
            else
            {
                items = CommonServices.GetObjectContext().GetNamedItemList(type, ViewData.ModelMetadata.AdditionalValues["DisplayProperty"].ToString());
            }

            object htmlAttr = ViewData["htmlAttr"];

            if (htmlAttr == null)
            {
                ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
            }

            Object placeHolder;

            if (!(ViewData.ModelMetadata.AdditionalValues.TryGetValue("PlaceHolder", out placeHolder)))
            {
                placeHolder = String.Empty;
            }
            else
            {
                placeHolder = ViewData.ModelMetadata.AdditionalValues["PlaceHolder"] as String;
            }




            WriteLiteral("\r\n\r\n");


            Write(Html.Kendo().MultiSelectFor(m => m)
                .DataValueField("ID")
                .DataTextField("Name")
                .BindTo(items)
                .Placeholder(placeHolder.ToString())
                .HtmlAttributes(htmlAttr)
                .Enable(enable));

        }
    }
}
#pragma warning restore 1591

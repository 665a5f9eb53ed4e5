namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Enums;
    using QuabeLor.Core.Plugins.MVC;
    using QuabeLor.Core.Types;
    using QuabeLor.Core.Utils;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/MultiSelectDynamic.cshtml")]
    public class MultiSelectDynamic_ : System.Web.Mvc.WebViewPage<object>
    {
        public MultiSelectDynamic_()
        {
        }
        public override void Execute()
        {


            WriteLiteral("\r\n");


            string read_action = "GetNamedItemList";

            if (ViewData["ReadAction"] != "" && ViewData["ReadAction"] != null)
            {
                read_action = ViewData["ReadAction"].ToString();
            }

            WriteLiteral("\r\n\r\n");


            if (((Type)ViewData["Type"]).IsArray && ((Type)ViewData["Type"]).GetElementType().IsEnum)
            {
                object forceOrderByName = false;

                ViewData.ModelMetadata.AdditionalValues.TryGetValue("ForceEnumOrderByNameAsc", out forceOrderByName);

                var enumType = (ViewData["Type"] as Type).GetElementType();

                forceOrderByName = forceOrderByName == null ? false : forceOrderByName;

                var ignoreNegativeEnums = ViewData["IgnoreNegativeEnums"] != null ? (bool)ViewData["IgnoreNegativeEnums"] : false;

                var values = TypeUtils.EnumToNamedItemList(enumType, (bool)forceOrderByName, ignoreNegativeEnums);

                var filter = EnumFilterAttribute.GetFilter(enumType);

                if (filter != null)
                {
                    values = values.FindAll(p => filter((int)p.ID));
                }

            Write(Html.Kendo().MultiSelect()
                    .Name(ViewData["Id"].ToString())
                    .DataValueField("ID")
                    .DataTextField("Name")
                    .HtmlAttributes(new { tabindex = 1, style = "width:100%" })
                    .BindTo(values)
                    .Value((ViewData["Value"] == null ? (int[])new int[] { } : (int[])ViewData["Value"]))
                .Events(ev => ev.Change("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}"))
                );
            }
            else
{
            Write(Html.Kendo().MultiSelect()
                    .Name(ViewData["Id"].ToString())
                    .DataValueField("ID")
                    .DataTextField("Name")
                    .HtmlAttributes(new { tabindex = 1, style = "width:100%" })
                    .DataSource(ds => ds.Read(actionName: read_action, controllerName: CompositeControllerFactory.GetCrudControllerName((System.Type)ViewData["Type"])))

                     .Value(ViewData["Value"] == null ? new int[] { } : (int[])ViewData["Value"])
                .Events(ev => ev.Change("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}"))
                );
        }
                WriteLiteral("            ");
}
    }
}
#pragma warning restore 1591

#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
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
    using Kendo.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DropDownDynamic.cshtml")]
    public class DropDownDynamic_ : System.Web.Mvc.WebViewPage<object>
    {
        public DropDownDynamic_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 3 "..\..\Views\Shared\EditorTemplates\DropDownDynamic.cshtml"
 
    string actionName = "GetNamedItemList";
    if (ViewData["ReadAction"] != "" && ViewData["ReadAction"] != null)
    {
        actionName = ViewData["ReadAction"].ToString();
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 12 "..\..\Views\Shared\EditorTemplates\DropDownDynamic.cshtml"
 if(((Type)ViewData["Type"]).IsEnum) {

    object forceEnumOrderByNameAsc = false;
    ViewData.ModelMetadata.AdditionalValues.TryGetValue("ForceEnumOrderByNameAsc", out forceEnumOrderByNameAsc);
    forceEnumOrderByNameAsc = forceEnumOrderByNameAsc ?? false;

    var list = QuabeLor.Core.Utils.TypeUtils.EnumToNamedItemList(ViewData["Type"] as Type, (bool)forceEnumOrderByNameAsc, false); 

    var filter = QuabeLor.Core.Enums.EnumFilterAttribute.GetFilter(ViewData["Type"] as Type);
    if(filter != null) {
        list = list.FindAll(p => filter((int)p.ID));
    }

           
            #line default
            #line hidden
            
            #line 26 "..\..\Views\Shared\EditorTemplates\DropDownDynamic.cshtml"
       Write(Html.Kendo().DropDownList().Name(ViewData["Id"].ToString()).DataValueField("ID").DataTextField("Name").HtmlAttributes(new { tabindex = 1, @style = "width:100%" }).BindTo(list).Value(ViewData["Value"]==null ? "0" : ((int)ViewData["Value"]).ToString()).OptionLabel("").Events(ev => ev.Change("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}")));

            
            #line default
            #line hidden
            
            #line 27 "..\..\Views\Shared\EditorTemplates\DropDownDynamic.cshtml"
     
 } else {

            
            #line default
            #line hidden
            
            #line 29 "..\..\Views\Shared\EditorTemplates\DropDownDynamic.cshtml"
       Write(Html.Kendo().DropDownList().Name(ViewData["Id"].ToString()).DataValueField("ID").DataTextField("Name").Filter(ViewData["Filter"].ToString()).HtmlAttributes(new { tabindex = 1, @style = "width:100%" }).DataSource(ds => ds.Read(actionName, QuabeLor.Core.Plugins.MVC.CompositeControllerFactory.GetCrudControllerName(ViewData["Type"] as Type)).ServerFiltering(false)).Value(ViewData["Value"]==null ? "0" : ViewData["Value"].ToString()).OptionLabel(new { value="" , label=""}).Events(ev => ev.Change("function(){ $('#" + ViewData["Id"].ToString() + "').attr('changed',true);}")));

            
            #line default
            #line hidden
            
            #line 30 "..\..\Views\Shared\EditorTemplates\DropDownDynamic.cshtml"
     
}

            
            #line default
            #line hidden
WriteLiteral("            ");

        }
    }
}
#pragma warning restore 1591

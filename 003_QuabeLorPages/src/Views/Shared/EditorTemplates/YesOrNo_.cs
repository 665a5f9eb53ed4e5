#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line 3 "../../Views/Shared/EditorTemplates/YesOrNo.cshtml"
    using Kendo.Mvc.UI;

    #line default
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/YesOrNo.cshtml")]
    public class YesOrNo_ : System.Web.Mvc.WebViewPage<bool>
    {
        public YesOrNo_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 4 "../../Views/Shared/EditorTemplates/YesOrNo.cshtml"
 var htmlAttr = ViewData["htmlAttr"];
 if (htmlAttr == null) { ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr); }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 6 "../../Views/Shared/EditorTemplates/YesOrNo.cshtml"
Write(Html.Kendo().DropDownListFor(m =>m)
    .BindTo(new[] {
        new QuabeLor.Pages.Models.YesOrNoData{Value=false,Name=QuabeLor.Pages.Resources.QuabeLorPages.Nao},
        new QuabeLor.Pages.Models.YesOrNoData{Value=true , Name = QuabeLor.Pages.Resources.QuabeLorPages.Sim}
    })
    .DataTextField("Name")
    .DataValueField("Value")
    .HtmlAttributes(htmlAttr)
    .Value(Model.ToString().ToLower()));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    #line hidden
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Kendo.Mvc.UI;
    using System.Web.UI;
    
    #line 8 "..\..\Views\Shared\EditorTemplates\Percentage.cshtml"
    using QuabeLor.Core.Extensions;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\EditorTemplates\Percentage.cshtml"
    using QuabeLor.Core.Utils;
    
    #line default
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Percentage.cshtml")]
    public partial class Percentage_ : System.Web.Mvc.WebViewPage<double?>
    {
        public Percentage_()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\EditorTemplates\Percentage.cshtml"
   
    dynamic enable = (ViewBag.Security_CanEdit == true) || ViewBag.Security_CanEdit == null;
    bool forceEnable = ViewData["ForceEnable"] == null || (bool)ViewData["ForceEnable"];
    enable = enable && forceEnable;

    var htmlAttr = ViewData["htmlAttr"];
    if (htmlAttr == null)
    {
        ViewData.ModelMetadata.AdditionalValues.TryGetValue("HtmlAttributes", out htmlAttr);
    }
    IDictionary<string, object> attr = null;
    if (htmlAttr != null) attr = htmlAttr.DictionaryFromAnonymousObject();
    else attr = new Dictionary<string, object>();

#line default
#line hidden
WriteLiteral("\r\n\r\n");


#line 18 "..\..\Views\Shared\EditorTemplates\Percentage.cshtml"
Write(Html.Kendo().NumericTextBoxFor(m => m)
.Format(FormatUtils.PercentageFormat)
.Min(0)
.Step(1)
.Decimals(2)
.Enable(enable)
.HtmlAttributes(attr));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591

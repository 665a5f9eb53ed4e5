#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared.EditorTemplates
{
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Url.cshtml")]
    public class Url_ : System.Web.Mvc.WebViewPage<dynamic>
    {
#line hidden


public override void Execute()
{


#line 1 "..\..\Views\Shared\EditorTemplates\Url.cshtml"
  
    dynamic canEdit = false;
    canEdit = ViewBag.Security_CanEdit == true || ViewBag.Security_CanEdit == null;
    canEdit = canEdit && (ViewData["ForceEnable"] == null || (bool) ViewData["ForceEnable"]);

#line default
#line hidden

WriteLiteral("\r\n\r\n");


#line 10 "..\..\Views\Shared\EditorTemplates\Url.cshtml"
if (canEdit)
    {
#line default
#line hidden
Write(Html.TextBoxFor(model => model, new { @class="k-textbox", type="url"}));

#line 11 "..\..\Views\Shared\EditorTemplates\Url.cshtml"
}
else
    {
#line default
#line hidden
Write(Html.TextBoxFor(model => model, new { @class="k-textbox k-state-disabled", type="url", disabled = "disabled"}));

#line 14 "..\..\Views\Shared\EditorTemplates\Url.cshtml"
}

#line default
#line hidden

}
}
}
#pragma warning restore 1591
